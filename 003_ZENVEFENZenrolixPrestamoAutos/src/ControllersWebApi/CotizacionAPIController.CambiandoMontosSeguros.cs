/*
 * Recalculates an existing quotation. It loads the stored quotation by the request's id,
 * overwrites the incoming request's parameters with the stored values, and runs the shared
 * ObtenerCotizacion calculation on it. Request fields that are not assigned here keep whatever the
 * caller sent. Any exception is logged and reported through the response code.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class CotizacionAPIController : ApiController
    {
        /// <summary>
        /// Metodo que envia a la capa de datos una peticion con una estructura JsonCotizacionResponse para poder obtener los datos de la cotizacion
        /// </summary>
        /// <param name="request">Request con todos los datos de la cotizacion</param>
        /// <returns>Response con todos los datos de la cotizacion</returns>
        [HttpPost]
        public JsonCotizacionResponse ObtenerCotizacionCambiandoMontosSeguros([FromBody] JsonCotizacionRequest request)
        {
            // Starts as an empty response, which is returned unchanged when no quotation matches
            // the id.
            var response = new JsonCotizacionResponse();

            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Eager-loads the related entities that the copy below reads, including each
                    // request's guarantees, so the First() calls at the end can reach them.
                    Cotizacion cotizacion = context.Cotizacion.Include(q => q.Moneda).Include(q => q.TipoVehiculo).Include(q => q.CondicionesTasaCotizacion).Include(q => q.Solicitud)
                                                        .Include("Solicitud.Garantia").Where(q => q.IdCotizacion == request.IdCotizacion).FirstOrDefault();

                    // An unknown id yields an empty response with no error code set, not an error.
                    if (cotizacion != null)
                    {
                        // From here on the request's values are replaced by the stored
                        // quotation's, so the client cannot change these parameters through this
                        // call.
                        request.IdCampanna = cotizacion.IdCampanna;
                        request.IdProgramaCrediticio = cotizacion.IdProgramaCrediticio;
                        request.IdAgenciaVehiculo = cotizacion.IdAgenciaVehiculo;
                        request.IdSubAgenciaVehiculo = cotizacion.IdSubAgenciaVehiculo;
                        request.IdMarcaVehiculo = cotizacion.IdMarcaVehiculo;
                        request.IdEstiloVehiculo = cotizacion.IdEstiloVehiculo;
                        request.IdUsoVehiculo = cotizacion.IdUsoVehiculo;
                        request.IdMoneda = cotizacion.IdMoneda;
                        request.Moneda = cotizacion.Moneda;
                        request.IdFuenteIngreso = cotizacion.IdFuenteIngreso;
                        request.IdTipoVehiculo = cotizacion.IdTipoVehiculo;
                        request.TipoVehiculo = cotizacion.TipoVehiculo;
                        request.PorcComision = cotizacion.PorcComision;
                        request.PorcPrimaMinima = cotizacion.PorcPrimaMinima;
                        request.PeriodoMesesCredito = cotizacion.PeriodoMesesCredito;
                        request.PeriodoMesesGracia = cotizacion.PeriodoMesesGracia;
                        request.IdAnnoVehiculo = cotizacion.IdAnnoVehiculo;
                        request.ValorVehiculo = cotizacion.ValorVehiculo;
                        request.TipoCambio = cotizacion.TipoCambio;
                        request.PorcPrima = cotizacion.PorcPrima;
                        request.MontoPrima = cotizacion.MontoPrima;
                        // Commission, the minimum income amounts and the disbursement are reset to
                        // zero instead of being copied from the stored quotation.
                        request.MontoComision = Convert.ToDecimal(0);
                        request.PorcIngresoMinReq = cotizacion.PorcIngresoMinReq;
                        request.IngresoMinReqCol = Convert.ToDecimal(0);
                        request.IngresoMInReqDol = Convert.ToDecimal(0);
                        request.MontoPrestamo = cotizacion.MontoPrestamo;
                        request.MontoDesembolso = Convert.ToDecimal(0);
                        request.CondicionesTasaCotizacion = cotizacion.CondicionesTasaCotizacion;
                        request.EsColaborador = cotizacion.EsColaborador;
                        // Takes the body type from the first guarantee of the first request. If
                        // either collection is empty, First() throws and the catch block marks the
                        // response as an error.
                        request.IdCarroceriaVehiculo = cotizacion.Solicitud.First().Garantia.First().IdCarroceriaVehiculo;

                        // The call runs inside the using block, so the context is still open while
                        // the loaded entities are passed in.
                        response = ObtenerCotizacion(request);
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                // If the exception came from ObtenerCotizacion, the error code is set on the
                // initial empty response.
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }

            return response;
        }
    }
}
