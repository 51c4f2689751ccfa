/*
 * Exposes HTTP POST actions that each forward one request to a backend service client and hand the
 * client's reply back to the caller. Every action builds a new request from the incoming body,
 * calls its client inside a using block, and then normalizes the reply. A reply code of "99" is
 * turned into an exception. Any other code becomes the EXITOSO code with an empty message. Any
 * exception, from the call or from the "99" check, is caught, written to the log file and returned
 * as an ERROR code carrying the exception text, so no action throws to the caller.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using Ultimus.Utilitarios;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisCarteraPrendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaCliente;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaGeneral;


namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public class InterfacesAPIController : ApiController
    {
        #region Variables Locales

        Crypt crypt = new Crypt(); //Clase para encriptar
        /// <summary>
        /// Shared log writer used by every action's catch block. Each failure writes the caught
        /// exception under the same source name, so all actions' errors land in one place.
        /// </summary>
        LogFile log = new LogFile();

        #endregion Variables Locales

        #region CIC
        /// <summary>
        /// Forwards the customer credit lookup to the general services client, copying the six
        /// fields of the body one to one. The reply object the service returns is the one the
        /// caller gets, after its errCode and errMessage are rewritten.
        /// </summary>
        [HttpPost]
        public ObtenerDatosCICBDResponse ObtenerDatosCICBD([FromBody] ObtenerDatosCICBDRequest req)
        {
            // Starts as an empty reply, so if the client cannot be built or the call throws, the
            // caller still gets an object whose errCode and errMessage are set by the catch block.
            var response = new ObtenerDatosCICBDResponse();
            try
            {
                // The client is disposed when the using block ends, on both the normal path and
                // the throwing path, before the catch block runs.
                using (var client = new ServiciosClient())
                {
                    // A new request is built rather than passing the body on, so only the listed
                    // fields reach the service. If the body itself is null, reading req.idcliente
                    // throws here and the caller receives an ERROR reply.
                    response = client.ObtenerDatosCICBD(new ObtenerDatosCICBDRequest
                    {

                        idcliente = req.idcliente,
                        identificacion = req.identificacion,
                        incidente = req.incidente,
                        opcion = req.opcion,
                        proceso = req.proceso,
                        solicitud = req.solicitud
                    });

                    // "99" is the only reply code checked as a failure. Throwing here sends the
                    // service's own message through the shared catch path. Because response
                    // already holds the service reply, the other fields the service filled in are
                    // returned along with the ERROR code.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    // Every code other than "99" is replaced here, so callers only ever see the
                    // string form of EXITOSO or ERROR. For example, a reply with errCode "00" and
                    // errMessage "ok" goes back as EXITOSO with an empty message.
                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
                

            }
            catch (Exception ex)
            {
                // Reached on a transport failure, a null body, a null field dereference or the
                // "99" rethrow. For example, a service reply of "99" with message "no data" leaves
                // here as the ERROR code with message "no data", and the exception is logged.
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            // The return follows the catch, so the caller always gets a response object and never
            // an HTTP error raised by this action.
            return response;
        }

        #endregion CIC

        #region ServiceCobisConsultaCliente
        /// <summary>
        /// Looks up an applicant through the customer query client, passing the identification data
        /// and the credentials.
        /// </summary>
        [HttpPost]
        public ConsultarSolicitanteResponse ConsultarSolicitante([FromBody] ConsultarSolicitanteRequest req)
        {
            var response = new ConsultarSolicitanteResponse();
            try
            {
                using (var client = new ConsultaClienteClient())
                {
                    // UserName is lowercased with the current culture before it is sent, so
                    // "ADMIN01" is sent as "admin01". Password is passed unchanged. A null
                    // UserName throws here and comes back as an ERROR reply.
                    response = client.ConsultarSolicitante(new ConsultarSolicitanteRequest
                    {
                        Identificacion = req.Identificacion,
                        Proceso = req.Proceso,
                        TipoIdentificacion = req.TipoIdentificacion,
                        UserName = req.UserName.ToLower(),
                        Password = req.Password
                    });

                    // Same "99" rule as the other actions. The reply fields from the service stay
                    // in place when the ERROR code is written over them.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }
        #endregion ServiceCobisConsultaCliente

        #region ServiceCobisConsultaGeneral
        /// <summary>
        /// Fetches the exchange rate through the general query client. Only Proceso and the
        /// credentials are sent.
        /// </summary>
        [HttpPost]
        public ConsultarTasaCambioResponse ConsultarTasaCambio([FromBody] ConsultarTasaCambioRequest req)
        {
            var response = new ConsultarTasaCambioResponse();
            try
            {
                using (var client = new ConsultaGeneralClient())
                {
                    // Each call creates and disposes its own ConsultaGeneralClient, so no client
                    // state carries over between this action and the two other actions that use
                    // the same client type.
                    response = client.ConsultarTasaCambio(new ConsultarTasaCambioRequest
                    {
                        Proceso = req.Proceso,
                        UserName = req.UserName.ToLower(),
                        Password = req.Password
                    });

                    // A "99" reply becomes an ERROR reply carrying the service's message. Any
                    // other code is reported as EXITOSO, whatever rate it carries.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }

        /// <summary>
        /// Fetches the backend process date through the general query client. It takes the same
        /// three inputs as the exchange rate action and lowercases UserName the same way.
        /// </summary>
        [HttpPost]
        public ConsultarFechaProcesoCobisResponse ConsultarFechaProcesoCobis([FromBody] ConsultarFechaProcesoCobisRequest req)
        {
            var response = new ConsultarFechaProcesoCobisResponse();
            try
            {
                using (var client = new ConsultaGeneralClient())
                {
                    response = client.ConsultarFechaProcesoCobis(new ConsultarFechaProcesoCobisRequest
                    {
                        Proceso = req.Proceso,
                        UserName = req.UserName.ToLower(),
                        Password = req.Password
                    });

                    // The "99" check and the code rewrite follow the same pattern as every other
                    // action.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }

        /// <summary>
        /// Searches for an officer by name within a branch through the general query client.
        /// CoSucursal and NombreOficial are passed as received, with no trimming or validation in
        /// this layer.
        /// </summary>
        [HttpPost]
        public ConsultarOficialNombreResponse ConsultarOficialNombre([FromBody] ConsultarOficialNombreRequest req)
        {
            var response = new ConsultarOficialNombreResponse();
            try
            {
                using (var client = new ConsultaGeneralClient())
                {
                    response = client.ConsultarOficialNombre(new ConsultarOficialNombreRequest
                    {
                        CoSucursal = req.CoSucursal,
                        NombreOficial = req.NombreOficial,
                        Proceso = req.Proceso,
                        UserName = req.UserName.ToLower(),
                        Password = req.Password
                    });

                    // A "99" reply is rethrown so the officer search error reaches the caller
                    // through errMessage.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }
        #endregion ServiceCobisConsultaGeneral

        #region ServiceCobisConsultaVehiculo       
        #endregion ServiceCobisConsultaVehiculo

        #region ServiceCobisCarteraPrendario
        /// <summary>
        /// Updates a full operation through the pledged portfolio client. The strXML payload is
        /// forwarded untouched, so its format is defined only by the service.
        /// </summary>
        [HttpPost]
        public ActualizarOperacionCompletaResponse ActualizarOperacionCompleta([FromBody] ActualizarOperacionCompletaRequest req)
        {
            var response = new ActualizarOperacionCompletaResponse();
            try
            {
                using (var client = new CarteraPrendarioClient())
                {
                    // Usuario is lowercased here, while the other portfolio actions lowercase
                    // Usuario rather than UserName. A null Usuario throws and comes back as an
                    // ERROR reply.
                    response = client.ActualizarOperacionCompleta(new ActualizarOperacionCompletaRequest
                    {
                        EstadoEtapa =req.EstadoEtapa,
                        Proceso = req.Proceso,
                        Solicitud = req.Solicitud,
                        strXML = req.strXML,
                        Usuario = req.Usuario.ToLower()
                    });

                    // The update is reported as EXITOSO for any code other than "99". No further
                    // reply fields are checked in this layer.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }

        /// <summary>
        /// Generates a full settlement for an operation number and request through the pledged
        /// portfolio client, passing the XML payload as received.
        /// </summary>
        [HttpPost]
        public GenerarLiquidacionCompletaResponse GenerarLiquidacionCompleta([FromBody] GenerarLiquidacionCompletaRequest req)
        {
            var response = new GenerarLiquidacionCompletaResponse();
            try
            {
                using (var client = new CarteraPrendarioClient())
                {
                    response = client.GenerarLiquidacionCompleta(new GenerarLiquidacionCompletaRequest
                    {
                        NumOperacion = req.NumOperacion,
                        Proceso = req.Proceso,
                        Solicitud = req.Solicitud,
                        strXML = req.strXML,
                        Usuario = req.Usuario.ToLower()
                    });

                    // On "99" the service's settlement reply is kept and only its code and message
                    // change to ERROR and the thrown text.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }

        /// <summary>
        /// Generates a full operation through the pledged portfolio client. It sends the same five
        /// fields as the settlement action but calls a different service method.
        /// </summary>
        [HttpPost]
        public GenerarOperacionCompletaResponse GenerarOperacionCompleta([FromBody] GenerarOperacionCompletaRequest req)
        {
            var response = new GenerarOperacionCompletaResponse();
            try
            {
                using (var client = new CarteraPrendarioClient())
                {
                    response = client.GenerarOperacionCompleta(new GenerarOperacionCompletaRequest
                    {
                        NumOperacion = req.NumOperacion,
                        Proceso = req.Proceso,
                        Solicitud = req.Solicitud,
                        strXML = req.strXML,
                        Usuario = req.Usuario.ToLower()
                    });

                    // The "99" check and the code rewrite follow the same pattern as the other
                    // portfolio actions.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }
        /// <summary>
        /// Registers a co-debtor for a request through the pledged portfolio client. Co-debtor
        /// details travel inside strXML, and the only separate fields are Proceso, Solicitud and
        /// Usuario.
        /// </summary>
        [HttpPost]
        public RegistrarCodeudorResponse RegistrarCodeudor([FromBody] RegistrarCodeudorRequest req)
        {
            var response = new RegistrarCodeudorResponse();
            try
            {
                using (var client = new CarteraPrendarioClient())
                {
                    response = client.RegistrarCodeudor(new RegistrarCodeudorRequest
                    {
                        Proceso = req.Proceso,
                        Solicitud = req.Solicitud,
                        strXML = req.strXML,
                        Usuario = req.Usuario.ToLower()
                    });

                    // A "99" reply becomes an ERROR reply and is logged like every other failure.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }
        /// <summary>
        /// Registers insurance for a request through the pledged portfolio client. TipoSeguro is
        /// passed through to select the insurance type on the service side.
        /// </summary>
        [HttpPost]
        public RegistrarSeguroResponse RegistrarSeguro([FromBody] RegistrarSeguroRequest req)
        {
            var response = new RegistrarSeguroResponse();
            try
            {
                using (var client = new CarteraPrendarioClient())
                {
                    response = client.RegistrarSeguro(new RegistrarSeguroRequest
                    {
                        Proceso = req.Proceso,
                        Solicitud = req.Solicitud,
                        strXML = req.strXML,
                        Usuario = req.Usuario.ToLower(),
                        TipoSeguro = req.TipoSeguro
                    });

                    // The "99" check and the code rewrite follow the same pattern as the other
                    // actions.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }
        
        /// <summary>
        /// Registers a stepped rate schedule through the pledged portfolio client. The schedule
        /// rows travel in strXML, and Usuario is lowercased before the call.
        /// </summary>
        [HttpPost]
        public RegistrarTasaEscalonadaResponse RegistrarTasaEscalonada([FromBody] RegistrarTasaEscalonadaRequest req)
        {
            var response = new RegistrarTasaEscalonadaResponse();
            try
            {
                using (var client = new CarteraPrendarioClient())
                {
                    response = client.RegistrarTasaEscalonada(new RegistrarTasaEscalonadaRequest
                    {
                        Proceso = req.Proceso,
                        Solicitud = req.Solicitud,
                        strXML = req.strXML,
                        Usuario = req.Usuario.ToLower()
                    });

                    // A "99" reply becomes an ERROR reply carrying the service's message.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }
        #endregion ServiceCobisCarteraPrendario

        #region ServicioGeneralesSolicitud
        /// <summary>
        /// Requests a ticket number from the general services client for the given object number.
        /// Usuario is lowercased, and no password is sent.
        /// </summary>
        [HttpPost]
        public ObtenerNumeroBoletaResponse ObtenerNumeroBoleta([FromBody] ObtenerNumeroBoletaRequest req)
        {
            var response = new ObtenerNumeroBoletaResponse();
            try
            {
                using (var client = new ServiciosClient())
                {
                    response = client.ObtenerNumeroBoleta(new ObtenerNumeroBoletaRequest
                    {                        
                        Proceso = req.Proceso,
                        Usuario = req.Usuario.ToLower(),
                        NumObjeto = req.NumObjeto
                    });

                    // The "99" check and the code rewrite follow the same pattern as the other
                    // actions.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }
        #endregion ServicioGeneralesSolicitud

        /// <summary>
        /// Asks the general services client for a social stratum from gross income in colones and
        /// dollars plus the exchange rate. No user or credential fields are sent for this call.
        /// </summary>
        [HttpPost]
        public ObtenerEstratoSocialResponse ObtenerEstratoSocial([FromBody] ObtenerEstratoSocialRequest req)
        {
            var response = new ObtenerEstratoSocialResponse();
            try
            {
                using (var client = new ServiciosClient())
                {
                    response = client.ObtenerEstratoSocial(new ObtenerEstratoSocialRequest
                    {
                        Proceso = req.Proceso,
                        TasaCambio = req.TasaCambio,
                        TotalIngresoBrutoCol = req.TotalIngresoBrutoCol,
                        TotalIngresoBrutoDol = req.TotalIngresoBrutoDol
                    });

                    // Any code other than "99" is reported as EXITOSO, whatever stratum value the
                    // service returns.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }

        /// <summary>
        /// Asks the general services client for a debtor payment capacity level. Net income in both
        /// currencies, the currency id, the exchange rate and the debt percentage are passed
        /// through unchanged.
        /// </summary>
        [HttpPost]
        public ObtenerNivelCapacidadPagoDeudorResponse ObtenerNivelCapacidadPagoDeudor([FromBody] ObtenerNivelCapacidadPagoDeudorRequest req)
        {
            var response = new ObtenerNivelCapacidadPagoDeudorResponse();
            try
            {
                using (var client = new ServiciosClient())
                {
                    response = client.ObtenerNivelCapacidadPagoDeudor(new ObtenerNivelCapacidadPagoDeudorRequest
                    {
                        Proceso = req.Proceso,
                        TasaCambio = req.TasaCambio,
                        IdMoneda = req.IdMoneda,
                        IngresoNetoColones = req.IngresoNetoColones,
                        IngresoNetoDolares = req.IngresoNetoDolares,
                        PorcEndeudamiento = req.PorcEndeudamiento
                    });

                    // The "99" check and the code rewrite follow the same pattern as the other
                    // actions.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }

        /// <summary>
        /// Asks the general services client to classify the currency a customer generates. It sends
        /// the loan installment, the customer and request ids, the currency, net income in both
        /// currencies, the process and the exchange rate.
        /// </summary>
        [HttpPost]
        public ClasificaGeneradorMonedaResponse ClasificaGeneradorMoneda([FromBody] ClasificaGeneradorMonedaRequest req)
        {
            var response = new ClasificaGeneradorMonedaResponse();
            try
            {
                using (var client = new ServiciosClient())
                {
                    response = client.ClasificaGeneradorMoneda(new ClasificaGeneradorMonedaRequest
                    {
                        CuotaPrestamo = req.CuotaPrestamo,
                        IdCliente = req.IdCliente,
                        IdSolicitud = req.IdSolicitud,
                        Moneda = req.Moneda,
                        TotalIngresoNetoColones = req.TotalIngresoNetoColones,
                        TotalIngresoNetoDolares = req.TotalIngresoNetoDolares,
                        Proceso = req.Proceso,
                        TasaCambio = req.TasaCambio
                    });

                    // A "99" reply becomes an ERROR reply, and the classification fields the
                    // service returned are still in the reply.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }

        /// <summary>
        /// Computes net salary through the general services client from gross salary in both
        /// currencies, the currency id and the exchange rate.
        /// </summary>
        [HttpPost]
        public ObtenerSalarioNetoResponse ObtenerSalarioNeto([FromBody] ObtenerSalarioNetoRequest req)
        {
            var response = new ObtenerSalarioNetoResponse();
            try
            {
                using (var client = new ServiciosClient())
                {
                    // Proceso is fixed to PrestamoPrendario instead of being copied from the body,
                    // so whatever process the caller sends is ignored for this call.
                    response = client.ObtenerSalarioNeto(new ObtenerSalarioNetoRequest
                    {
                        IdMoneda = req.IdMoneda,
                        Proceso = WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario,                        
                        SalarioBrutoCol = req.SalarioBrutoCol,
                        SalarioBrutoDol = req.SalarioBrutoDol,
                        TasaCambio = req.TasaCambio
                    });

                    // The "99" check and the code rewrite follow the same pattern as the other
                    // actions.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }

        /// <summary>
        /// Evaluates the credit bureau result for a customer through the general services client,
        /// forwarding the identification data together with the juicios, malas_ref and modo values
        /// from the body.
        /// </summary>
        [HttpPost]
        public EvaluarCICResponse EvaluarCIC([FromBody] EvaluarCICRequest req)
        {
            var response = new EvaluarCICResponse();
            try
            {
                using (var client = new ServiciosClient())
                {
                    // As in the net salary action, proceso is always sent as PrestamoPrendario
                    // regardless of the body, while the remaining fields are copied as received.
                    response = client.EvaluarCIC(new EvaluarCICRequest
                    {
                        idCliente = req.idCliente,
                        identificacion = req.identificacion,
                        incidente = req.incidente,
                        juicios = req.juicios,
                        malas_ref = req.malas_ref,
                        modo = req.modo,
                        proceso = WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario,
                        solicitud = req.solicitud
                    });

                    // The "99" check is the last step before the reply is marked EXITOSO. Any
                    // exception here or earlier is logged and returned as an ERROR reply with its
                    // message.
                    if (response.errCode == "99")
                    {
                        throw new Exception(response.errMessage);
                    }

                    response.errCode = TipoCodigoRespuesta.EXITOSO.ToString();
                    response.errMessage = string.Empty;

                }
            }
            catch (Exception ex)
            {
                response.errCode = TipoCodigoRespuesta.ERROR.ToString();
                response.errMessage = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            finally
            { }

            return response;
        }
    }
}
