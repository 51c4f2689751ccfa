/*
 * Base MVC controller that turns encrypted query-string parameters from the workflow into plain
 * values and prepares the shared data that views rely on. Each context property decrypts its
 * parameter again on every read and falls back to an empty string, while the sol_co_* properties
 * return the raw value or "0". InitControllers must be called explicitly, since Initialize only
 * defers to the base class. It copies those values into ViewBag, fetches the exchange rate and the
 * integration flag, loads insurance defaults, builds the step menu and rebuilds an encrypted query
 * string for links. The redirect helpers re-encrypt the decrypted values so the next action can
 * read them the same way.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using Ultimus.Interfaces;
using Ultimus.Interfaces.UltimusForm;
using Ultimus.Interfaces.UltimusIntegration;
using Ultimus.Utilitarios;

#endregion

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Controllers
{
    /// <summary>
    /// Controller base
    /// </summary>
    public class BaseController : Controller
    {
        #region Propiedades Privadas

        /// <summary>
        /// Logger tagged with the controller name; InitControllers uses it to record failures while
        /// building the menu.
        /// </summary>
        private UltimusLogs UltimusLogs = new UltimusLogs("BaseController");  

        #endregion

        #region Propiedades Públicas

        /// <summary>
        /// Backing field for IDLogger, which holds the formatted value rather than the one
        /// assigned.
        /// </summary>
        private string _IDLogger;
        public string IDLogger {
            get { return _IDLogger; }
            // Wraps the assigned value, so setting "42" stores "INCIDENT 42|", and the getter
            // returns that prefixed text.
            set { _IDLogger = string.Format("INCIDENT {0}|", value); }
        }      

        /// <summary>
        /// Propiedad que maneja el userID encriptado.
        /// </summary>
        public string UserID
        {
            // A new Crypt is created and the parameter is decrypted again on each read; nothing is
            // cached, so repeated reads within one request repeat the work. A missing or empty
            // parameter yields an empty string instead of null.
            get
            {
                string userID = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["UserID"]))
                {
                    Crypt UCrypt = new Crypt();
                    userID = UCrypt.DecryptString(Request.QueryString["UserID"]);
                }
                return userID;
            }
        }

        /// <summary>
        /// Propiedad que maneja el taskID encriptado.
        /// </summary>
        public string TaskID
        {
            get
            {
                string taskID = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["TaskID"]))
                {
                    Crypt UCrypt = new Crypt();
                    taskID = UCrypt.DecryptString(Request.QueryString["TaskID"]);
                }
                return taskID;
            }
        }

        /// <summary>
        /// Propiedad que maneja el proceso encriptado.
        /// </summary>
        public string Process
        {
            get
            {
                string process = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["Process"]))
                {
                    Crypt UCrypt = new Crypt();
                    process = UCrypt.DecryptString(Request.QueryString["Process"]);
                }
                return process;
            }
        }

        /// <summary>
        /// Propiedad que maneja el paso(tarea) encriptado.
        /// </summary>
        public string Step
        {
            get
            {
                string step = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["Step"]))
                {
                    Crypt UCrypt = new Crypt();
                    step = UCrypt.DecryptString(Request.QueryString["Step"]);
                }
                return step;
            }
        }

        /// <summary>
        /// Propiedad que maneja el incidente encriptado.
        /// </summary>
        public string Incident
        {
            get
            {
                string incident = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["Incident"]))
                {
                    Crypt UCrypt = new Crypt();
                    incident = UCrypt.DecryptString(Request.QueryString["Incident"]);
                }
                return incident;
            }
        }

        /// <summary>
        /// Propiedad que maneja el trabajo(job) encriptado.
        /// </summary>
        public string JobFunction
        {
            get
            {
                string jobFunction = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["JobFunction"]))
                {
                    Crypt UCrypt = new Crypt();
                    jobFunction = UCrypt.DecryptString(Request.QueryString["JobFunction"]);
                }
                return jobFunction;
            }
        }

        /// <summary>
        /// Propiedad que maneja el userFullName encriptado.
        /// </summary>
        public string UserFullName
        {
            get
            {
                string userFullName = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["UserFullName"]))
                {
                    Crypt UCrypt = new Crypt();
                    userFullName = UCrypt.DecryptString(Request.QueryString["UserFullName"]);
                }
                return userFullName;
            }
        }

        /// <summary>
        /// Propiedad que maneja el userEmail encriptado.
        /// </summary>
        public string UserEmail
        {
            get
            {
                string userEmail = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["UserEmail"]))
                {
                    Crypt UCrypt = new Crypt();
                    userEmail = UCrypt.DecryptString(Request.QueryString["UserEmail"]);
                }
                return userEmail;
            }
        }

        /// <summary>
        /// Propiedad que maneja el supervisor encriptado.
        /// </summary>
        public string Supervisor
        {
            get
            {
                string supervisor = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["Supervisor"]))
                {
                    Crypt UCrypt = new Crypt();
                    supervisor = UCrypt.DecryptString(Request.QueryString["Supervisor"]);
                }
                return supervisor;
            }
        }

        /// <summary>
        /// Propiedad que maneja el supervisorFullName encriptado.
        /// </summary>
        public string SupervisorFullName
        {
            get
            {
                string supervisorFullName = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["SupervisorFullName"]))
                {
                    Crypt UCrypt = new Crypt();
                    supervisorFullName = UCrypt.DecryptString(Request.QueryString["SupervisorFullName"]);
                }
                return supervisorFullName;
            }
        }

        /// <summary>
        /// Propiedad que maneja el taskStatus encriptado.
        /// </summary>
        public string TaskStatus
        {
            get
            {
                string taskStatus = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["TaskStatus"]))
                {
                    Crypt UCrypt = new Crypt();
                    taskStatus = UCrypt.DecryptString(Request.QueryString["TaskStatus"]);
                }
                return taskStatus;
            }
        }

        /// <summary>
        /// Propiedad que maneja el version encriptado.
        /// </summary>
        public string Version
        {
            get
            {
                string version = string.Empty;
                if (!string.IsNullOrEmpty(Request.QueryString["Version"]))
                {
                    Crypt UCrypt = new Crypt();
                    version = UCrypt.DecryptString(Request.QueryString["Version"]);
                }
                return version;
            }
        }

        /// <summary>
        /// Unlike the workflow properties above, this value is read as plain text without
        /// decryption, and a missing or empty parameter yields "0". Callers convert it to an int,
        /// so any non-numeric value surfaces there.
        /// </summary>
        public string sol_co_solicitud
        {
            get
            {
                string sol_co_solicitud = "0";
                if (!string.IsNullOrEmpty(Request.QueryString["sol_co_solicitud"]))
                {
                    sol_co_solicitud = Request.QueryString["sol_co_solicitud"];
                }
                return sol_co_solicitud;
            }
        }

        /// <summary>
        /// Plain, undecrypted value that defaults to "0". InitControllers converts it with
        /// Convert.ToInt32 to filter insurance rows by quotation, so the default of "0" matches
        /// quotation id 0.
        /// </summary>
        public string sol_co_cotizacion
        {
            get
            {
                string sol_co_cotizacion = "0";
                if (!string.IsNullOrEmpty(Request.QueryString["sol_co_cotizacion"]))
                {
                    sol_co_cotizacion = Request.QueryString["sol_co_cotizacion"];
                }
                return sol_co_cotizacion;
            }
        }

        /// <summary>
        /// Plain, undecrypted value that defaults to "0", the same as the other sol_co_* style
        /// properties.
        /// </summary>
        public string cl_co_cliente
        {
            get
            {
                string cl_co_cliente = "0";
                if (!string.IsNullOrEmpty(Request.QueryString["cl_co_cliente"]))
                {
                    cl_co_cliente = Request.QueryString["cl_co_cliente"];
                }
                return cl_co_cliente;
            }
        }

        /// <summary>
        /// Filled by InitControllers with the result of ConsultarTasaCambio; it stays null until
        /// that runs.
        /// </summary>
        public string tasa_cambio { get; set; }

        /// <summary>
        /// Returns the sale exchange rate as a string, or "0" when the service reports a
        /// non-success code or anything throws. The out parameter carries the service's description
        /// only for a non-success code; after an exception it stays empty.
        /// </summary>
        public string ConsultarTasaCambio(out string error)
        {
            string Valor = string.Empty;
            Json.JsonConsultarTipoCambio TipoCambio = new Json.JsonConsultarTipoCambio();
            ControllersWebApi.GlobalAPIController _WebService = new ControllersWebApi.GlobalAPIController();
            error = string.Empty;
            string[] usersp = null;
            try
            {
                // The user sent to the service is the part after the first '/' of the decrypted
                // UserID, so "DOMAIN/user" gives "user". Without a slash the array has one element
                // and an empty user is sent.
                usersp = UserID.Split('/');
                TipoCambio = _WebService.ConsultarTasaCambio(new Json.JsonConsultarTipoCambio
                {
                    Proceso = Process,
                    Usuario = usersp.Length >= 2 ? usersp[1] : string.Empty,
                });

                // Success is judged by comparing the response code with the enum name of EXITOSO
                // as a string.
                if (TipoCambio.CodigoRespuesta == PrestamoAutos.Json.TipoCodigoRespuesta.EXITOSO.ToString())
                {
                    Valor = TipoCambio.TipoCambioVenta.ToString();
                }
                else
                {
                    error = TipoCambio.DescripcionRespuesta;
                    Valor = "0";
                }

            }
            catch (Exception)
            {
                Valor = "0";
            }
            
            return Valor;
        }

        /// <summary>
        /// Looks up the request's flag for integrating with the portfolio. A null flag, a missing
        /// row, an unparsable id or a database error all give false; only exceptions set the error
        /// text.
        /// </summary>
        public bool ObtenerAplicaIntegracionCartera(string IdSolicitud, out string error)
        {
            int? _IdSolicitud = null;
            bool? Resultado = false;
            error = string.Empty;
            try
            {
                // int.Parse throws on empty or non-numeric input. The catch turns that into false
                // with the exception message, so the default "0" from sol_co_solicitud simply
                // queries id 0.
                _IdSolicitud = int.Parse(IdSolicitud);
                using (PrendarioModel.Prendario.PrendarioContext context = new PrendarioModel.Prendario.PrendarioContext())
                {
                    // The id is declared as int? so the comparison matches a nullable key column;
                    // FirstOrDefault returns null when no row exists.
                    var Solicitud = context.Solicitud.Where(e => e.IdSolicitud == _IdSolicitud).FirstOrDefault();
                    if (Solicitud != null)
                    {
                        Resultado = Solicitud.AplicaIntegracionConCartera;
                    }
                }
            }
            catch (Exception ex)
            {
                Resultado = false;
                error = ex.Message;
            }

            // Resultado is nullable because AplicaIntegracionConCartera may be null; the coalesce
            // maps that case to false.
            return Resultado ?? false;
        }

        /// <summary>
        /// Propiedad que manipula la tarea de ultimus.
        /// </summary>
        public UltimusIncident Tarea
        {
            // The task lives in session state, so it persists across requests of the same session.
            // A missing entry or an object of another type both read as null.
            get
            {
                if (Session["Tarea"] == null) return null;
                return Session["Tarea"] as UltimusIncident;
            }
            set { Session["Tarea"] = value; }
        }

        #endregion

        /// <summary>
        /// Lee los headers de la  peticion con userId Y TaskId 
        /// <remarks>Cuando en el Request de ultimus se tienen estos encabezados puede suceder que se pierda on premisses esta cookie
        /// en el redirect de ultimus a ZENVEFEN </remarks>
        /// </summary>
        public void LeerTarea()
        {
            // Both cookies must be present; with only one of them nothing happens and any task
            // already in session is kept.
            if (Request.Cookies["UserID"] != null && Request.Cookies["TaskID"] != null)
            {
                // The task is fetched from the cookie values as they arrive, before the cookies
                // are cleared, and is stored in session through the Tarea setter.
                Tarea = new UltimusManager().GetTask(Request.Cookies["UserID"].Value, Request.Cookies["TaskID"].Value);
                BorrarCookie("UserID");
                BorrarCookie("TaskID");
            }
        }        

        /// <summary>
        /// Gets ErrorGenerico.
        /// </summary>
        public ActionResult ErrorGenerico
        {
            // Each read builds a new view result for the "Error" view; it does not render anything
            // until an action returns it.
            get
            {
                return View("Error");
            }
        }

        /// <summary>
        /// Limpia la cookie de ultimus
        /// </summary>
        /// <param name="cookie">nombre de la cookie</param>
        private void BorrarCookie(string cookie)
        {
            // Two steps are needed: removing the cookie from the request collection hides it from
            // later reads in this request, and re-adding it to the response with an expiry a month
            // in the past tells the browser to delete it.
            HttpCookie userID = Request.Cookies.Get(cookie);
            if (userID != null)
            {
                Request.Cookies.Remove(userID.Name);
                userID.Expires = DateTime.Now.AddMonths(-1);
                Response.Cookies.Add(userID);
            }
        }

        /// <summary>
        /// redirige enviando el userID, TaskId, Process, Step e Incident
        /// </summary>
        /// <param name="url">url de la accion</param>
        public RedirectResult RedirectEncrypted(string url)
        {
            // The values are decrypted through the properties and then encrypted again, so the
            // target receives the same kind of encrypted parameters the properties expect.
            var Crypt = new Crypt();
            
            // Each ciphertext is URL-encoded because it is pasted into the query string by hand.
            // Only UserID, TaskID, Process, Step and Incident are carried; JobFunction,
            // UserFullName and the other values are not.
            return new RedirectResult(string.Format("{0}?UserID={1}&TaskID={2}&Process={3}&Step={4}&Incident={5}", url, HttpUtility.UrlEncode(Crypt.EncryptString(UserID)),
                                                                                                                    HttpUtility.UrlEncode(Crypt.EncryptString(TaskID)),
                                                                                                                    HttpUtility.UrlEncode(Crypt.EncryptString(Process)),
                                                                                                                    HttpUtility.UrlEncode(Crypt.EncryptString(Step)),
                                                                                                                    HttpUtility.UrlEncode(Crypt.EncryptString(Incident))));
        }

        /// <summary>
        /// Redirecciona a una action encirptado los querystring
        /// </summary>
        /// <param name="action">nombre de la acction</param>
        /// <param name="controller">nombre del controlller</param>
        /// <returns></returns>
        public RedirectToRouteResult RedirectToActionEncrypted(string ation, string controller)
        {
            // The locals shadow the properties of the same names, so the right-hand sides use
            // this. to read the decrypted properties.
            var Crypt = new Crypt();
            var UserID = Crypt.EncryptString(this.UserID);
            var TaskID = Crypt.EncryptString(this.TaskID);
            var Process = Crypt.EncryptString(this.Process);
            var Step = Crypt.EncryptString(this.Step);
            var Incident = Crypt.EncryptString(this.Incident);

            // The routing system builds the query string from the anonymous object and escapes the
            // values itself, which is why no UrlEncode appears here. As in RedirectEncrypted, only
            // five values are passed.
            return RedirectToAction(ation, controller, new
            {
                UserID = UserID,
                TaskID = TaskID,
                Process = Process,
                Step = Step,
                Incident = Incident
            });
        }

        #region Methods
        /// <summary>
        /// Initialize override para inicializar el baseController.
        /// </summary>
        protected override void Initialize(System.Web.Routing.RequestContext requestContext)
        {           
            // Only the base initialization runs here; InitControllers is not called from this
            // point.
            base.Initialize(requestContext);
        }

        /// <summary>
        /// Inicializacion de los controladores de la herencia
        /// </summary>
        public void  InitControllers()
        {
            // The same helper result fills both IpAdress and HostResponse.
            ViewBag.IpAdress = Commons.Utilities.GetIpAdress();
            ViewBag.MachineName = System.Net.Dns.GetHostName();
            ViewBag.ActivityType = "WORKFLOW";
            ViewBag.HostResponse = Commons.Utilities.GetIpAdress();
            ViewBag.Incident = Incident;
            ViewBag.UserID = UserID;
            ViewBag.TaskId = TaskID;
            ViewBag.Process = Process;
            ViewBag.Step = Step;
            ViewBag.TaskStatus = TaskStatus;
            ViewBag.JobFunction = JobFunction;
            ViewBag.UserFullName = UserFullName;
            ViewBag.UserEmail = UserEmail;
            ViewBag.Supervisor = Supervisor;
            ViewBag.SupervisorFullName = SupervisorFullName;
            ViewBag.Version = Version;
            // The attachment URL is read through ObtieneParametros from the key
            // "UltimusAttachmentUrl".
            ViewBag.UrlAdjuntos = new ObtieneParametros().GetValueKeyRegedit("UltimusAttachmentUrl", false);
            ViewBag.sol_co_solicitud = sol_co_solicitud;
            ViewBag.sol_co_cotizacion = sol_co_cotizacion;
            ViewBag.cl_co_cliente = cl_co_cliente;
            string error = string.Empty;

            // The exchange-rate error is copied into ViewBag right away because the same error
            // variable is reused later for the integration lookup and would otherwise be
            // overwritten.
            tasa_cambio = ConsultarTasaCambio(out error);
            ViewBag.tasa_cambio = tasa_cambio; 
            ViewBag.error_tasa_cambio = error;


            #region SEGUROS
            
            // Insurance defaults are loaded only for these exact step names; the comparison is
            // case-sensitive and any other step leaves these ViewBag entries unset.
            if(Step == "AU_Cotiza" ||
                Step == "AU_Aprobacion_1" ||
                Step == "AU_Aprobacion_2" ||
                Step == "AU_Seguros" ||
                Step == "AU_Vb_Modif_Caratula" ||
                Step == "AU_Vb_Aprob_Caratula")
            {
                using (var _context = new PrendarioModel.Prendario.PrendarioContext())
                {
                    // All insurance items are loaded once with their type, and the later lookups
                    // filter this list in memory instead of querying the database again.
                    List<PrendarioModel.Prendario.RubroSeguro> RubroSeguroList = _context.RubroSeguro
                        .Include(q => q.TipoRubroSeguro)
                        .ToList();

                    PrendarioModel.Prendario.RubroSeguro _RubroSeguro = new PrendarioModel.Prendario.RubroSeguro();

                    //Rubro Seguro Auto
                    _RubroSeguro = RubroSeguroList
                        .Where(q => q.IdTipoRubroSeguro == 3 && q.Default == true)
                        .FirstOrDefault();
                    if (_RubroSeguro != null)
                    {
                        ViewBag.DefaultIdRubroAuto = _RubroSeguro.IdRubroSeguro;
                        ViewBag.DefaultDescRubroAuto = _RubroSeguro.Descripcion;
                        // Requerido is rendered as lowercase "true" or "false" rather than the
                        // .NET forms "True" and "False".
                        ViewBag.DefaultRequeridoRubroAuto = _RubroSeguro.TipoRubroSeguro.Requerido.ToString().ToLower();
                    }

                    //Rubro Seguro Vida
                    _RubroSeguro = RubroSeguroList
                        .Where(q => q.IdTipoRubroSeguro == 1 && q.Default == true)
                        .FirstOrDefault();
                    if (_RubroSeguro != null)
                    {
                        ViewBag.DefaultIdRubroVida = _RubroSeguro.IdRubroSeguro;
                        ViewBag.DefaultDescRubroVida = _RubroSeguro.Descripcion;
                        ViewBag.DefaultRequeridoRubroVida = _RubroSeguro.TipoRubroSeguro.Requerido.ToString().ToLower();
                    }

                    //Rubro Seguro Desempleo
                    _RubroSeguro = RubroSeguroList
                        .Where(q => q.IdTipoRubroSeguro == 2 && q.Default == true)
                        .FirstOrDefault();
                    if (_RubroSeguro != null)
                    {
                        ViewBag.DefaultIdRubroDesempleo = _RubroSeguro.IdRubroSeguro;
                        ViewBag.DefaultDescRubroDesempleo = _RubroSeguro.Descripcion;
                        ViewBag.DefaultRequeridoRubroDesempleo = _RubroSeguro.TipoRubroSeguro.Requerido.ToString().ToLower();
                    }

                    // Convert.ToInt32 returns 0 for a missing app setting, because the lookup
                    // yields null; a non-numeric value throws, and nothing in this method catches
                    // that.
                    ViewBag.DefaultLimiteCredito = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["Seguro.DefaultLimiteCredito"]);
                    ViewBag.DefaultLimiteCreditoIdMoneda = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["Seguro.DefaultLimiteCreditoIdMoneda"]);

                    // These lookups ignore the Default flag and take the first item for insurer id
                    // 1 of each type, so they may return a different item from the defaults above.
                    _RubroSeguro = RubroSeguroList
                            .Where(q => q.IdAseguradora == 1 && q.IdTipoRubroSeguro == 1)
                            .FirstOrDefault();
                    if (_RubroSeguro != null)
                    {
                        ViewBag.DefaultLimiteCreditoIdRubroVida = _RubroSeguro.IdRubroSeguro;
                        ViewBag.DefaultLimiteCreditoDescRubroVida = _RubroSeguro.Descripcion;
                    }

                    _RubroSeguro = RubroSeguroList
                            .Where(q => q.IdAseguradora == 1 && q.IdTipoRubroSeguro == 2)
                            .FirstOrDefault();
                    if (_RubroSeguro != null)
                    {
                        ViewBag.DefaultLimiteCreditoIdRubroDesempleo = _RubroSeguro.IdRubroSeguro;
                        ViewBag.DefaultLimiteCreditoDescRubroDesempleo = _RubroSeguro.Descripcion;
                    }

                }

            }

            // This block runs for every step, not only the insurance steps, and opens a second
            // context.
            using (var _context = new PrendarioModel.Prendario.PrendarioContext())
            {
                // With no sol_co_cotizacion parameter this is 0, so the query normally returns no
                // rows and no insurer ids are set.
                int IdCotizacion = Convert.ToInt32(sol_co_cotizacion);
                // The string Include paths load the nested type and insurer through RubroSeguro,
                // which the loop needs for its Descripcion comparisons.
                var lstSegurosCotizacion = _context.SegurosCotizacion
                    .Include(e => e.RubroSeguro)
                    .Include("RubroSeguro.TipoRubroSeguro")
                    .Include("RubroSeguro.Aseguradora")
                    .Where(e => e.IdCotizacion == IdCotizacion).ToList();
                // Insurer ids are keyed on the type description. If several rows share a
                // description, the last one processed wins, and descriptions other than these
                // three are ignored.
                foreach (var _SegurosCotizacion in lstSegurosCotizacion)
                {
                    if (_SegurosCotizacion.RubroSeguro != null)
                    {
                        if (_SegurosCotizacion.RubroSeguro.TipoRubroSeguro.Descripcion == "AUTO")
                        {
                            ViewBag.IdAseguradoSegAuto = _SegurosCotizacion.RubroSeguro.IdAseguradora;
                        }
                        else if (_SegurosCotizacion.RubroSeguro.TipoRubroSeguro.Descripcion == "VIDA")
                        {
                            ViewBag.IdAseguradoSegVida = _SegurosCotizacion.RubroSeguro.IdAseguradora;
                        }
                        else if (_SegurosCotizacion.RubroSeguro.TipoRubroSeguro.Descripcion == "DESEMPLEO")
                        {
                            ViewBag.IdAseguradoSegDesempleo = _SegurosCotizacion.RubroSeguro.IdAseguradora;
                        }
                    }
                }
            }

            #endregion
            //Indica si la solicitud debe aplicar integración con nuevo ZENVEFEN Cartera
            ViewBag.AplicaIntegracionCartera = this.ObtenerAplicaIntegracionCartera(this.sol_co_solicitud, out error);

            // The separator is exposed to views through ViewBag rather than written in each view.
            string Pipe = "|";
            ViewBag.Pipe = Pipe;

            try
            {
                bool bLocal=false;
                // If the "ComplementBPM.local" key is missing, ToString throws, and the catch
                // below logs it and falls back to the OFFLINE menu. A value that is not a boolean
                // makes TryParse leave bLocal false.
                bool.TryParse(System.Web.Configuration.WebConfigurationManager.AppSettings["ComplementBPM.local"].ToString(), out bLocal);
                if (bLocal)
                {
                    ViewBag.Menu = new StepFormsList[] { 
                        new StepFormsList {FormName = "OFFLINE"},
                    };
                }
                else
                {
                    // The menu is requested only when both the decrypted process and step are
                    // non-empty; otherwise the single OFFLINE entry is used.
                    if (Process != string.Empty && Step != string.Empty)
                    {
                        // MenuManager returns the list of forms for this process and step, which
                        // becomes the menu.
                        List<StepFormsList> titlesSteps = new MenuManager().ObtenerFormularios(Process, Step);
                        ViewBag.Menu = titlesSteps;
                    }
                    else
                    {
                        ViewBag.Menu = new StepFormsList[] { 
                        new StepFormsList {FormName = "OFFLINE"},
                         };
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the setting or loading the menu is logged as text and
                // replaced by the OFFLINE entry, so the view always receives a menu.
                UltimusLogs.Error(ex.ToString());
                ViewBag.Menu = new StepFormsList[] { 
                        new StepFormsList {FormName = "OFFLINE"},
                    };
            }

            // Format template with twelve placeholders in a fixed order; the arguments below must
            // follow the same order.
            string sq = "?";
            sq += "UserID={0}";
            sq += "&TaskID={1}";
            sq += "&Process={2}";
            sq += "&Step={3}";
            sq += "&Incident={4}";
            sq += "&JobFunction={5}";
            sq += "&UserFullName={6}";
            sq += "&UserEmail={7}";
            sq += "&Supervisor={8}";
            sq += "&SupervisorFullName={9}";
            sq += "&TaskStatus={10}";
            sq += "&Version={11}";

            // The raw query values are used here, still encrypted, and are URL-encoded again
            // because Request.QueryString returns them already decoded. A missing parameter gives
            // null, which string.Format renders as an empty value.
            string QueryEncripted = string.Format(sq, HttpUtility.UrlEncode(Request.QueryString["UserID"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["TaskID"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["Process"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["Step"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["Incident"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["JobFunction"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["UserFullName"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["UserEmail"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["Supervisor"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["SupervisorFullName"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["TaskStatus"]),
                                                                     HttpUtility.UrlEncode(Request.QueryString["Version"])
                                                                     );

            // Views can append this string to links so the next request carries the same encrypted
            // context, including the seven values that the redirect helpers leave out.
            ViewBag.QueryEncripted = QueryEncripted;
        }
        #endregion
    }
}
