/*
 * MVC controller whose three actions each call the inherited InitControllers and then return the
 * view named after the action. Only ResultadoCotizacion passes data on to its view.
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
    public class CotizacionController : BaseController
    {
        public ActionResult Index()
        {
            InitControllers();

            return View();
        }

        public ActionResult DatosGeneralesCotizacion()
        {
            InitControllers();

            return View();
        }

        public ActionResult ResultadoCotizacion()
        {
            InitControllers();
            // The raw query-string value goes to the view without being parsed or decrypted. It is
            // null when the request has no idCotizacion parameter.
            ViewBag.idCotizacion = Request.QueryString["idCotizacion"];
            return View();
        }
    }
}
