/*
 * Index reads the current task through LeerTarea, looks up the form registered for its process and
 * step, and redirects there with twelve task values, each passed through Crypt.EncryptString, as
 * query parameters. Error renders a view after InitControllers. Encrypt exposes the same
 * encryption for an integer. Logo streams an image file named in configuration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Ultimus.Interfaces;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class HomeController
        : BaseController
    {
        public ActionResult Index()
        {
            ActionResult result = null;
            // If Tarea is still null after LeerTarea, Index throws a plain Exception instead of
            // redirecting.
            LeerTarea();
            if (Tarea != null)
            {
                List<Ultimus.Interfaces.UltimusForm.StepFormsList> stepForms = new MenuManager().ObtenerFormularios(this.Tarea.Process, this.Tarea.Step);
                // Only the first form listed for the step is used as the redirect target; its path
                // fills placeholder {0}.
                string RUTAFORMA = stepForms.FirstOrDefault().FormPath;
                Crypt crypt = new Crypt();
                // Placeholder indexes {1} to {12} must stay in the same order as the encrypted
                // arguments passed to string.Format below.
                string ent = "{0}?";
                ent += "UserID={1}";
                ent += "&TaskID={2}";
                ent += "&Process={3}";
                ent += "&Step={4}";
                ent += "&Incident={5}";
                ent += "&JobFunction={6}";
                ent += "&UserFullName={7}";
                ent += "&UserEmail={8}";
                ent += "&Supervisor={9}";
                ent += "&SupervisorFullName={10}";
                ent += "&TaskStatus={11}";
                ent += "&Version={12}";
				
				// quemado para mantener el carrusel en modo de creacion
                if (this.Tarea.Incident != 0){}
                else{
                       // Appended only when Incident is 0 and outside any placeholder, so it stays
                       // unencrypted; a new task's URL ends in
                       // &Version=<encrypted>&sol_co_solicitud=0.
                       ent += "&sol_co_solicitud=0";
                    }
                // Only the form path goes in unchanged; every other value, including Incident,
                // Status and Version turned to strings, is encrypted first.
                result = Redirect(string.Format(ent,
                    RUTAFORMA,
                    crypt.EncryptString(this.Tarea.User),
                    crypt.EncryptString(this.Tarea.TaskId),
                    crypt.EncryptString(this.Tarea.Process),
                    crypt.EncryptString(this.Tarea.Step),
                    crypt.EncryptString(this.Tarea.Incident.ToString()),
                    crypt.EncryptString(this.Tarea.JobFunction),
                    crypt.EncryptString(this.Tarea.UserFullName),
                    crypt.EncryptString(this.Tarea.UserEmail),
                    crypt.EncryptString(this.Tarea.Supervisor),
                    crypt.EncryptString(this.Tarea.SupervisorFullName),
                    crypt.EncryptString(this.Tarea.Status.ToString()),
                    crypt.EncryptString(this.Tarea.Version.ToString())));
            }
            else

                throw new Exception();
            return result;
        }

        public ActionResult Error()
        {
            InitControllers();
            return View();
        }

        /// <summary>
        /// Returns the encrypted text of id as the response body, since MVC wraps a returned string
        /// in content.
        /// </summary>
        public string Encrypt(int id)
        {
            Crypt crypt = new Crypt();           
            return crypt.EncryptString(id.ToString());
        }

        public ActionResult Logo()
        {
            // Both keys come from appSettings; the first names a file under ~/images/ and the
            // second is sent as its content type.
            String file = ConfigurationManager.AppSettings["ZENVEFEN.LogoClient"].ToString(); 
            String contentType = ConfigurationManager.AppSettings["ZENVEFEN.LogoClient.baseclient"].ToString(); 
            var bytes = System.IO.File.ReadAllBytes(Server.MapPath("~/images/" + file));
            return File(bytes, contentType);
        }

    }
}
