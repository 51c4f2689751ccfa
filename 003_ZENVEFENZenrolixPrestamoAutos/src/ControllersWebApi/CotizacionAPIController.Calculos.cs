/*
 * Serves active quote parameters from the PrendarioContext database, wraps calls to a calculation
 * service client for quote tables, administrative expenses and vehicle, life and unemployment
 * insurance, and computes the credit amount and the minimum required income locally. The three GET
 * lookups log any exception and still return their list, so a caller cannot tell a failure from an
 * empty result. The service wrappers open a new client for each call, close it in finally and
 * replace any error with a generic exception whose message carries no original detail.
 * calcularIngresoMinimo takes the summaries of an already calculated quote and turns its final
 * instalment into a required income in both currencies.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFPrendarioSeguros;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Newtonsoft.Json;
using Ultimus.Utilitarios;
using System.Runtime.Caching;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class CotizacionAPIController : ApiController
    {
        #region INFORMACION DE PARAMETROS

        /// <summary>
        /// Eager-loads the related entities of each active insurance parameter. If the context
        /// cannot be created, the empty list is returned. If a later step fails, the list is
        /// returned with only some rows completed.
        /// </summary>
        [HttpGet]
        public List<ParamCalculoSeguro> ObtenerParamCalculoSeguro()
        {
            List<ParamCalculoSeguro> lparametros = null;
            try
            {
                lparametros = new List<ParamCalculoSeguro>();

                using (PrendarioContext ctx = new PrendarioContext())
                {
                    lparametros = ctx.ParamCalculoSeguro
                                     .Include(e => e.Aseguradora)
                                     .Include(e => e.TipoVehiculo)
                                     .Include(e => e.Moneda)
                                     .Include(e => e.RubroSeguro)
                                     .Include(e => e.TipoFuenteIngreso)
                                     .Include(e => e.SubRubroSeguro)
                                     .Where(e => e.Estado == true)
                                     .ToList();

                    // TipoRubroSeguro is not reached by the Include chain, so it is loaded with
                    // one extra query per parameter row. A parameter whose RubroSeguro is null
                    // throws here, and the exception is caught and logged below.
                    foreach (ParamCalculoSeguro oParam in lparametros)
                    {
                        oParam.RubroSeguro.TipoRubroSeguro = ctx.TipoRubroSeguro
                                                                .Where(e => e.IdTipoRubroSeguro == oParam.RubroSeguro.IdTipoRubroSeguro)
                                                                .Select(x => x).FirstOrDefault();

                    }
                }
            }
            catch (Exception exc)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exc);
            }
            return lparametros;
        }

        /// <summary>
        /// A null IdTipoVehiculo is still used in the equality filter instead of skipping it, so
        /// omitting the argument does not return the rows for every vehicle type.
        /// </summary>
        [HttpGet]
        public List<ParamDeduccionFormalizaPrenda> ObtenerParamDeduccionFormalizaPrenda(int? IdTipoVehiculo = null)
        {
            List<ParamDeduccionFormalizaPrenda> lparametros = null;
            try
            {

                lparametros = new List<ParamDeduccionFormalizaPrenda>();

                using (PrendarioContext ctx = new PrendarioContext())
                {
                    lparametros = ctx.ParamDeduccionFormalizaPrenda
                                     .Where(e => e.Estado == true && e.IdTipoVehiculo == IdTipoVehiculo)
                                     .ToList();

                }
            }
            catch (Exception exc)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exc);
            }
            return lparametros;
        }

        /// <summary>
        /// Returns every active stamp-duty row with no further filter, using the same
        /// log-and-return error handling.
        /// </summary>
        [HttpGet]
        public List<ParamDeduccionFormalizaPrendaTimbre> ObtenerParamDeduccionFormalizaPrendaTimbre()
        {
            List<ParamDeduccionFormalizaPrendaTimbre> lparametros = null;
            try
            {

                lparametros = new List<ParamDeduccionFormalizaPrendaTimbre>();

                using (PrendarioContext ctx = new PrendarioContext())
                {
                    lparametros = ctx.ParamDeduccionFormalizaPrendaTimbre
                                     .Where(e => e.Estado == true)
                                     .ToList();

                }
            }
            catch (Exception exc)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exc);
            }
            return lparametros;
        }

        #endregion

        #region FUNCIONES Y METODOS CALCULO ONLINE

        /// <summary>
        /// Forwards the request unchanged to the service and returns its table.
        /// </summary>
        public TablaCotizacionResponse calcularPrestamo(TablaCotizacionRequest req)
        {

            CalculosSegurosCotizacionClient calculosPrendarioClient = null;

            TablaCotizacionResponse tablaCotizacionResponse = null;
            try
            {

                calculosPrendarioClient = new CalculosSegurosCotizacionClient();

                tablaCotizacionResponse = calculosPrendarioClient.CalcularTablaCotizacion(req);


            }
            catch (Exception ex)
            {
                throw new Exception("Error al afectuar el calculo");
            }
            finally
            {

                calculosPrendarioClient.Close();
            }
            return tablaCotizacionResponse;
        }

        /// <summary>
        /// The client is built before the try, so a constructor failure propagates as is rather
        /// than as the generic calculation error.
        /// </summary>
        public GastosAdministrativosResponse calcularGastosAdministrativos(CotizadorVehiculoRequest datosCalculo)
        {
            CalculosSegurosCotizacionClient calculosPrendarioClient = new CalculosSegurosCotizacionClient();
            GastosAdministrativosResponse gastosAdministrativosResponse = new GastosAdministrativosResponse();
            try
            {
                gastosAdministrativosResponse = calculosPrendarioClient.ObtenerGastosAdministrativosResponse(datosCalculo);

            }
            catch (Exception ex)
            {
                throw new Exception("Error al afectuar el calculo");
            }
            finally
            {

                calculosPrendarioClient.Close();
            }
            return gastosAdministrativosResponse;
        }

        /// <summary>
        /// Same pattern as the other wrappers; only the error message names the vehicle insurance.
        /// </summary>
        private SegurosAutoResponse calcularSeguroAuto(SeguroAutoRequest datosCalculo)
        {

            CalculosSegurosCotizacionClient calculosPrendarioClient = new CalculosSegurosCotizacionClient();
            SegurosAutoResponse segurosAutoResponse = new SegurosAutoResponse();
            try
            {
                segurosAutoResponse = calculosPrendarioClient.CalcularSeguroAuto(datosCalculo);

            }
            catch (Exception ex)
            {
                throw new Exception("Error al afectuar el calculo del seguro de vehículo");
            }
            finally
            {

                calculosPrendarioClient.Close();
            }
            return segurosAutoResponse;
        }

        /// <summary>
        /// Same pattern; the error message names the life insurance.
        /// </summary>
        private SegurosVidaResponse calcularSeguroVida(SeguroVidaRequest datosCalculo)
        {

            CalculosSegurosCotizacionClient calculosPrendarioClient = new CalculosSegurosCotizacionClient();
            SegurosVidaResponse segurosVidaResponse = new SegurosVidaResponse();
            try
            {
                segurosVidaResponse = calculosPrendarioClient.CalcularSeguroVida(datosCalculo);

            }
            catch (Exception ex)
            {
                throw new Exception("Error al afectuar el calculo del seguro de vida");
            }
            finally
            {

                calculosPrendarioClient.Close();
            }
            return segurosVidaResponse;
        }

        /// <summary>
        /// Same pattern; the error message names the unemployment insurance.
        /// </summary>
        private SegurosDesempleoResponse calcularSeguroDesempleo(SeguroDesempleoRequest datosCalculo)
        {

            CalculosSegurosCotizacionClient calculosPrendarioClient = new CalculosSegurosCotizacionClient();
            SegurosDesempleoResponse segurosDesempleoResponse = new SegurosDesempleoResponse();
            try
            {
                segurosDesempleoResponse = calculosPrendarioClient.CalcularSeguroDesempleo(datosCalculo);

            }
            catch (Exception ex)
            {
                throw new Exception("Error al afectuar el calculo del seguro de desempleo");
            }
            finally
            {

                calculosPrendarioClient.Close();
            }
            return segurosDesempleoResponse;
        }

        /// <summary>
        /// Grosses up the amount to be financed so that taking the commission percentage off the
        /// credit still covers it. Example: 10,000,000 minus a 2,000,000 down payment, plus
        /// 100,000, 50,000, 300,000, 40,000 and 10,000 in costs, gives 8,500,000. With a 2%
        /// commission this is 8,500,000 / 0.98 = 8,673,469.39. A 100% commission divides by zero
        /// and yields a double infinity rather than an exception.
        /// </summary>
        private double calcularMontoCredito(double valorVehiculo, double montoPrima, double montoTranspaso, double montoContitucionPrenda, double montoSeguroVehiculo, double montoSeguroVida, double montoSeguroDesempleo, double porcentajeComision)
        {
            double Credito = 0;
            try
            {
                Credito = (valorVehiculo - montoPrima + montoTranspaso + montoContitucionPrenda + montoSeguroVehiculo + montoSeguroVida + montoSeguroDesempleo) / (1 - (porcentajeComision / 100));
            }
            catch (Exception ex)
            {
                throw;
            }
            return Credito;
        }

        /// <summary>
        /// Returns a two-element array: index 0 in colones and index 1 in dollars. Each is the
        /// income at which the instalment equals the configured percentage of that income.
        /// </summary>
        private Double[] calcularIngresoMinimo(Cotizacion request, List<ResumenCotizacion> listaResumenCotizacion)
        {
            Double[] result = new Double[2];
            Double Cuota = 0;
            decimal PorcMultiplicadorCol;
            decimal PorcMultiplicadorDol;
            decimal IngresoMinRequerido;
            ResumenCotizacion ResumenCotizacion = null;
            List<IngresoRequerido> listaIngresoRequerido = null;
            try
            {


                // Throws at once when the selected income source has no income parameters.
                listaIngresoRequerido = ObtenerInfoIngresoRequerido(request.IdFuenteIngreso);

                if (listaIngresoRequerido.Count == 0)
                {
                    throw new Exception("No existe parametrización definida para realizar la estimación del Ingreso Minimo Requerido para el tipo fuente de ingreso seleccionada.");
                }

                //Obtengo la Cuota para la cotizacion
                for (int i = 2; i >= 1; i--)
                {

                    // Prefers the period 2 summary and falls back to period 1. If neither exists,
                    // ResumenCotizacion stays null and the next dereference throws.
                    ResumenCotizacion = listaResumenCotizacion.Where(x => x.Periodo == i)
                                .Select(y => y).FirstOrDefault();
                    if (ResumenCotizacion != null)
                    {
                        break;
                    }

                }

                // CuotaFinal.Value throws if the chosen summary has no final instalment. The
                // instalment is rounded to cents before it is divided.
                Cuota = (Double)ResumenCotizacion.CuotaFinal.Value;
                Cuota = Math.Round(Cuota, 2);
                // Only the first income parameter row is used, even when several are returned.
                PorcMultiplicadorCol = listaIngresoRequerido.Select(x => x.PorcMultiplicadorCol).FirstOrDefault();
                PorcMultiplicadorDol = listaIngresoRequerido.Select(x => x.PorcMultiplicadorDol).FirstOrDefault();
                IngresoMinRequerido = listaIngresoRequerido.Select(x => x.IngresoMinColones).FirstOrDefault();

                // For IdMoneda 0 the instalment is in colones. Example: 150,000 at 30% gives
                // 500,000 colones, and at an exchange rate of 500 this is 1,000 dollars.
                // TipoCambio.Value throws if no rate is set.
                if (request.IdMoneda == 0)
                {
                    result[0] = (Double)Cuota / (Double)(PorcMultiplicadorCol / 100);
                    result[1] = (Double)result[0] / (Double)request.TipoCambio.Value;
                }

                // For IdMoneda 1 the instalment is in dollars. Example: 300 at 30% gives 1,000
                // dollars, which times 500 is 500,000 colones. Any other IdMoneda leaves both
                // entries at 0 before the floor below.
                if (request.IdMoneda == 1)
                {
                    result[1] = (Double)Cuota / (Double)(PorcMultiplicadorDol / 100);
                    result[0] = (Double)result[1] * (Double)request.TipoCambio.Value;
                }

                // The configured minimum in colones raises only the colones figure. The dollar
                // entry is not recomputed, so it can sit below the converted floor.
                if (result[0] < (Double)IngresoMinRequerido)
                    result[0] = (Double)IngresoMinRequerido;
            }

            catch (Exception ex)
            {
                throw;
            }
            return result;
        }
        #endregion
    }
}
