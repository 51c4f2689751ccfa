/*
 * Reads the current workflow task and redirects the browser to the form configured for that task's
 * process and step. Index puts each task field into the query string encrypted with Crypt. When
 * the task's incident has a matching Solicitud with a quote, it also appends that row's IDs. Any
 * failure, including a missing task, stores the message in Session and redirects to the Error
 * action. Logo and Encrypt are standalone helpers.
 */
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using Ultimus.Interfaces;
using Ultimus.Interfaces.UltimusForm;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Controllers
{
    public class HomeController : BaseController
    {

        public ActionResult Index()
        {
            ActionResult strRedirect = null;
            try
            {
                // A null Tarea is turned into an exception below, so it takes the same Error
                // redirect as every other failure.
                LeerTarea();
                if (Tarea != null)
                {
                    // Placeholder {0} is the form path, and {1} to {12} are the twelve task
                    // fields, in the same order as the arguments to string.Format below.
                    var strPath = "{0}?";
                    strPath += "UserID={1}";
                    strPath += "&TaskID={2}";
                    strPath += "&Process={3}";
                    strPath += "&Step={4}";
                    strPath += "&Incident={5}";
                    strPath += "&JobFunction={6}";
                    strPath += "&UserFullName={7}";
                    strPath += "&UserEmail={8}";
                    strPath += "&Supervisor={9}";
                    strPath += "&SupervisorFullName={10}";
                    strPath += "&TaskStatus={11}";
                    strPath += "&Version={12}";
                    var manager = new MenuManager();
                    // The form is chosen by the task's process and step, and only the first
                    // result's FormPath is used as the redirect target.
                    var forms = manager.ObtenerFormularios(Tarea.Process, Tarea.Step);
                    var encryptAndDecrypt = new Crypt();

                    var url = string.Format(strPath,
                        forms.FirstOrDefault().FormPath,
                        encryptAndDecrypt.EncryptString(Tarea.User),
                        encryptAndDecrypt.EncryptString(Tarea.TaskId),
                        encryptAndDecrypt.EncryptString(Tarea.Process),
                        encryptAndDecrypt.EncryptString(Tarea.Step),
                        encryptAndDecrypt.EncryptString(Tarea.Incident.ToString()),
                        encryptAndDecrypt.EncryptString(Tarea.JobFunction),
                        encryptAndDecrypt.EncryptString(Tarea.UserFullName),
                        encryptAndDecrypt.EncryptString(Tarea.UserEmail),
                        encryptAndDecrypt.EncryptString(Tarea.Supervisor),
                        encryptAndDecrypt.EncryptString(Tarea.SupervisorFullName),
                        encryptAndDecrypt.EncryptString(Tarea.Status.ToString()),
                        encryptAndDecrypt.EncryptString(Tarea.Version.ToString()));

                    // An Incident of 0 skips the database lookup, so the URL carries only the
                    // twelve encrypted parameters.
                    if (Tarea.Incident != 0)
                    {
                        using(var ctx = new PrendarioContext())
                        {
                            var obj_solicitud = ctx.Solicitud.Where(q => q.Incidente == Tarea.Incident).FirstOrDefault();
                            // Both extra parameters are added only when a Solicitud matches the
                            // incident and its nullable IdCotizacion has a value. Unlike the task
                            // fields, they are appended unencrypted.
                            if(obj_solicitud != null && obj_solicitud.IdCotizacion != null)
                            {
                                url = string.Format("{0}&sol_co_solicitud={1}&sol_co_cotizacion={2}", url, obj_solicitud.IdSolicitud, obj_solicitud.IdCotizacion.Value);
                            }
                        }
                    }

                    strRedirect = Redirect(url);
                    ViewBag.QueryString = url;
                }
                else
                {
                    throw new System.Exception("Tarea no encontrada");
                }
            }
            catch (System.Exception ex)
            {
                // A redirect carries no model, so the message reaches the Error action through
                // Session under the key ErrorGenerico.
                Session["ErrorGenerico"] = ex.Message;
                strRedirect = RedirectToAction("Error");
            }
            return strRedirect;
        }

        [ActionName("Error")]
        public ActionResult Error()
        {
            InitControllers();

            return View();
        }

        [ActionName("DatosGenerales")]
        public ActionResult DatosGenerales()
        {
            InitControllers();

            return View();
        }

        /// <summary>
        /// Public controller methods are MVC actions, so a request with id=5 receives
        /// EncryptString("5") as plain response content.
        /// </summary>
        public string Encrypt(int id)
        {
            Crypt encrypt = new Crypt();

            string stringID = encrypt.EncryptString(id.ToString());

            return stringID;


        }

        /// <summary>
        /// Serves the client logo from ~/images using the file name in ZENVEFEN.LogoClient and the
        /// content type in ZENVEFEN.LogoClient.baseclient.
        /// </summary>
        public ActionResult Logo()
        {
            // AppSettings returns null for a missing key, so a missing setting makes ToString
            // throw. Neither that nor a missing image file is caught here.
            string logo = ConfigurationManager.AppSettings["ZENVEFEN.LogoClient"].ToString();
            string clientbase = ConfigurationManager.AppSettings["ZENVEFEN.LogoClient.baseclient"].ToString();
            byte[] photo = System.IO.File.ReadAllBytes(Server.MapPath(@"~/images/" + logo));
            return File(photo, clientbase);
        }

    }

}
