/*
 * Seven actions, each calling the inherited InitControllers and then returning the view named
 * after the action, with no model or ViewBag data. The action names match those in
 * ParticipanteController one for one.
 */
using System;
using System.Web;
using System.Web.Mvc;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrendarioModel;
using Ultimus.Interfaces;
using Ultimus.Interfaces.UltimusForm;
using System.Net.Mail;
using System.Web.Configuration;
using System.Xml.Serialization;
using Ultimus.Utilitarios;
using System.Data.SqlClient;
using System.Data.SqlTypes;
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Controllers
{
    public class SolicitanteController : BaseController
    {
        public ActionResult Index()
        {
            InitControllers();

            return View();
        }


        public ActionResult DatosGenerales()
        {
            InitControllers();

            return View();

        }

        public ActionResult InfoLaboral()
        {
            InitControllers();

            return View();
        }

        public ActionResult InfoLaboralDetalle()
        {
            InitControllers();

            return View();
        }

        /// <summary>
        /// URLs must use this exact spelling, RefenciaDeuda, because MVC matches actions by method
        /// name, and the default view is found under the same name.
        /// </summary>
        public ActionResult RefenciaDeuda()
        {
            InitControllers();

            return View();
        }

        /// <summary>
        /// Action matching ignores case, so the unusual capitalisation does not affect routing. The
        /// view lookup still uses this name.
        /// </summary>
        public ActionResult RefeRenciaDeudaDetalle()
        {
            InitControllers();

            return View();
        }
        public ActionResult DatosGeneralesParticipantes()
        {
            InitControllers();

            return View();
        }
    }
}
