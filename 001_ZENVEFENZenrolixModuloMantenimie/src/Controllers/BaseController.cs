using System;
using System.Web;
using System.Web.Mvc;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using Ultimus.Interfaces;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    /// <summary>
    /// Controller base: the BPM task of the session and the task values that travel encrypted in
    /// the query string (as 003's BaseController does them).
    /// </summary>
    public class BaseController : Controller
    {
        /// <summary>Nombres de los valores de la tarea en el query string.</summary>
        private static readonly string[] ValoresTarea = { "UserID", "TaskID", "Process", "Step", "Incident", "JobFunction",
            "UserFullName", "UserEmail", "Supervisor", "SupervisorFullName", "TaskStatus", "Version" };

        /// <summary>
        /// Valor del query string desencriptado; vacío cuando no viene.
        /// </summary>
        private string Desencriptar(string nombre)
        {
            string valor = Request.QueryString[nombre];
            return string.IsNullOrEmpty(valor) ? string.Empty : new Crypt().DecryptString(valor);
        }

        public string UserID { get { return Desencriptar("UserID"); } }
        public string TaskID { get { return Desencriptar("TaskID"); } }
        public string Process { get { return Desencriptar("Process"); } }
        public string Step { get { return Desencriptar("Step"); } }
        public string Incident { get { return Desencriptar("Incident"); } }

        /// <summary>
        /// Propiedad que manipula la tarea de ultimus.
        /// </summary>
        public UltimusIncident Tarea
        {
            get { return Session["Tarea"] as UltimusIncident; }
            set { Session["Tarea"] = value; }
        }

        /// <summary>
        /// Lee la tarea nombrada por las cookies UserID y TaskID, y borra las cookies.
        /// </summary>
        public void LeerTarea()
        {
            if (Request.Cookies["UserID"] != null && Request.Cookies["TaskID"] != null)
            {
                Tarea = new UltimusManager().GetTask(Request.Cookies["UserID"].Value, Request.Cookies["TaskID"].Value);
                BorrarCookie("UserID");
                BorrarCookie("TaskID");
            }
        }

        private void BorrarCookie(string cookie)
        {
            HttpCookie c = Request.Cookies.Get(cookie);
            if (c != null)
            {
                Request.Cookies.Remove(c.Name);
                c.Expires = DateTime.Now.AddMonths(-1);
                Response.Cookies.Add(c);
            }
        }

        /// <summary>
        /// Inicializacion de los controladores de la herencia: los valores de la tarea para la vista
        /// y el query string encriptado que los enlaces entre páginas llevan.
        /// </summary>
        public void InitControllers()
        {
            ViewBag.UserID = UserID;
            ViewBag.TaskId = TaskID;
            ViewBag.Process = Process;
            ViewBag.Step = Step;
            ViewBag.Incident = Incident;
            ViewBag.UserFullName = Desencriptar("UserFullName");

            string query = string.Empty;
            foreach (string nombre in ValoresTarea)
            {
                if (!string.IsNullOrEmpty(Request.QueryString[nombre]))
                    query += (query.Length == 0 ? "?" : "&") + nombre + "=" + HttpUtility.UrlEncode(Request.QueryString[nombre]);
            }
            ViewBag.QueryEncripted = query;
        }
    }
}
