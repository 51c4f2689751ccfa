/*
 * Computes a client's debt-to-income ratio and installment-to-income ratio, and looks up loan
 * officers, payment-capacity level, income-currency classification, insurance-item catalogs and
 * the core banking process date. The ratio methods build their inputs from the debt controller,
 * the labor-income controller and the request's quote in the Prendario database. The
 * payment-capacity and currency-classification methods then pass those figures to a remote
 * general-services interface. Every public method reports failure the same way: a sub-call that
 * returns an ERROR code is rethrown, and one catch block turns the exception into an ERROR
 * response with its message and logs it.
 */
using MSXML2;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaGeneral;
using Ultimus.Utilitarios;
using PrendarioContext = ZENVEFEN.Zenrolix.PrendarioModel.Prendario.PrendarioContext;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class GlobalAPIController : ApiController
    {

        #region Calculo del endeudamiento
        /// <summary>
        /// Debt ratio = (total client debts + quote installment) / total net income, rounded to 6
        /// decimals. The installment-to-income ratio comes from the two-argument
        /// ObtenerCalculoCuotaIngreso overload. Inputs are gathered in order: debts, then income,
        /// then the installment from the database.
        /// </summary>
        [HttpGet]
        public JsonCalculoEndeudamientoResponse ObtenerCalculoEndeudamiento(int IdSolicitud,  int IdCliente, int IdMoneda, decimal TipoCambio)
        {
            ReferenciaDeudaAPIController controlRefServ = null;
            InfoLaboralAPIController controlInfoLaboral = null;
            JsonCalculoEndeudamientoResponse json = null;
            decimal totalDeudas = 0;
            decimal cuotaEstimada = 0;
            decimal totalIngresosNetos = 0;
            try
            {
                json = new JsonCalculoEndeudamientoResponse();
                controlRefServ = new ReferenciaDeudaAPIController();
                controlInfoLaboral = new InfoLaboralAPIController();

                //Obtenemos las deudas del cliente.
                JsonObtenerDeudasClienteResponse responseObtenerDeudas;
                // An ERROR code from the debt lookup is rethrown so the catch below can report its
                // description as this method's own.
                responseObtenerDeudas = controlRefServ.ObtenerDeudasCliente(IdSolicitud, IdCliente, IdMoneda, TipoCambio, true);
                if (responseObtenerDeudas.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(responseObtenerDeudas.DescripcionRespuesta);
                }
                totalDeudas = (decimal)responseObtenerDeudas.TotalDeudas;

                //Obtenemos la info laboral del cliente.
                JsonInfoLaboralDetalle responseInfoLaboralCliente;
                // The income controller takes TipoCambio before IdMoneda, which is the reverse of
                // the order used for the debt lookup above.
                responseInfoLaboralCliente = controlInfoLaboral.ObtenerInfoIngresosClinte(IdSolicitud, IdCliente, TipoCambio, IdMoneda, true);
                if (responseInfoLaboralCliente.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(responseInfoLaboralCliente.DescripcionRespuesta);
                }
                totalIngresosNetos = responseInfoLaboralCliente.TotalIngresosNetos;
                
                using(PrendarioContext ent = new PrendarioContext())
                {
                    // The request is loaded with its quote. A quote with no CuotaPrestamo counts
                    // as a zero installment, so the ratio then reflects existing debts alone.
                    Solicitud solicitud = ent.Solicitud.Where(c => c.IdSolicitud == IdSolicitud)
                                            .Include(c => c.Cotizacion).Include(c => c.Cotizacion.CondicionesTasaCotizacion).FirstOrDefault();
                    cuotaEstimada = !solicitud.Cotizacion.CuotaPrestamo.HasValue ? 0 : solicitud.Cotizacion.CuotaPrestamo.Value;
                }

                // Example: debts 150000, installment 100000, net income 500000 gives 250000 /
                // 500000 = 0.500000. Zero income makes decimal division throw
                // DivideByZeroException, which the catch reports as ERROR.
                json.Endeudamiento = Math.Round((totalDeudas + cuotaEstimada) / totalIngresosNetos,6);

                // The overload signals success with the literal "EXITOSO", the same text
                // TipoCodigoRespuesta.EXITOSO.ToString() produces. Any other code is rethrown so a
                // single error path reports it.
                var responseCuotaIngresos = ObtenerCalculoCuotaIngreso(cuotaEstimada, totalIngresosNetos);
                if (responseCuotaIngresos.CodigoRespuesta != "EXITOSO") throw new Exception(responseCuotaIngresos.DescripcionRespuesta);
                json.CuotaIngreso = responseCuotaIngresos.CuotaIngreso;

                // The success code is set only after every step has completed. Any earlier throw
                // skips this line.
                json.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                // On failure, fields filled before the exception, such as Endeudamiento, stay in
                // the response alongside the ERROR code. The exception is written to the log under
                // the application name.
                json.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                json.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return json;
        }
        //Endeudamiento recibiendo estimado.
        public JsonCalculoEndeudamientoResponse ObtenerCalculoEndeudamiento(int IdSolicitud, int IdCliente, int IdMoneda, 
                                                                decimal TipoCambio, decimal CuotaPrestamo, decimal TotalIngresosNetosCliente)
        {
            // Does the same work as the first overload, but the caller supplies the installment
            // and net income. Only the client's debts are fetched here, so no database read or
            // income lookup takes place.
            ReferenciaDeudaAPIController controlRefServ = null;
            InfoLaboralAPIController controlInfoLaboral = null;
            JsonCalculoEndeudamientoResponse json = null;
            decimal totalDeudas = 0;
            try
            {
                json = new JsonCalculoEndeudamientoResponse();
                controlRefServ = new ReferenciaDeudaAPIController();
                controlInfoLaboral = new InfoLaboralAPIController();

                //Obtenemos las deudas del cliente.
                JsonObtenerDeudasClienteResponse responseObtenerDeudas;
                responseObtenerDeudas = controlRefServ.ObtenerDeudasCliente(IdSolicitud, IdCliente, IdMoneda, TipoCambio,true);
                if (responseObtenerDeudas.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(responseObtenerDeudas.DescripcionRespuesta);
                }
                totalDeudas = (decimal)responseObtenerDeudas.TotalDeudas;
                
                // Example: debts 80000, CuotaPrestamo 40000, TotalIngresosNetosCliente 300000
                // gives 120000 / 300000 = 0.400000. A zero income ends in the ERROR response.
                json.Endeudamiento = Math.Round((totalDeudas + CuotaPrestamo) / TotalIngresosNetosCliente,6);

                var responseCuotaIngresos = ObtenerCalculoCuotaIngreso(CuotaPrestamo, TotalIngresosNetosCliente);
                if (responseCuotaIngresos.CodigoRespuesta != "EXITOSO") throw new Exception(responseCuotaIngresos.DescripcionRespuesta);
                json.CuotaIngreso = responseCuotaIngresos.CuotaIngreso;

                json.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                json.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                json.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return json;
        }
        #endregion

        #region calculo cuota ingreso
        /// <summary>
        /// Installment-to-income ratio = quote installment / total net income. Income is fetched
        /// from the labor controller and the installment is read from the request's quote, in the
        /// same way as in ObtenerCalculoEndeudamiento.
        /// </summary>
        [HttpGet]
        public JsonCalculoCuotaIngresoResponse ObtenerCalculoCuotaIngreso(int IdSolicitud, int IdCliente, int IdMoneda, decimal TipoCambio)
        {
            InfoLaboralAPIController controlInfoLaboral = null;
            JsonCalculoCuotaIngresoResponse json = null;
            decimal cuotaEstimada = 0;
            decimal totalIngresosNetos = 0;
            try
            {
                json = new JsonCalculoCuotaIngresoResponse();
                controlInfoLaboral = new InfoLaboralAPIController();

                //Obtenemos la info laboral del cliente.
                JsonInfoLaboralDetalle responseInfoLaboralCliente;
                responseInfoLaboralCliente = controlInfoLaboral.ObtenerInfoIngresosClinte(IdSolicitud, IdCliente, TipoCambio, IdMoneda, true);
                if (responseInfoLaboralCliente.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(responseInfoLaboralCliente.DescripcionRespuesta);
                }
                totalIngresosNetos = responseInfoLaboralCliente.TotalIngresosNetos;
                
                using(PrendarioContext ent = new PrendarioContext())
                {
                    Solicitud solicitud = ent.Solicitud.Where(c => c.IdSolicitud == IdSolicitud)
                                            .Include(c => c.Cotizacion).Include(c => c.Cotizacion.CondicionesTasaCotizacion).FirstOrDefault();
                    // A missing quote installment is treated as zero, which yields a ratio of 0
                    // instead of an error.
                    cuotaEstimada = !solicitud.Cotizacion.CuotaPrestamo.HasValue ? 0 : solicitud.Cotizacion.CuotaPrestamo.Value;
                }

                // Example: installment 100000 over income 500000 gives 0.200000. Math.Round on a
                // decimal rounds midpoints to even at the sixth decimal.
                json.CuotaIngreso = Math.Round(cuotaEstimada / totalIngresosNetos, 6);
                json.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                json.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                json.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return json;
        }
        //Calculo cuota ingreso recibiendo estimado de cuota
        public JsonCalculoCuotaIngresoResponse ObtenerCalculoCuotaIngreso(decimal CuotaPrestamo, decimal TotalIngresosNetosCliente)
        {
            // Pure computation with no lookups. The debt-ratio methods call it and require the
            // "EXITOSO" code it sets on success.
            JsonCalculoCuotaIngresoResponse json = null;
            try
            {
                json = new JsonCalculoCuotaIngresoResponse();

                // Example: 75000 / 250000 = 0.300000. A zero income throws, and the catch returns
                // ERROR with the exception message, which the calling debt-ratio method then
                // rethrows.
                json.CuotaIngreso = Math.Round(CuotaPrestamo / TotalIngresosNetosCliente, 6);
                json.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                json.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                json.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return json;
        }
        #endregion

        /// <summary>
        /// Metodo para listar oficiales. Permite busqueda especifica de oficial por NOMBRE.
        /// </summary>
        [HttpGet]
        public JsonConsultarOficialNombreResponse ConsultarOficialNombre(int IdSucursal, string NombreOficial, string Proceso, string Usuario)
        {

            // Lists officers for a branch whose names match NombreOficial by querying the
            // interfaces controller. The reply is an XML string parsed with MSXML. The DOM
            // document is created before the try block, so it already exists when the reply is
            // loaded.
            InterfacesAPIController controlServ = null;
            JsonConsultarOficialNombreResponse json = null;
            DOMDocument xmlDocCobis = new DOMDocument();
            try
            {
                json = new JsonConsultarOficialNombreResponse();
                json.oficiales = new List<JsonConsultarOficialNombre>();
                controlServ = new InterfacesAPIController();

                // The branch id is sent as a string, and the process is always PrestamoPrendario.
                // Usuario is passed as the user name.
                ConsultarOficialNombreResponse response = controlServ.ConsultarOficialNombre(new ConsultarOficialNombreRequest
                {
                    CoSucursal = IdSucursal.ToString(),
                    NombreOficial = NombreOficial,
                    Proceso = EnumeradorProcesoUltimus.PrestamoPrendario,
                    UserName = Usuario
                });
                if (response.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(response.errMessage);
                }

                // A reply with no error code but an empty result string is still treated as a
                // failure.
                if (string.IsNullOrEmpty(response.resultado))
                {
                    throw new Exception("No se pudo recuperar el resultado de la consulta de oficiles.");
                }
                xmlDocCobis.loadXML(response.resultado);
                // If the XML has no Resultado/Oficiales node, the list stays empty and the
                // response is still EXITOSO.
                if (xmlDocCobis.selectSingleNode("//Resultado/Oficiales") != null)
                {
                    foreach (IXMLDOMNode node in xmlDocCobis.selectSingleNode("//Resultado/Oficiales").childNodes)
                    {
                        // Each child of Oficiales must contain CODIGO, NOMBRE and LOGIN. If one is
                        // absent, selectSingleNode returns null, reading .text throws, and the
                        // ERROR response keeps the officers added before that point.
                        JsonConsultarOficialNombre item = new JsonConsultarOficialNombre()
                        {
                            codigo = node.selectSingleNode("CODIGO").text,
                            descripcion = node.selectSingleNode("NOMBRE").text,
                            login = node.selectSingleNode("LOGIN").text
                        };
                        json.oficiales.Add(item);
                    }
                }
                json.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                json.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                json.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return json;
        }

        #region SERVICIOS NIVEL CAPACIDAD PAGO, ENDEUDAMIENTO Y CATALOGOS DE SOPORTE

        /// <summary>
        /// Metodo para obtener nivel de capacidad de pago del solicitante.
        /// </summary>
        [HttpGet]
        public JsonCalculoNivelCapacidadPagoResponse ObtenerNivelCapacidadPagoDeudor(int IdSolicitud, int IdCliente, int IdMoneda, decimal TipoCambio)
        {
            // Fetches the colones and dollar net-income totals, then the debt ratio from
            // ObtenerCalculoEndeudamiento, and sends both to the remote service. The service
            // returns the payment-capacity level. Because ObtenerCalculoEndeudamiento fetches
            // income again itself, the labor controller is called twice per request.
            InterfacesAPIController controlServGen = null;
            InfoLaboralAPIController controlLab = null;
            JsonCalculoNivelCapacidadPagoResponse json = null;
            decimal TotalIngresosNetosCol = 0;
            decimal TotalIngresosNetosDol = 0;
            decimal PorcEndeudamiento = 0;
            try
            {
                json = new JsonCalculoNivelCapacidadPagoResponse();

                controlServGen = new InterfacesAPIController();
                controlLab = new InfoLaboralAPIController();

                // Both currency totals are read from a single income lookup, and both are sent to
                // the service regardless of IdMoneda.
                JsonInfoLaboralDetalle JsonIngresos = controlLab.ObtenerInfoIngresosClinte(IdSolicitud, IdCliente, TipoCambio, IdMoneda, true);
                if (JsonIngresos.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(JsonIngresos.DescripcionRespuesta);
                }
                TotalIngresosNetosCol = JsonIngresos.TotalIngresosNetosColones;
                TotalIngresosNetosDol = JsonIngresos.TotalIngresosNetosDolares;

                // The debt ratio must succeed before the remote call. Its ERROR description
                // becomes this method's description.
                JsonCalculoEndeudamientoResponse JsonEndeudamiento = ObtenerCalculoEndeudamiento(IdSolicitud, IdCliente, IdMoneda, TipoCambio);
                if(JsonEndeudamiento.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(JsonEndeudamiento.DescripcionRespuesta);
                }
                PorcEndeudamiento = JsonEndeudamiento.Endeudamiento;

                // The income totals and exchange rate are cast from decimal to double for the
                // service contract, while PorcEndeudamiento is passed without conversion.
                WCFServiciosGenerales.ObtenerNivelCapacidadPagoDeudorResponse response = controlServGen.ObtenerNivelCapacidadPagoDeudor(new WCFServiciosGenerales.ObtenerNivelCapacidadPagoDeudorRequest
                {
                    IdMoneda = IdMoneda,
                    IngresoNetoColones = (double)TotalIngresosNetosCol,
                    IngresoNetoDolares = (double)TotalIngresosNetosDol,
                    PorcEndeudamiento = PorcEndeudamiento,
                    Proceso = WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario,
                    TasaCambio = (double)TipoCambio
                });
                // The service error code is compared against the same ERROR text used by the local
                // controllers.
                if (response.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(response.errMessage);
                }
                json.NivelCapacidadPago = response.NivelCapacidadPago;
                json.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                json.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                json.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return json;
        }

        /// <summary>
        /// Sends income totals, the quote installment and the currency description to the remote
        /// service. The service returns the client's income-generator category for that currency.
        /// </summary>
        [HttpGet]
        public JsonClasificaGeneradorMonedaResponse ClasificaGeneradorMoneda(int IdSolicitud, int IdCliente, string DescripcionMoneda, decimal TipoCambio)
        {
            InterfacesAPIController controlServGen = null;
            InfoLaboralAPIController controlLab = null;
            JsonClasificaGeneradorMonedaResponse json = null;
            decimal TotalIngresosNetosCol = 0;
            decimal TotalIngresosNetosDol = 0;
            decimal CuotaPrestamo = 0;
            try
            {
                json = new JsonClasificaGeneradorMonedaResponse();

                controlServGen = new InterfacesAPIController();
                controlLab = new InfoLaboralAPIController();

                // No currency id is passed here, only the exchange rate. The currency travels to
                // the service as DescripcionMoneda text instead.
                JsonInfoLaboralDetalle JsonIngresos = controlLab.ObtenerInfoIngresosClinte(IdSolicitud, IdCliente, TipoCambio, null, true);
                if (JsonIngresos.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(JsonIngresos.DescripcionRespuesta);
                }
                TotalIngresosNetosCol = JsonIngresos.TotalIngresosNetosColones;
                TotalIngresosNetosDol = JsonIngresos.TotalIngresosNetosDolares;

                using (PrendarioContext ent = new PrendarioContext())
                {
                    // Only the quote is included, because the installment is the only value read.
                    // A quote without an installment is sent as 0.
                    Solicitud solicitud = ent.Solicitud.Include(c => c.Cotizacion).Where(c => c.IdSolicitud == IdSolicitud).FirstOrDefault();
                    CuotaPrestamo = !solicitud.Cotizacion.CuotaPrestamo.HasValue ? 0 : solicitud.Cotizacion.CuotaPrestamo.Value;
                }
                
                // Every field is sent as a string. Decimal values use decimal.ToString(), which
                // formats them according to the current culture.
                WCFServiciosGenerales.ClasificaGeneradorMonedaResponse response = controlServGen.ClasificaGeneradorMoneda(new WCFServiciosGenerales.ClasificaGeneradorMonedaRequest
                {
                    CuotaPrestamo = CuotaPrestamo.ToString(),
                    IdCliente = IdCliente.ToString(),
                    IdSolicitud = IdSolicitud.ToString(),
                    Moneda = DescripcionMoneda,
                    Proceso = WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario,
                    TasaCambio = TipoCambio.ToString(),
                    TotalIngresoNetoColones = TotalIngresosNetosCol.ToString(),
                    TotalIngresoNetoDolares = TotalIngresosNetosDol.ToString()
                });
                if (response.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(response.errMessage);
                }
                // Only the category is copied from the reply. The other reply fields are ignored.
                json.CategoriaGenerador= response.CategoriaGenerador;
                json.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                json.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                json.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return json;
        }

        #endregion

        #region CATALOGOS

        /// <summary>
        /// Returns active insurance items of the given type as code/description pairs. It has no
        /// try/catch, so database errors reach the caller.
        /// </summary>
        private List<JsonCatalogos> ObtenerRubroSeguro(EnumTipoRubroSeguro enumTipoRubroSeguro,string filtro)
        {
            List<JsonCatalogos> lstJsonRubros = new List<JsonCatalogos>();
            JsonCatalogos json;
            List<RubroSeguro> lstRubrosSeguro = new List<RubroSeguro>();
            using (PrendarioContext ent = new PrendarioContext())
            {
                // A null or whitespace filter returns every active item of the type. Otherwise the
                // description must contain the trimmed filter, compared in lower case on both
                // sides, so the match ignores case and surrounding spaces.
                if (string.IsNullOrWhiteSpace(filtro))
                    lstRubrosSeguro = ent.RubroSeguro.Where(e => e.IdTipoRubroSeguro == (int)enumTipoRubroSeguro && e.Estado == true).ToList();
                else
                    lstRubrosSeguro = ent.RubroSeguro.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true &&
                                e.IdTipoRubroSeguro == (int)enumTipoRubroSeguro && e.Estado == true).ToList();
                // Ids become trimmed strings in codigo, and descriptions are trimmed before being
                // added, in query order.
                foreach (RubroSeguro modelTemp in lstRubrosSeguro)
                {
                    json = new JsonCatalogos();
                    json.codigo = modelTemp.IdRubroSeguro.ToString().Trim();
                    json.descripcion = modelTemp.Descripcion.ToString().Trim();
                    lstJsonRubros.Add(json);
                }
            }
            return lstJsonRubros;
        }

        #endregion

        /// <summary>
        /// Returns the core banking process date. The only value read from the request is UserId,
        /// which is sent as the user name with the PrendarioContext process.
        /// </summary>
        [HttpPost]
        public JsonFechaProcesoCobis ObtenerFechaProcesoCobis(JsonRegistrarTasaEscalonadaRequest req)
        {
            
            JsonFechaProcesoCobis responseJson = null;
            InterfacesAPIController controlServ = null;
            ConsultarFechaProcesoCobisResponse responseCobisFechProc = null;
            try
            {
                responseJson = new JsonFechaProcesoCobis();
                controlServ = new InterfacesAPIController();
                using (PrendarioContext context = new PrendarioContext())
                {
                    responseCobisFechProc = controlServ.ConsultarFechaProcesoCobis(new ConsultarFechaProcesoCobisRequest
                    {
                        Proceso = EnumeradorProcesoUltimus.PrestamoPrendario,
                        UserName = req.UserId,
                    });
                    // An ERROR reply is rethrown with the service message.
                    if (responseCobisFechProc.errCode == TipoCodigoRespuesta.ERROR.ToString())
                    {
                        throw new Exception(responseCobisFechProc.errMessage);
                    }

                    // An empty result string counts as failure even though the date itself comes
                    // from the separate FechaProceso field.
                    if (string.IsNullOrEmpty(responseCobisFechProc.resultado))
                    {
                        throw new Exception("No se pudo obtener la respuesta del registro seguros en cobis. Por favor comuniquese con el Administrador del Sistema.");
                    }
                    responseJson.FechaProceso = responseCobisFechProc.FechaProceso;
                }
                responseJson.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                // Besides the code and description, the failure message is also appended to
                // Alertas before logging.
                responseJson.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                responseJson.DescripcionRespuesta = ex.Message;
                responseJson.Alertas.Add(ex.Message);
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return responseJson;
        }
    }
}
