using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using Ultimus.Utilitarios;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
/**
 * @api {Api}  AprobacionAPI 
 * @apiName Aprobacion
 * @apiGroup Aprobacion
 * @apiDescription Contiene los web services de Aprobaciones del Prestamo de Auto.
 * 
 * @apiSuccess {string} CodigoRespuesta Código de respuesta de los Web Services (EXITOSO/ERROR).
 * @apiSuccess {string} MensajeRespuesta Mensaje de respuesta .
 * @apiSuccess {string[]} Alertas Alertas de los Web Services.
 */


    public partial class AprobacionAPIController : ApiController
    {
        Crypt crypt = new Crypt();
        LogFile log = new LogFile();



/**
 * @api {POST} /AprobacionAPI/Enviar  Enviar
 * @apiName Enviar
 * @apiGroup Aprobacion
 * @apiDescription Envia la Aprobación
 * 
 * @apiParam {string} Login Email del usuario.
 * 
 * @apiSuccess {string} CodigoRespuesta Código de respuesta de los Web Services (EXITOSO/ERROR).
 * @apiSuccess {string} MensajeRespuesta Mensaje de respuesta.
 * @apiSuccess {string} CodigoError Código de error solo si fallo el web service.
 * @apiSuccess {string} MensajeError Mensaje de error solo si fallo el web service.
 * @apiSuccess {string[]} Alertas Alertas de los Web Services.
 * @apiSuccess {string} PasoActual.IdPaso Identificador del paso actual.
 * @apiSuccess {string} PasoActual.NombrePaso Nombre del paso actual.
 * @apiSuccess {string} PasoSiguiente.IdPaso Identificador del paso siguiente.
 * @apiSuccess {string} PasoSiguiente.NombrePaso Nombre del paso siguiente.
 */
        public JsonResponseBase Enviar([FromBody] JsonEnviarCotizacion _model)
        {
            JsonResponseBase _response = new JsonResponseBase();
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {

                    bool alertaEnvioCorreo = false;    //para la alerta en el final
                    string correo = string.Empty;   //para la alerta en el final

                    bool esAprobacion = int.Parse(_model.IdDecision) == 1 && (_model.Step.ToUpper() == "AU_Aprobacion_1".ToUpper() || _model.Step.ToUpper() == "AU_Aprobacion_2".ToUpper() || _model.Step.ToUpper() == "AU_Vb_Modif_Caratula".ToUpper());
                    if (esAprobacion)
                    {
                        // ahora obtener el correo del deudor principal 
                        //hacer un try cath para que el error de lanze pero se grabe, puesto que la aprobacion es mas impòrtante
                        try
                        {
                            Solicitud solicitudModel = db.Solicitud.Include(y => y.Solicitante).Where(y => y.IdSolicitud == _model.IdSolicitud).FirstOrDefault();

                            int? IdDeudor = solicitudModel.Solicitante.Where(z => z.IdTipoSolicitante == 1 && z.EsPrincipal == true).Select(z => z.IdCliente).FirstOrDefault();
                            Cliente cliente = db.Cliente.Include(q => q.EmailCliente).Where(q => q.IdCliente == IdDeudor).FirstOrDefault();
                            EmailCliente email = cliente.EmailCliente.Where(t => t.IdTipoEmail == 1).FirstOrDefault();

                            if (email != null && !string.IsNullOrEmpty(email.Email))
                            {
                                correo = email.Email; // con esto verificamos si se envio el correo

                                //buscar decision para saber el tipo de aprobacion
                                string esAprobada = string.Empty;
                                string esAprobacionoPreaprobacion = string.Empty;
                                
                                DatosAprobacion model = db.DatosAprobacion.Where(e => e.IdSolicitud == _model.IdSolicitud).FirstOrDefault();
                                if (model!=null) {
                                    if (model.TipoAprobacionCaso == 1)
                                    {
                                        esAprobada = "Aprobada";
                                        esAprobacionoPreaprobacion = "Aprobación";

                                    }
                                    else if (model.TipoAprobacionCaso == 2)
                                    {
                                        esAprobada = "Pre-Aprobada";
                                        esAprobacionoPreaprobacion = "Pre-Aprobación";
                                    }  
                                }

                                ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi.DocumentosAPIController _controlDocumentos = new ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi.DocumentosAPIController();
                                ZENVEFEN.Zenrolix.PrestamoAutos.Json.JsonDocumentoResponse jsonDocumentoResponse = _controlDocumentos.ImprimirCartaAprobacion(_model.IdSolicitud.Value);
                                if (jsonDocumentoResponse.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                                {
                                    //enria el mensaje desde la notificacion
                                    string Subject = Convert.ToString(ConfigurationManager.AppSettings["NotificaciónAprobaciónCliente.Subject"]);
                                    string Body = Convert.ToString(ConfigurationManager.AppSettings["NotificaciónAprobaciónCliente.Body"]);
                                    if (!string.IsNullOrEmpty(esAprobada))
                                    {
                                        Body = Body.Replace("bookMark[Aprobada/Pre-aprobada]", esAprobada);
                                        Body = Body.Replace("bookMark[Aprobacion o Pre-Aprobacion]", esAprobacionoPreaprobacion);
                                    }

                                    bool IsBodyHtml = Convert.ToBoolean(ConfigurationManager.AppSettings["NotificaciónAprobaciónCliente.IsBodyHtml"]);
                                    List<string> LstStringattachment = new List<string>() { jsonDocumentoResponse.path };
                                    List<string> LstStringTo = new List<string>() { correo };
                                    EmailManager manager = new EmailManager();
                                    manager.Send(Body, IsBodyHtml, Subject, LstStringattachment, LstStringTo);


                                    alertaEnvioCorreo = true;
                                }
                                else
                                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "No se pudo Generar el documento de Aprobación");
                            }
                            else
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "No se pudo obtener el correo del deudor");
                        }
                        catch (Exception exCorreo)
                        {
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exCorreo);
                        }
                    }


                    GlobalAPIController _global = new GlobalAPIController();
                    _response = _global.Enviar(_model);

                    if (alertaEnvioCorreo)
                        _response.Alertas.Add(string.Format("Alerta: Se envió el correo de aprobación al deudor: {0}.", correo));
                    else if (esAprobacion)
                        _response.Alertas.Add("Alerta: No se pudo enviar el correo de aprobación al deudor!");

                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                _response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }
            return _response;
        }
    }
}
