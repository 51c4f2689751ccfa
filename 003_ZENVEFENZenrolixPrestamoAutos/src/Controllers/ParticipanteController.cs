/*
 * Seven actions, each calling the inherited InitControllers first and then returning the view
 * named after the action, with no model or ViewBag data. The action names are the same as those in
 * SolicitanteController.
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
    public class ParticipanteController : BaseController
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
        /// MVC routes by method name, so URLs must use this exact spelling, RefenciaDeuda, and the
        /// view file must be named the same.
        /// </summary>
        public ActionResult RefenciaDeuda()
        {
            InitControllers();

            return View();
        }

        /// <summary>
        /// Action matching is case-insensitive, so the mixed casing does not change the URL. The
        /// default view is still looked up under this name.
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
