/*
 * Handles the send step for a loan request: for decision 6 it first checks the life-insurance
 * beneficiaries, refreshes MIS data for the applicants and optionally emails the approval letter
 * to the agency executive, then passes the model to GlobalAPIController.Enviar for every decision.
 * Failures in the MIS step or earlier stop the flow and come back as an ERROR or ADVERTENCIA
 * response, while email failures are only logged and reported as an alert. Consulta separately
 * builds a JsonCrearOperacion by loading a request with its quote, applicants and the client
 * details of one applicant type, and reports failures through the same log and ERROR code.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using Ultimus.Utilitarios;
using System.Collections.Generic;
using System.Configuration;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class InformaAPIController : ApiController
    {
        /// <summary>
        /// POST action whose result is either an early warning, an ERROR response, or the response
        /// from GlobalAPIController.Enviar with alerts appended.
        /// </summary>
        [HttpPost]
        public JsonResponseBase Enviar([FromBody] JsonEnviarInforma _model)
        {
            var respuesta = new JsonResponseBase();

            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    bool isEnviadoMail = false;
                    string correoEjecutivo = string.Empty;
                    // int.Parse throws on a non-numeric or null IdDecision, which lands in the
                    // outer catch and yields ERROR. Any value other than 6 skips straight to
                    // GlobalAPIController.
                    if (int.Parse(_model.IdDecision) == 6)
                    {
                        // Beneficiaries are validated only when the quote carries an insurance
                        // item of rubro type 1. Without one, the checks below are skipped
                        // entirely.
                        var prestamos = db.SegurosCotizacion.Include(q => q.RubroSeguro).Where(q => q.IdCotizacion == _model.IdCotizacion && q.RubroSeguro.IdTipoRubroSeguro == 1).FirstOrDefault(); // seguro de vida
                        if (prestamos != null)
                        {
                            var beneficiariosSeguro = db.BeneficiarioSeguro.Where(q => q.IdSolicitud == _model.IdSolicitud && q.RubroSeguro.IdTipoRubroSeguro == 1).ToList(); // seguro de vida                    

                            // An empty beneficiary list returns a warning before anything is
                            // updated or sent, so GlobalAPIController.Enviar is never reached.
                            if (beneficiariosSeguro.Count == 0)
                            {
                                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                                respuesta.DescripcionRespuesta = "Se deben llenar los beneficiarios";
                                return respuesta;
                            }

                            // Enumerable.Sum over nullable decimals ignores null entries and
                            // returns a value even for all-null input, so nulls count as zero.
                            // Example: 60 + 40 gives 100 and passes, while 60 + 30 + null gives 90
                            // and returns the warning.
                            decimal? valorSuma = beneficiariosSeguro.Sum(q => q.Porcentaje);
                            if (valorSuma.HasValue && valorSuma.Value != 100M)
                            {
                                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                                respuesta.DescripcionRespuesta = "Se debe asignar un 100% entre los beneficiarios";
                                return respuesta;
                            }
                        }
                        // fin codigo de validación de beneficiarios del seguro de vida

                        // inicio de actualización de Información MIS

                        var solicitud = db.Solicitud.Include(e => e.Solicitante).Where(s => s.IdSolicitud == _model.IdSolicitud).FirstOrDefault();

                        // UserId such as "DOMAIN/user" yields "user". Without a slash, index 1
                        // throws and the catch keeps the whole string. A null UserId throws again
                        // inside the catch and reaches the outer catch.
                        string nombreUsuario = string.Empty;
                        try
                        {
                            nombreUsuario = _model.UserId.Split('/')[1];
                        }
                        catch (Exception)
                        {
                            nombreUsuario = _model.UserId.Split('/')[0];
                        }

                        // If the request is not found, solicitud is null and this loop throws,
                        // ending in an ERROR response.
                        foreach (var solicitaante in solicitud.Solicitante)
                        {
                            // Applicant types 1 and 2 each trigger ActualizarDatosMIS with
                            // identical arguments apart from the type. Other types are skipped. A
                            // non-successful result is rethrown, so the outer catch logs it and
                            // returns ERROR without the email or the global send.
                            if (solicitaante.IdTipoSolicitante == 1)
                            {
                                var responseMIS = ActualizarDatosMIS(_model.IdSolicitud, solicitaante.IdTipoSolicitante, _model.TipoCambio, _model.Incident, nombreUsuario);
                                if (responseMIS.CodigoRespuesta != TipoCodigoRespuesta.EXITOSO.ToString())
                                {
                                    throw new Exception(responseMIS.DescripcionRespuesta);
                                }
                            }
                            else
                            if (solicitaante.IdTipoSolicitante == 2)
                            {
                                var responseMIS = ActualizarDatosMIS(_model.IdSolicitud, solicitaante.IdTipoSolicitante, _model.TipoCambio, _model.Incident, nombreUsuario);
                                if (responseMIS.CodigoRespuesta != TipoCodigoRespuesta.EXITOSO.ToString())
                                {
                                    throw new Exception(responseMIS.DescripcionRespuesta);
                                }
                            }
                        }

                        #region notificación 5.2 aprobacion
                        // Errors here are only logged: isEnviadoMail stays false and the final
                        // response gets the failure alert instead of an error code.
                        try
                        {
                            if (_model.EnviarNotificacionAprobacionVendedor)
                            {
                                var ejecutivo = db.EjecutivoCotizacion.Where(q => q.IdCotizacion == _model.IdCotizacion).FirstOrDefault();
                                if (ejecutivo != null && !string.IsNullOrEmpty(ejecutivo.EjecutivoAgenciaEmail))
                                {
                                    // Recorded before the letter is built, but the success alert
                                    // only uses it once the mail has actually been sent.
                                    correoEjecutivo = ejecutivo.EjecutivoAgenciaEmail;
                                    #region obtener configuracion mail
                                    var resultado = string.Empty;
                                    var claseToken = string.Empty;

                                    // TipoAprobacionCaso 1 maps to approved and 2 to pre-approved.
                                    // Any other value, or no approval row, leaves both texts
                                    // empty.
                                    var aprobacion = db.DatosAprobacion.Where(e => e.IdSolicitud == _model.IdSolicitud).FirstOrDefault();

                                    if (aprobacion != null)
                                    {
                                        if (aprobacion.TipoAprobacionCaso == 1)
                                        {
                                            resultado = "Aprobada";
                                            claseToken = "Aprobación";
                                        }
                                        else if (aprobacion.TipoAprobacionCaso == 2)
                                        {
                                            resultado = "Pre-Aprobada";
                                            claseToken = "Pre-Aprobación";
                                        }
                                    }
                                    #endregion
                                    var api = new DocumentosAPIController();
                                    // The generated approval letter's path becomes the single
                                    // attachment of the mail.
                                    var rs = api.ImprimirCartaAprobacion(_model.IdSolicitud);

                                    if (rs.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                                    {
                                        string asunto = Convert.ToString(ConfigurationManager.AppSettings["NotificaciónAprobaciónCliente.Subject"]);
                                        string body = Convert.ToString(ConfigurationManager.AppSettings["NotificaciónAprobaciónCliente.Body"]);

                                        // When no approval type was resolved, the bookmark
                                        // placeholders remain in the body unchanged.
                                        if (!string.IsNullOrEmpty(resultado))
                                        {
                                            body = body.Replace("bookMark[Aprobada/Pre-aprobada]", resultado);
                                            body = body.Replace("bookMark[Aprobacion o Pre-Aprobacion]", claseToken);
                                        }

                                        // A missing setting converts to false. A non-boolean text
                                        // throws and is caught by the surrounding notification
                                        // catch.
                                        var isBodyHtml = Convert.ToBoolean(ConfigurationManager.AppSettings["NotificaciónAprobaciónCliente.IsBodyHtml"]);

                                        var listaAdjunto = new System.Collections.Generic.List<string>() { rs.path };
                                        var listaPara = new System.Collections.Generic.List<string>() { correoEjecutivo };
                                        EmailManager manager = new EmailManager();
                                        manager.Send(body, isBodyHtml, asunto, listaAdjunto, listaPara);
                                        // Set only after Send returns without throwing, which is
                                        // what the alert below relies on.
                                        isEnviadoMail = true;
                                    }
                                    else
                                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "No se pudo Generar el documento de Aprobación");
                                }
                                else
                                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "No se pudo obtener el correo del ejecutivo");
                            }
                        }
                        catch (Exception ex)
                        {
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                        }
                        #endregion
                    }

                    // Reached for every decision once the decision-6 checks and MIS updates have
                    // passed.
                    var ApiGlobal = new GlobalAPIController();

                    ((JsonEnviarCotizacion)_model).IdSolicitud = _model.IdSolicitud; // JsonEnviarInforma.IdSolicitud hides the one Enviar reads
                    // The global response replaces the local one, so any alerts are added to the
                    // object it returns.
                    respuesta = ApiGlobal.Enviar(_model);
                    // inicio de respuesta del correo del ejecutivo
                    if (_model.EnviarNotificacionAprobacionVendedor)
                    {
                        // Alerts are added only when the caller asked for the notification,
                        // whichever way the sending went.
                        if (isEnviadoMail)
                            respuesta.Alertas.Add(string.Format("Alerta: Se envió el correo de aprobación al ejecutivo: {0}.", correoEjecutivo));
                        else
                            respuesta.Alertas.Add("Alerta: No se pudo enviar el correo de aprobación al ejecutivo!");
                    }
                    // fin de respuesta del correo del ejecutivo

                }
            }
            catch (Exception ex)
            {
                // Any exception not caught earlier ends here. If it occurs after the global send,
                // the code of the global response is overwritten with ERROR.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);

                // DescripcionRespuesta is not filled here, so the caller sees only the ERROR code.
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }
            return respuesta;
        }

        /// <summary>
        /// Loads the request with its quote and applicants, then fills the client data of
        /// applicants matching tipocliente through one query per related table. A failure is logged
        /// and returned as ERROR, with Solicitud possibly still null.
        /// </summary>
        private JsonCrearOperacion Consulta(int id, int tipocliente)
        {
            JsonCrearOperacion respuesta = new JsonCrearOperacion();
            try
            {

                using (PrendarioContext db = new PrendarioContext())
                {
                    // A missing request leaves Solicitud null, and the next line then throws into
                    // the catch.
                    respuesta.Solicitud = db.Solicitud.Include(e => e.Cotizacion).Include(e => e.Solicitante).Where(s => s.IdSolicitud == id).FirstOrDefault();
                    if (respuesta.Solicitud.Solicitante.FirstOrDefault() != null)
                    {
                        // Only applicants whose type equals tipocliente get their Cliente loaded.
                        // With several matching applicants, each one is filled in turn.
                        foreach (Solicitante _sol in respuesta.Solicitud.Solicitante)
                        {
                            if (_sol.IdTipoSolicitante == tipocliente)
                            {
                                // If no client row matches, Cliente is null and the following
                                // assignment throws, so the whole lookup ends as ERROR.
                                _sol.Cliente = db.Cliente.Where(x => x.IdCliente == _sol.IdCliente).FirstOrDefault();
                                _sol.Cliente.InformacionLaboralCliente = db.InformacionLaboralCliente.Where(x => x.IdCliente == _sol.IdCliente).ToList();
                                // Identification type and housing condition are resolved from the
                                // client's own foreign keys, so they require Cliente to be loaded
                                // first.
                                _sol.Cliente.TipoIdentificacion = db.TipoIdentificacion.Where(x => x.IdTipoIdentificacion == _sol.Cliente.IdTipoIdentificacion).FirstOrDefault();
                                _sol.Cliente.TelefonoCliente = db.TelefonoCliente.Where(x => x.IdCliente == _sol.IdCliente).ToList();
                                _sol.Cliente.EmailCliente = db.EmailCliente.Where(x => x.IdCliente == _sol.IdCliente).ToList();
                                _sol.Cliente.InformacionIngresosCliente = db.InformacionIngresosCliente.Where(x => x.IdCliente == _sol.IdCliente).FirstOrDefault();
                                _sol.Cliente.DireccionCliente = db.DireccionCliente.Where(x => x.IdCliente == _sol.IdCliente).ToList();
                                _sol.Cliente.CondicionVivienda = db.CondicionVivienda.Where(x => x.IdCondicionVivienda == _sol.Cliente.IdCondicionVivienda).FirstOrDefault();
                            }
                        }
                    }
                    // The executive is attached only when the request has a quote. Otherwise the
                    // quote stays null in the response.
                    if (respuesta.Solicitud.Cotizacion != null)
                    {
                        respuesta.Solicitud.Cotizacion.EjecutivoCotizacion = db.EjecutivoCotizacion.Where(x => x.IdCotizacion == respuesta.Solicitud.IdCotizacion).FirstOrDefault();
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception detail goes only to the log file. The caller receives the ERROR
                // code without a description.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);

                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }
            return respuesta;
        }
    }
}
