/*
 * Serves Web API actions for the loan workflow: catalog lookups for motives and branches, a send
 * action that moves a quote's workflow task forward, comment log passthroughs and an exchange-rate
 * query. Enviar first validates the request and checks that the linked records exist. It then
 * works out the next stage, either from fixed cases or from RulesManager, and completes the task
 * through a WCF integration client. Only after that does it save the incident number and a
 * decision history row through the same PrendarioContext. The lookup, send and exchange-rate
 * actions catch exceptions, write them through the shared LogFile field and return a response
 * object instead of throwing. The two comment actions have no handler.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrendarioModel;
using Ultimus.Utilitarios;
using Ultimus.Interfaces.UltimusIntegration;
using System.ServiceModel;
using Ultimus.Interfaces;
using Ultimus.Interfaces.UltimusRules;
using Ultimus.Interfaces.UltimusForm;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class GlobalAPIController : ApiController
    {
        /// <summary>
        /// Logging sink shared by the actions below, used for both progress messages and caught
        /// exceptions.
        /// </summary>
        LogFile log = new LogFile();

        /// <summary>
        /// Returns active motives whose IdTipoMotivo equals id, as code/description pairs. A
        /// non-blank filtro further keeps only descriptions that contain it, ignoring case and
        /// surrounding spaces. On an exception the caller gets the list as filled up to the
        /// failure, which is empty if the query itself failed.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerMotivo(string filtro = null, int? id = null)
        {
            List<JsonCatalogos> lista = null;
            try
            {
                lista = new List<JsonCatalogos>();
                List<Motivo> listaDb = new List<Motivo>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro))
                    {
                        listaDb = db.Motivo.Where(e => e.Estado == true && e.IdTipoMotivo == id).ToList();
                    }
                    else
                    {
                        // The Trim and ToLower calls on both sides are translated into the SQL
                        // query, so the substring match runs in the database. For example, filtro
                        // " MORA " matches a description "Pago en mora".
                        listaDb = db.Motivo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true && e.IdTipoMotivo == id).ToList();
                    }

                    foreach (Motivo item in listaDb)
                    {
                        JsonCatalogos _dato = new JsonCatalogos();
                        // Both fields are trimmed so that padded database values do not reach the
                        // client.
                        _dato.codigo = item.IdMotivo.ToString().Trim();
                        _dato.descripcion = item.Descripcion.ToString().Trim();
                        lista.Add(_dato);

                    }

                }

            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return lista;

        }


        /// <summary>
        /// Returns active branches as code/description pairs. Unlike ObtenerMotivo, id only matters
        /// when filtro is non-blank: there a null id means no id restriction, and otherwise only
        /// that branch comes back, provided its description matches.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerSucursal(string filtro = null, int? id = null)
        {
            List<JsonCatalogos> lista = null;
            try
            {
                lista = new List<JsonCatalogos>();
                List<Sucursal> listaDb = new List<Sucursal>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro))
                    {
                        // With no filter, id is ignored and every active branch is returned.
                        listaDb = db.Sucursal.Where(e => e.Estado == true).ToList();
                    }
                    else
                    {
                        listaDb = db.Sucursal.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true && (id == null || e.IdSucursal == id)).ToList();
                    }

                    foreach (Sucursal item in listaDb)
                    {
                        JsonCatalogos _dato = new JsonCatalogos();
                        _dato.codigo = item.IdSucursal.ToString().Trim();
                        _dato.descripcion = item.Descripcion.ToString().Trim();
                        lista.Add(_dato);

                    }

                }

            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return lista;
        }


        /// <summary>
        /// Completes the caller's workflow task for a quote. It validates the request and the
        /// related data, computes the next stage, and sends it with the folio and, on first send,
        /// the recipients to the integration layer. It then stores the returned incident and a
        /// history row. Every early exit returns ADVERTENCIA, and nothing has been sent or saved at
        /// that point.
        /// </summary>
        [HttpPost]
        public JsonResponseBase Enviar([FromBody]JsonEnviarCotizacion request)
        {
            // Filled by GetTask through its ref parameter.
            UltimusIncident inc = default(UltimusIncident);
            string etapa = string.Empty;
            JsonResponseBase respuesta = new JsonResponseBase();
            // Created up front, but filled and added only after the task has been completed
            // remotely.
            HistorialDecision _HistorialDecision = new HistorialDecision();

            try
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Inicia Envio");

                using (PrendarioContext db = new PrendarioContext())
                {

                    // The required fields are checked in this order, so only the first missing one
                    // is reported.
                    if (string.IsNullOrEmpty(request.UserId))
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = "Verificar el UserId";
                        return respuesta;
                    }
                    if (string.IsNullOrEmpty(request.TaskId))
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = "Verificar el TaskId";
                        return respuesta;
                    }
                    if (string.IsNullOrEmpty(request.Process))
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = "Verificar el proceso";
                        return respuesta;
                    }
                    if (string.IsNullOrEmpty(request.Step))
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = "Verificar la tarea";
                        return respuesta;
                    }

                    // The quote, its executive, its application, the applicant with
                    // IdTipoSolicitante 1 and a valid labor row must all exist. The application id
                    // and the client names later form the folio, and the executive login becomes a
                    // recipient.
                    Cotizacion _Cotizacion = db.Cotizacion.Where(q => q.IdCotizacion == request.IdCotizacion).FirstOrDefault();
                    if (_Cotizacion == null)
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = string.Format("La cotización {0} no existe", request.IdCotizacion);
                        return respuesta;
                    }

                    EjecutivoCotizacion _EjecutivoCotizacion = db.EjecutivoCotizacion.Where(q => q.IdCotizacion == request.IdCotizacion).FirstOrDefault();
                    if (_EjecutivoCotizacion == null)
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = string.Format("El ejectuvo relacionado con la cotización {0} no existe", request.IdCotizacion);
                        return respuesta;
                    }

                    Solicitud _Solicitud = db.Solicitud.Where(q => q.IdCotizacion == request.IdCotizacion).FirstOrDefault();
                    if (_Solicitud == null)
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = string.Format("La solicitud relacionada con la cotización {0} no existe", request.IdCotizacion);
                        return respuesta;
                    }

                    // Cliente is loaded eagerly because its name parts build the folio further
                    // down.
                    Solicitante _Solicitante = db.Solicitante.Include(e => e.Cliente).Where(q => q.IdSolicitud == _Solicitud.IdSolicitud && q.IdTipoSolicitante == 1).FirstOrDefault();
                    if (_Solicitante == null)
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = string.Format("El deudor relacionado con la solicitud {0} no existe", _Solicitud.IdSolicitud);
                        return respuesta;
                    }

                    InformacionLaboralCliente _InformacionLaboralCliente = db.InformacionLaboralCliente.Where(q => q.IdCliente == _Solicitante.IdCliente && q.Valido == true).FirstOrDefault();
                    if (_InformacionLaboralCliente == null)
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = "Actualice la información laboral del deudor";
                        return respuesta;
                    }
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Termina Validaciones");
                    /*traemos la decision guardada mas reciente de la etapa de aprobacion donde se encuentra el proceso para el flujo de etapa de Aprobacioon 1*/
                    switch (request.Step)
                    {
                        case "AU_Cotiza":
                            {
                                // At AU_Cotiza, the code finds the newest decision-14 history row
                                // for this application, meaning the highest IdHistorialDecision.
                                // It then rewrites request.IdDecision according to the stage where
                                // that row was recorded. For example, a newest row at
                                // AU_Aprobacion_2 makes the decision "13". With no such row, or
                                // another stage, the decision stays as sent.
                                var Historiales = db.HistorialDecision.Where(e => e.IdDecision == 14 && e.IdSolicitud == request.IdSolicitud).ToList();
                                if (Historiales.Count > 0)
                                {
                                    int _IdHistorialDecision = Historiales.Max(e => e.IdHistorialDecision);
                                    // The row is reloaded with Include so that its Etapas
                                    // navigation is available for the stage switch below.
                                    HistorialDecision _HistorialDecision_Cotiza = db.HistorialDecision.Include(e => e.Etapas).Where(e => e.IdHistorialDecision == _IdHistorialDecision).FirstOrDefault();
                                    if (_HistorialDecision_Cotiza != null)
                                    {
                                        switch (_HistorialDecision_Cotiza.Etapas.DescripcionEtapa)
                                        {
                                            case "AU_Aprobacion_1":
                                                request.IdDecision = "12";
                                                break;
                                            case "AU_Aprobacion_2":
                                                request.IdDecision = "13";
                                                break;
                                        }
                                    }
                                }
                            }
                            break;

                        // At AU_Aprobacion_2, decision "14" fixes the next stage to AU_Cotiza
                        // directly, and the rules engine is not consulted.
                        case "AU_Aprobacion_2":
                            switch (request.IdDecision)
                            {
                                case "14":
                                    {
                                        etapa = "AU_Cotiza";
                                    }
                                    break;
                            }
                            break;

                        default:
                            break;
                    }

                    /*--------CALCULO DE ETAPA-------------*/
                    if (string.IsNullOrEmpty(etapa))
                    {
                        // The rules engine gets the possibly rewritten decision as the DECISION
                        // variable and resolves the next stage from the process, the current step
                        // and the incident.
                        List<RuleVariable> ruleVariable = new List<RuleVariable>();
                        ruleVariable.Add(new RuleVariable()
                        {
                            Name = "DECISION",
                            Value = request.IdDecision
                        });
                        etapa = new RulesManager().ObtenerProximaEtapa(request.Process, request.Step, request.Incident, ruleVariable);
                    }
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Termina Busqueda de Reglas de Etapa");
                    // An empty stage means no rule produced one, so the task is left untouched.
                    if (string.IsNullOrEmpty(etapa))
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        respuesta.DescripcionRespuesta = "Verificar las reglas";
                        return respuesta;
                    }
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Inicia armado de estructuras para el Integration Layer");
                    UltimusManager ultimusManager = new UltimusManager();
                    // Passed as the action argument of CompleteTaskWithVariables, always empty
                    // here.
                    string usuarioaction = "";
                    // The folio is the application id, then " - ", then each non-empty name part
                    // trimmed and prefixed with a space. For example, id 25 with names "Ana",
                    // null, "Ruiz" and "" gives "25 -  Ana Ruiz", with two spaces after the dash.
                    string folio = _Solicitud.IdSolicitud + " - " + (string.IsNullOrEmpty(_Solicitante.Cliente.PrimerNombre) ? "" : " " + _Solicitante.Cliente.PrimerNombre.Trim()) + (string.IsNullOrEmpty(_Solicitante.Cliente.SegundoNombre) ? "" : " " + _Solicitante.Cliente.SegundoNombre.Trim()) + (string.IsNullOrEmpty(_Solicitante.Cliente.PrimerApellido) ? "" : " " + _Solicitante.Cliente.PrimerApellido.Trim()) + (string.IsNullOrEmpty(_Solicitante.Cliente.SegundoApellido) ? "" : " " + _Solicitante.Cliente.SegundoApellido.Trim());//Folio del proceso visible por el usuario
                    /*----------GENERO EL OBJETO PARA DIRECCIONAR------------*/
                    List<Ultimus.Interfaces.UltimusIntegration.NodeVariables> _Variables = new List<Ultimus.Interfaces.UltimusIntegration.NodeVariables>();

                    // The computed stage reaches the workflow only through this node, which is
                    // sent on every call.
                    _Variables.Add(new Ultimus.Interfaces.UltimusIntegration.NodeVariables()
                    {
                        NodeName = "TaskData.Global.Etapa",
                        NodeValue = etapa
                    });
                    /*Solo asignación inicial*/
                    if (request.Incident == 0)
                    {
                        // Only on a first send (Incident 0): the recipients are the requesting
                        // user and the executive login qualified by the domain from the
                        // UltimusDomains registry value. The list is also logged, joined with ';'.
                        List<object> recipientes = new List<object>();
                        recipientes.Add(string.Format("USER:org=Business Organization, user={0}", request.UserId));
                        recipientes.Add(string.Format("USER:org=Business Organization, user={0}/{1}", new ObtieneParametros().GetValueKeyRegedit("UltimusDomains", false), _EjecutivoCotizacion.LoginEjecutivo));
                        _Variables.Add(new Ultimus.Interfaces.UltimusIntegration.NodeVariables()
                        {
                            NodeName = @"TaskData.Global.RecipienteIniciadorEjecutivoCargoVenta",
                            NodeValues = recipientes
                        });
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", string.Format("Process:{0} Step:{1} Incident:{2} IdSolicitud:{3} TaskData.Global.RecipienteIniciadorEjecutivoCargoVenta:{4}", request.Process, request.Step, request.Incident, request.IdSolicitud, string.Join(";", recipientes)));
                    }

                    /*-------INICIO DEL ENVIO AL INTEGRATION LAYER UTILIZANDO WCF----*/
                    WSHttpBinding binding = new WSHttpBinding();
                    binding.Security.Mode = SecurityMode.None;
                    /*-- APLICAMOS LOS TIMEOUT A LAS PROPIEDAS DURANTE EL ENVIO --*/
                    binding.MaxReceivedMessageSize = 2147483647;
                    // This line and the one above raise both size limits to Int32.MaxValue, so
                    // large messages are not rejected at WCF's default receive limit.
                    binding.MaxBufferPoolSize = 2147483647;
                    // Opening, closing, sending and receiving each get five minutes before the
                    // call fails with a timeout.
                    binding.CloseTimeout = new TimeSpan(0, 5, 0);
                    binding.OpenTimeout = new TimeSpan(0, 5, 0);
                    binding.ReceiveTimeout = new TimeSpan(0, 5, 0);
                    binding.SendTimeout = new TimeSpan(0, 5, 0);
                    /*-- /APLICAMOS LOS TIMEOUT A LAS PROPIEDAS DURANTE EL ENVIO --*/
                    HttpTransportSecurity httpTransport = new HttpTransportSecurity();
                    httpTransport.ClientCredentialType = HttpClientCredentialType.None;
                    binding.Security.Transport.ClientCredentialType = httpTransport.ClientCredentialType;
                    // The endpoint is read from the registry on every call, so a changed value
                    // applies without a restart.
                    string endpointUrl = new ObtieneParametros().GetValueKeyRegedit("UltimusIntegrationLayerUrl", false);

                    EndpointAddress endpointAddress = new EndpointAddress(endpointUrl);
                    // Receives the incident number from CompleteTaskWithVariables. It is saved on
                    // a first send and always returned in the response.
                    int num = 0;
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Inicia envio al Integration Layer");

                    using (UltimusIntegrationClient proxyClient = new UltimusIntegrationClient(binding, endpointAddress))
                    {
                        string output = "";
                        // The task must be fetched before it can be completed. Either call
                        // returning false throws with the client's output text, and the outer
                        // catch turns that into an ERROR response before any database change.
                        if (proxyClient.GetTask(request.UserId, request.TaskId, ref inc, ref output))
                        {
                            if (proxyClient.CompleteTaskWithVariables(request.UserId, request.TaskId, usuarioaction, folio, _Variables, ref num, ref output) == false)
                            {
                                throw new Exception("CompleteTaskWithVariables error: " + output);
                            }
                        }
                        else
                        {
                            throw new Exception("GetTask error: " + output);
                        }

                    }
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Terminó envio al Integration Layer");
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Inicia guardado de Incidente");
                    /*-------GUARDO EL NUMERO DE INCIDENTE SI ES HUERFANO-------*/
                    if (request.Incident == 0)
                    {
                        // On a first send, the quote's EstadoCotiza becomes 1 and the application
                        // stores the new incident, both written in one SaveChanges.
                        _Cotizacion.EstadoCotiza = 1;
                        db.Cotizacion.Attach(_Cotizacion);
                        db.Entry(_Cotizacion).State = System.Data.Entity.EntityState.Modified;

                        _Solicitud.Incidente = num;
                        db.Solicitud.Attach(_Solicitud);
                        db.Entry(_Solicitud).State = System.Data.Entity.EntityState.Modified;

                        db.SaveChanges();
                    }

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Inicia registro del historial");
                    // The history write has its own handler, so a failure here is only logged and
                    // the response still reports EXITOSO, because the task is already completed.
                    try
                    {
                        // The next id is the current maximum plus one, or 1 on an empty table. For
                        // example, a maximum of 41 gives 42.
                        int IdHistorialDecision = 1;
                        if (db.HistorialDecision.Count() > 0)
                            IdHistorialDecision = db.HistorialDecision.Max(q => q.IdHistorialDecision) + 1;

                        _HistorialDecision.IdHistorialDecision = IdHistorialDecision;
                        _HistorialDecision.IdSolicitud = request.IdSolicitud;
                        _HistorialDecision.IdEtapa = db.Etapas.Where(x => x.DescripcionEtapa.Trim() == request.Step).FirstOrDefault().IdEtapa;

                        // At stage id 1 the decision is forced to 1. Otherwise the parsed request
                        // decision is used, which at AU_Cotiza may already have been rewritten to
                        // "12" or "13".
                        if (_HistorialDecision.IdEtapa == 1)
                            _HistorialDecision.IdDecision = 1;
                        else
                            _HistorialDecision.IdDecision = (int.Parse(request.IdDecision));

                        _HistorialDecision.IdMotivo = request.IdMotivo;
                        _HistorialDecision.UsuarioFirma = request.UserId;
                        db.HistorialDecision.Add(_HistorialDecision);

                        db.SaveChanges();
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Termina Envio");
                    }
                    catch (Exception ex)
                    {

                        // Logs each exception in the inner chain, then the outer one again.
                        for (Exception item = ex; item != null; item = item.InnerException)
                        {
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", item);
                        }

                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);

                    }

                    // Reached whether or not the history row was saved.
                    respuesta.Incidente = num;
                    respuesta.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();

                }




            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {

                // Handles validation failures from the incident save, because the history save
                // catches its own errors. All entity validation messages are flattened into one ";
                // "-separated text after the exception message.
                try
                {
                    var validationErrors = dbEx.EntityValidationErrors
                        .SelectMany(x => x.ValidationErrors)
                        .Select(x => x.ErrorMessage);

                    var fullErrorMessageFij = string.Join("; ", validationErrors);

                    var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessageFij);

                    respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                    respuesta.DescripcionRespuesta = exceptionMessage;
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
                }
                catch (Exception)
                {
                    // If building the message fails, only the raw exception is logged, and the
                    // response keeps whatever code it already had.
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", dbEx);
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including the integration-call exceptions thrown above,
                // returns ERROR with the top-level message, while the whole inner-exception chain
                // is logged.
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                respuesta.DescripcionRespuesta = ex.Message;
                for (Exception item = ex; item != null; item = item.InnerException)
                {
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", item);
                }
            }
            return respuesta;
        }

        /// <summary>
        /// Passes the body straight to MenuManager with no handler, so its exceptions reach the Web
        /// API pipeline.
        /// </summary>
        [HttpPost]
        public List<BitacoraComentarios> ObtenerBitacoraComentarios([FromBody] BitacoraComentarios bitacoraComentarios)
        {
            return new MenuManager().ObtenerComentariosProceso(bitacoraComentarios);
        }

        /// <summary>
        /// Returns MenuManager's result string unchanged, likewise with no local handler.
        /// </summary>
        [HttpPost]
        public string GuardarComentarioProceso([FromBody] BitacoraComentarios bitacoraComentarios)
        {
            return new MenuManager().GuardarComentarioProceso(bitacoraComentarios);
        }

        /// <summary>
        /// Queries the exchange rate through an InterfacesAPIController instance called as a plain
        /// class, for the PrestamoPrendario process and the caller's user name. Failures, including
        /// a null req, come back as ERROR with the message.
        /// </summary>
        [HttpPost]
        public JsonConsultarTipoCambio ConsultarTasaCambio(JsonConsultarTipoCambio req)
        {
            JsonConsultarTipoCambio respuesta = null;
            InterfacesAPIController servicio = null;
            ServiciosCobisConsultaGeneral.ConsultarTasaCambioResponse consulta = null;

            try
            {
                respuesta = new JsonConsultarTipoCambio();
                servicio = new InterfacesAPIController();
                consulta = servicio.ConsultarTasaCambio(new ServiciosCobisConsultaGeneral.ConsultarTasaCambioRequest
                {
                    Proceso = ServiciosCobisConsultaGeneral.EnumeradorProcesoUltimus.PrestamoPrendario,
                    UserName = req.Usuario,
                    Password = ""
                });

                // A service error code and an empty sale rate are both turned into exceptions, so
                // they reach the caller through the same catch.
                if (consulta.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(consulta.errMessage);
                }

                if (string.IsNullOrEmpty(consulta.TipoCambioVenta))
                {
                    throw new Exception("No se pudo obtener la tasa de tipo de cambio. Por favor comuniquese con el Administrador del Sistema.");
                }

                // Both rates are parsed with the current culture. The purchase rate is not checked
                // for emptiness, so an empty value fails here with a FormatException and returns
                // ERROR.
                respuesta.TipoCambioCompra = decimal.Parse(consulta.TipoCambioCompra);
                respuesta.TipoCambioVenta = decimal.Parse(consulta.TipoCambioVenta);
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                respuesta.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }
    }
}
