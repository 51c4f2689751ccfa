/*
 * Web API actions and helpers on a partial controller that handle vehicle-loan quotes linked to
 * loan requests. EliminarCotizacion marks a stored quote with state 2 and reports the outcome
 * through a response code instead of throwing. ObtenerCotizacionInterna rebuilds a quote request
 * from a request's stored quote, insurance items and guarantee, then passes it to
 * ObtenerCotizacion to recalculate. ObtenerResumenCotizacion turns each rate condition of a
 * request's quote into a payment summary row, using CalculaCuotaBase for the loan payment. Each
 * database method opens and disposes its own PrendarioContext, and the error paths share the
 * instance's log field.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    #region Import references
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Linq;
    using System.Web;
    using System.Web.Http;
    using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
    using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
    #endregion 

    public partial class CotizacionAPIController : ApiController
    {
        #region Variables declaration
        Ultimus.Utilitarios.Crypt crypt = new Ultimus.Utilitarios.Crypt();
        /// <summary>
        /// Shared by the catch blocks below, which pass the application name plus either a built
        /// message or the exception object.
        /// </summary>
        Ultimus.Utilitarios.LogFile log = new Ultimus.Utilitarios.LogFile();
        #endregion

        #region WebMethods

        #region Core de aplicacion
        /// <summary>
        /// Eliminar Cotización 
        /// </summary>
        /// <param name="IdCotizacion">Identificador de cotización.</param>
        /// <returns></returns>
        [HttpGet]
        public BaseJsonMetadata EliminarCotizacion(int IdCotizacion)
        {
            BaseJsonMetadata _resp = new BaseJsonMetadata();
            try
            {
                using (PrendarioContext _ctx = new PrendarioContext())
                {
                    // An unknown id leaves nothing to change, yet SaveChanges still runs and the
                    // response still reports EXITOSO.
                    var _cot = _ctx.Cotizacion.Where(x => x.IdCotizacion == IdCotizacion).FirstOrDefault();
                    if (_cot != null)
                    {
                        // The quote row is not removed; only its EstadoCotiza is set to 2.
                        _cot.EstadoCotiza = 2;
                        // Marking the entry Modified makes sure SaveChanges issues the update for
                        // this entity.
                        _ctx.Entry(_cot).State = EntityState.Modified;
                    }
                    _ctx.SaveChanges();
                }

                _resp.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Flattens the validation errors of every failing entity into one string, e.g.
                // errors "A" and "B" yield "<message> The validation errors are: A; B".
                var errorMessages = dbEx.EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage);
                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);

                // Failures are returned, not thrown, so callers must check CodigoRespuesta to tell
                // success from error.
                _resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                _resp.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                _resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                _resp.DescripcionRespuesta = ex.Message;
                // The whole exception is logged here, while only its message goes back to the
                // client.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return _resp;
        }

        /// <summary>
        /// Obtener cotización a partir de una solicitud existente.
        /// </summary>
        /// <param name="IdSolicitud">Identificador de la solicitud.</param>
        /// <param name="tipoCambio">Tipo de cambio a aplicar.</param>
        /// <returns>Entidad de respuesta: JsonCotizacionResponse, con el resultado de la cotización.</returns>
        public JsonCotizacionResponse ObtenerCotizacionInterna(int IdSolicitud, decimal tipoCambio)
        {
            JsonCotizacionResponse _resp = new JsonCotizacionResponse();
            try
            {
                using (PrendarioContext _ctx = new PrendarioContext())
                {
                    // A missing request, quote or guarantee surfaces as an exception to the
                    // caller, because the catch below only rethrows.
                    Solicitud _sol = _ctx.Solicitud.Where(e => e.IdSolicitud == IdSolicitud).FirstOrDefault();
                    // These navigation properties are loaded up front because the loop and the
                    // request built below read the currency, vehicle type, rate conditions and
                    // each insurance item's rubro and rubro type.
                    Cotizacion _cot = _ctx.Cotizacion.Include("Moneda").Include("TipoVehiculo")
                                                            .Include(e => e.CondicionesTasaCotizacion)
                                                            .Include(e => e.SegurosCotizacion)
                                                            .Include("SegurosCotizacion.RubroSeguro")
                                                            .Include("SegurosCotizacion.RubroSeguro.TipoRubroSeguro")
                                                            .Where(e => e.IdCotizacion == _sol.IdCotizacion).FirstOrDefault();

                    // From the guarantee, only the body type (IdCarroceriaVehiculo) is copied into
                    // the request.
                    Garantia _g = _ctx.Garantia.Where(e => e.IdSolicitud == IdSolicitud).FirstOrDefault();

                    var _rubros = new List<JsonRubro>();
                    JsonRubro _rubro = null;

                    // Each stored insurance item becomes one JsonRubro carrying its rubro in a
                    // single-element list and the description of that rubro's type.
                    foreach (var item in _cot.SegurosCotizacion)
                    {
                        _rubro = new JsonRubro();
                        _rubro.IdRubroSeguro = item.IdRubroSeguro;
                        _rubro.RubroSeguro = new List<RubroSeguro>() { item.RubroSeguro };
                        _rubro.IdTipoRubroSeguro = item.RubroSeguro.IdTipoRubroSeguro;
                        _rubro.Descripcion = item.RubroSeguro.TipoRubroSeguro.Descripcion;
                        _rubros.Add(_rubro);
                    }

                    // Stored quote values are copied as they are, except that IdCotizacion is set
                    // to -1, the exchange rate comes from the parameter, the commission, income
                    // and loan amounts start at zero and every manual-insurance flag is false.
                    var _cotReq = new JsonCotizacionRequest
                    {
                        IdCotizacion = -1,
                        IdCampanna = _cot.IdCampanna,
                        IdProgramaCrediticio = _cot.IdProgramaCrediticio,
                        IdAgenciaVehiculo = _cot.IdAgenciaVehiculo,
                        IdSubAgenciaVehiculo = _cot.IdSubAgenciaVehiculo,
                        IdMarcaVehiculo = _cot.IdMarcaVehiculo,
                        IdEstiloVehiculo = _cot.IdEstiloVehiculo,
                        IdUsoVehiculo = _cot.IdUsoVehiculo,
                        IdMoneda = _cot.IdMoneda,
                        Moneda = _cot.Moneda,
                        IdFuenteIngreso = _cot.IdFuenteIngreso,
                        IdTipoVehiculo = _cot.IdTipoVehiculo,
                        TipoVehiculo = _cot.TipoVehiculo,
                        PorcComision = _cot.PorcComision,
                        PorcPrimaMinima = _cot.PorcPrimaMinima,
                        PeriodoMesesCredito = _cot.PeriodoMesesCredito,
                        PeriodoMesesGracia = _cot.PeriodoMesesGracia,
                        IdAnnoVehiculo = _cot.IdAnnoVehiculo,
                        ValorVehiculo = _cot.ValorVehiculo,
                        TipoCambio = tipoCambio,
                        PorcPrima = _cot.PorcPrima,
                        MontoPrima = _cot.MontoPrima,
                        MontoComision = decimal.Zero,
                        PorcIngresoMinReq = _cot.PorcIngresoMinReq,
                        IngresoMinReqCol = decimal.Zero,
                        IngresoMInReqDol = decimal.Zero,
                        MontoPrestamo = decimal.Zero,
                        MontoDesembolso = decimal.Zero,
                        CondicionesTasaCotizacion = _cot.CondicionesTasaCotizacion,
                        Rubros = _rubros,
                        EsColaborador = _cot.EsColaborador,
                        IdCarroceriaVehiculo = _g.IdCarroceriaVehiculo,
                        EsSeguroAutoManual = false,
                        EsSeguroVidaManual = false,
                        EsSeguroDesempleoManual = false
                    };

                    // Runs inside the using block, so the quote entities placed in the request are
                    // still attached to the open context.
                    _resp = ObtenerCotizacion(_cotReq);

                }

            }
            catch (Exception)
            { throw; }

            return _resp;
        }

        /// <summary>
        /// The rate argument is treated as an annual fraction, since Pmt receives it divided by 12;
        /// the amount is negated so the payment comes back positive.
        /// </summary>
        public double CalculaCuotaBase(double dblTasaInteresMensual,
                                       int intPlazoMeses,
                                       double dblMontoCredito)
        {
            double result = 0;
            try
            {
                // Example: rate 0.12, 12 months, amount 1000 gives a monthly rate of 0.01 and a
                // payment of about 88.85.
                result = Microsoft.VisualBasic.Financial.Pmt(dblTasaInteresMensual / 12, intPlazoMeses, dblMontoCredito * -1, 0);
            }
            catch (Exception)
            {
                // Any failure in Pmt yields 0, which callers cannot tell apart from a genuine zero
                // payment.
                result = 0;
            }
            return result;
        }

        public List<ResumenCotizacion> ObtenerResumenCotizacion(int IdSolicitud)
        {
            var _list = new List<ResumenCotizacion>();
            try
            {
                using (var _ctx = new PrendarioContext())
                {
                    // Loads the request with its quote, the rate conditions and the insurance
                    // items with their rubros, all of which the loop below reads.
                    Solicitud solicitud = _ctx.Solicitud.Include(e => e.Cotizacion)
                                                        .Include(e => e.Cotizacion.CondicionesTasaCotizacion)
                                                        .Include(e => e.Cotizacion.SegurosCotizacion)
                                                        .Include("Cotizacion.SegurosCotizacion.RubroSeguro")
                                                        .Where(x => x.IdSolicitud == IdSolicitud).FirstOrDefault();
                    //CALCULAR LA CUOTA

                    decimal _total;
                    double _montoCuotaBase;
                    double _montoCuota;
                    
                    // Produces one summary row per rate condition, ordered by ascending Periodo.
                    foreach (CondicionesTasaCotizacion item in solicitud.Cotizacion.CondicionesTasaCotizacion.OrderBy(x => x.Periodo))
                    {
                        // The sum of two nullable decimals is null if either is null, and then
                        // Value throws; e.g. 8 + 2 gives 10 (percent).
                        _total = (item.TasaReferencia + item.Spread).Value;

                        // Dividing by 100 turns 10 percent into 0.10, which CalculaCuotaBase
                        // divides again by 12 for the monthly rate; a null credit term throws
                        // here.
                        _montoCuotaBase = CalculaCuotaBase(System.Convert.ToDouble(_total / 100), solicitud.Cotizacion.PeriodoMesesCredito.Value, Convert.ToDouble(solicitud.Cotizacion.MontoPrestamo));
                        
                        // The insurance amount is the Monto of the first item whose rubro type id
                        // is 3; no match or a null Monto gives 0.
                        if (solicitud.Cotizacion.SegurosCotizacion != null)
                            _montoCuota = System.Convert.ToDouble(solicitud.Cotizacion.SegurosCotizacion.Where(x => x.RubroSeguro.IdTipoRubroSeguro == 3)
                                                                                                        .Select(x => x.Monto)
                                                                                                        .FirstOrDefault().GetValueOrDefault(0));
                        else
                            _montoCuota = 0D;

                        // CuotaFinal is the base payment plus that insurance amount, while
                        // TasaInteres keeps the rate as a percentage.
                        _list.Add(new ResumenCotizacion
                        {
                            Periodo = item.Periodo,
                            TasaInteres = _total,
                            CuotaFinal = _montoCuotaBase + _montoCuota,
                            CuotaSeguroVehiculo = _montoCuota,
                            CuotaSinSeguro = _montoCuotaBase
                        });
                    }                     
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller receives whatever rows were added
                // before the failure, possibly none.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return _list;
        }

        #endregion 

        #endregion
    }
}
