/*
 * Backs the document-signing step of a loan request through web API actions. It checks an
 * attachment service for a signed pledge file and stores the client's signature and condition
 * flags on the request's phase-two record. When the request is flagged for portfolio integration,
 * it can cancel a recorded operation through a cartera service before handing the model to a
 * shared submit routine. It also composes courier slip URLs and slip numbers from app settings and
 * an interface controller. The actions log exceptions to a file and turn them into false or an
 * ERROR result code; they share only the log instance and need no call order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisCarteraPrendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFAttachmentService;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales;
using Ultimus.Utilitarios;
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    /// <summary>
    /// Each public method is an HTTP action that returns either a plain value or a response object
    /// whose CodigoRespuesta is the text of a TipoCodigoRespuesta value.
    /// </summary>
    public class FirmaDocumentosAPIController : ApiController
    {
        /// <summary>
        /// Every action in this controller uses this logger, writing exceptions and trace messages
        /// under the same source name.
        /// </summary>
        LogFile log = new LogFile();

        /// <summary>
        /// Returns true when at least one file is listed in the signed-pledge folder for this
        /// request. Any exception, including a failing service call, is logged and yields false, so
        /// callers cannot tell "no file yet" from "lookup failed".
        /// </summary>
        [HttpGet]
        public Boolean AdjuntoPrendaFirmada(string process, int solicitud)
        {
            try
            {
                AttachmentServiceClient asc = new AttachmentServiceClient();
                // The folder is the request number followed by "/PrendaFirmada"; for solicitud 42
                // it is "42/PrendaFirmada".
                List<string> fileList = asc.GetFileList(process, solicitud.ToString() + "/PrendaFirmada");
                return fileList.Count > 0;
            }catch(Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return false;
            }
        }

        /// <summary>
        /// Copies only the four signature and condition flags from the posted model onto the
        /// existing phase-two row for Model.IdSolicitud; other fields of the model are ignored. No
        /// row is created: if none exists, the action returns ADVERTENCIA and saves nothing.
        /// </summary>
        [HttpPost]
        public JsonResponseBase GuardarDatos([FromBody] DataFaseII Model)
        {
            JsonResponseBase result = new JsonResponseBase();

            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // With FirstOrDefault, if several rows share the IdSolicitud, only the first
                    // one returned is updated.
                    DataFaseII dataII = context.DataFaseII.Where(a => a.IdSolicitud == Model.IdSolicitud).FirstOrDefault();

                    if (dataII != null)
                    {
                        dataII.ClienteFirmo = Model.ClienteFirmo;
                        dataII.ClienteNoFirmo = Model.ClienteNoFirmo;
                        dataII.CumpleCondiciones = Model.CumpleCondiciones;
                        dataII.NoCumpleCondiciones = Model.NoCumpleCondiciones;

                        // Setting the whole entity to Modified makes SaveChanges write all of its
                        // columns, not just the four assigned above.
                        context.Entry(dataII).State = System.Data.Entity.EntityState.Modified;
                    }
                    else
                    {
                        result.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        result.DescripcionRespuesta = "DataFaseII no existe";
                        // Returning here leaves the using block, which disposes the context
                        // without saving.
                        return result;
                    }

                    context.SaveChanges();

                    result.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation messages from all failing entities are flattened into one
                // semicolon-separated string. It is appended to the exception message, written to
                // both logs and returned to the caller in DescripcionRespuesta.
                IEnumerable<string> all = dbEx.EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage);
                string fullErrorMessage = string.Join("; ", all);
                string exceptionMessage = dbEx.Message + " The validation errors are: " + fullErrorMessage;

                UltimusLogs.logger.Error(exceptionMessage);

                result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                result.DescripcionRespuesta = exceptionMessage;

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch(Exception ex)
            {
                // Other exceptions set ERROR but leave DescripcionRespuesta empty; the details go
                // only to the log file.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }

            return result;
        }

        /// <summary>
        /// Processes the request's decision. If the request has portfolio integration and the
        /// decision id is "7", it first cancels the operation stored on the phase-two row through
        /// the cartera service. Unless that step fails or the row is missing, it then passes the
        /// model to GlobalAPIController.Enviar and returns that result.
        /// </summary>
        [HttpPost]
        public JsonResponseBase Enviar([FromBody] JsonEnviarInforma _model)
        {
            JsonResponseBase result = new JsonResponseBase();
            
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    Solicitud s = context.Solicitud.Where(a => a.IdSolicitud == _model.IdSolicitud).FirstOrDefault();

                    // Turns a null integration flag into false so the .Value read below cannot
                    // throw.
                    s.AplicaIntegracionConCartera = s.AplicaIntegracionConCartera.HasValue ? s.AplicaIntegracionConCartera : false;

                    if (s.AplicaIntegracionConCartera.Value)
                    {
                        try
                        {
                            // The numbered "Flaq" messages only record in the log how far the flow
                            // got; no logic depends on them.
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flaq 1 => " + _model.IdDecision);
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flaq 2 => " + Convert.ToString(7));

                            // IdDecision=7 --> Aprobado Con Condicionado
                            if (_model.IdDecision == Convert.ToString(7))
                            {
                                // Without a phase-two row the decision cannot be processed, so the
                                // action returns ADVERTENCIA before the shared submit step runs.
                                DataFaseII datos = context.DataFaseII.Where(a => a.IdSolicitud == _model.IdSolicitud).FirstOrDefault();

                                if (datos == null)
                                {
                                    result.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                                    result.DescripcionRespuesta = "DataFaseII no existe";
                                    return result;
                                }

                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flaq 3");

                                // Cancellation runs only when an operation number was stored; an
                                // empty or whitespace NoOperacion skips straight to the submit
                                // step.
                                if (!String.IsNullOrWhiteSpace(datos.NoOperacion))
                                {
                                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flaq 4");

                                    // The request XML comes from the template
                                    // AnularOperaciones.xml in the folder named by the XmlPath
                                    // setting. A missing file throws, and the inner catch turns
                                    // that into ERROR.
                                    string xmlPath = string.Format("{0}\\AnularOperaciones.xml", ConfigurationManager.AppSettings["XmlPath"]);
                                    string parametrosXmlString = System.IO.File.ReadAllText(xmlPath);

                                    // Filling the template depends on the literal empty elements
                                    // shown: the operation number goes into dto:banco and
                                    // dto:garantia is filled with an empty string. If the template
                                    // writes those tags differently, Replace matches nothing and
                                    // the text is sent unchanged.
                                    parametrosXmlString = parametrosXmlString.Replace("<dto:banco></dto:banco>", string.Format("<dto:banco>{0}</dto:banco>", datos.NoOperacion));
                                    parametrosXmlString = parametrosXmlString.Replace("<dto:garantia></dto:garantia>", string.Format("<dto:garantia>{0}</dto:garantia>", ""));

                                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flaq 5 => " + parametrosXmlString);

                                    using (CarteraPrendarioClient client = new CarteraPrendarioClient())
                                    {
                                        // Construcción del mensaje de entradas.
                                        AnularOperacionesRequest requestCAnularOperaciones = new AnularOperacionesRequest();
                                        requestCAnularOperaciones.Proceso = _model.Process;
                                        requestCAnularOperaciones.Solicitud = Convert.ToString(_model.IdSolicitud);
                                        requestCAnularOperaciones.strXML = parametrosXmlString;
                                        requestCAnularOperaciones.Usuario = _model.UserId;

                                        AnularOperacionesResponse response = client.AnularOperaciones(requestCAnularOperaciones);

                                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flaq 6 => " + response.resultado);

                                        // An errCode of "99" is raised as an exception, so the
                                        // inner catch returns ERROR and the submit step is
                                        // skipped; any other code lets the flow continue.
                                        if (response.errCode == "99") throw new Exception(response.errMessage);
                                    }
                                }

                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flaq 7");
                            }

                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flaq 8");
                        }
                        catch (Exception ex)
                        {
                            // Any failure in the integration block returns ERROR at once and logs
                            // the full exception text; GlobalAPIController.Enviar is not called.
                            result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", string.Format("Error en COBIS-AnularOperacionesRequest:{0}", ex.ToString()));
                            return result;
                        }
                    }

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flaq 9");

                    GlobalAPIController gapi = new GlobalAPIController();
                    ((JsonEnviarCotizacion)_model).IdSolicitud = _model.IdSolicitud; // JsonEnviarInforma.IdSolicitud hides the one Enviar reads
                    // The shared submit's response replaces the local result completely, so its
                    // code and description are what this action returns.
                    result = gapi.Enviar(_model);
                }
            }
            catch(Exception ex)
            {
                // Covers failures outside the integration block, including ones raised by the
                // shared submit step.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }

            return result;
        }

        /// <summary>
        /// Builds two courier slip URLs, one for insurance and one for disbursement operations.
        /// They come from app settings, the calling user, the client name and today's date; no
        /// service is called.
        /// </summary>
        [HttpPost]
        public JsonGenerarBoletaResponse ObtenerBoleta([FromBody] JsonGenerarBoletaRequest _model)
        {
            JsonGenerarBoletaResponse result = null;
            string urlHeader = string.Empty;
            string deliveryDate = string.Empty;
            string serverDeliveryBillIP = string.Empty;
            string objectNumber = string.Empty;
            string codCliBoletaSeg = string.Empty;
            string codCliBoletaOpeDesEmb = string.Empty;
            string instructBoletaSeg = string.Empty;
            string instructBoletaOpeDesEmb = string.Empty;
            string[] urlBill = new string[] { "", "" };

            try
            {
                result = new JsonGenerarBoletaResponse();
                serverDeliveryBillIP = ConfigurationManager.AppSettings["BoletaMensajeria.Server"];
                urlHeader = ConfigurationManager.AppSettings["BoletaMensajeria.UrlPage"];
                objectNumber = ConfigurationManager.AppSettings["BoletaMensajeria.NumeroObjeto"];
                codCliBoletaSeg = ConfigurationManager.AppSettings["BoletaMensajeria.CodigoClienteBoletaSeguro"];
                codCliBoletaOpeDesEmb = ConfigurationManager.AppSettings["BoletaMensajeria.CodigoClienteBoletaOperacionesDesembolso"];
                instructBoletaSeg = ConfigurationManager.AppSettings["BoletaMensajeria.InstruccionBoletaSeguro"];
                instructBoletaOpeDesEmb = ConfigurationManager.AppSettings["BoletaMensajeria.InstruccionBoletaOperacionesDesembolso"];

                // Each configured instruction text acts as a prefix, and the client name is
                // appended right after it with no separator.
                instructBoletaSeg += _model.ClientName;
                instructBoletaOpeDesEmb += _model.ClientName;

                // The date uses the server's local day in day/month/year form with zero-padded day
                // and month, so day 5 and month 3 become "05" and "03".
                string day = DateTime.Today.Day.ToString();
                string month = DateTime.Today.Month.ToString();
                string year = DateTime.Today.Year.ToString();
                if (day.Length < 2) day = "0" + day;
                if (month.Length < 2) month = "0" + month;

                deliveryDate = day + "/" + month + "/" + year;

                // Both URLs share server, page, user, date and object number and differ only in
                // instrucciones and codCliente. The page setting is placed directly before
                // "usuremitente=", so it must supply the path up to and including whatever
                // separates it from the first parameter.
                urlBill[0] = "http://" + serverDeliveryBillIP + '/' + urlHeader +
                                    "usuremitente=" + _model.UserId + "&fecEjecucion=" + deliveryDate + "&numobjeto=" + objectNumber +
                                    "&instrucciones=" + instructBoletaSeg + "&codCliente=" + codCliBoletaSeg;

                urlBill[1] = "http://" + serverDeliveryBillIP + '/' + urlHeader +
                                    "usuremitente=" + _model.UserId + "&fecEjecucion=" + deliveryDate + "&numobjeto=" + objectNumber +
                                    "&instrucciones=" + instructBoletaOpeDesEmb + "&codCliente=" + codCliBoletaOpeDesEmb;

                result.UrlBoletaSeguros = urlBill[0];
                result.UrlBoletaOperacionesDesembolso = urlBill[1];
                result.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch(Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                // result is created as the first step of the try, so it is not null here.
                result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }

            return result;
        }

        /// <summary>
        /// Gets numbers for both slips from a single interface call. The returned number goes to
        /// the disbursement slip and the number just below it to the insurance slip, so 120 gives
        /// 119 and 120.
        /// </summary>
        [HttpPost]
        public JsonGenerarBoletaResponse ObtenerNumeroBoleta([FromBody] JsonGenerarBoletaRequest _model)
        {
            JsonGenerarBoletaResponse result = null;
            string objectNumber = string.Empty;
            int[] deliveryBillNumber = new int[2];
            InterfacesAPIController api = null;
            ObtenerNumeroBoletaResponse responseBoleta = null;

            try
            {
                api = new InterfacesAPIController();
                result = new JsonGenerarBoletaResponse();
                objectNumber = ConfigurationManager.AppSettings["BoletaMensajeria.NumeroObjeto"];

                // The request carries the same object-number setting used for the URLs in
                // ObtenerBoleta, the pledge-loan process value and the caller's user id.
                ObtenerNumeroBoletaRequest request = new ObtenerNumeroBoletaRequest()
                {
                    NumObjeto = objectNumber,
                    Proceso = EnumeradorProcesoUltimus.PrestamoPrendario,
                    Usuario = _model.UserId
                };

                responseBoleta = api.ObtenerNumeroBoleta(request);

                // Only an errCode equal to the text "ERROR" counts as failure; it is rethrown so
                // the catch logs it and returns ERROR.
                if (responseBoleta.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(responseBoleta.errMessage);
                }

                // A returned number of 0 leaves both slots at their default 0 instead of giving -1
                // and 0, and the result is still reported as EXITOSO.
                if (responseBoleta.NumeroBoleta != 0)
                {
                    deliveryBillNumber[0] = responseBoleta.NumeroBoleta - 1;
                    deliveryBillNumber[1] = responseBoleta.NumeroBoleta;
                }

                result.NumeroBoletaSeguros = deliveryBillNumber[0];
                result.NumeroBoletaOperacionesDesembolso = deliveryBillNumber[1];
                result.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch(Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }

            return result;
        }
    }
}
