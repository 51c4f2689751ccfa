/*
 * MVC controller with a single Index action. It calls the inherited InitControllers first and then
 * returns the view named after the action, with no model and no ViewBag data.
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
    public class CreaOperacionController : BaseController
    {

        public ActionResult Index()
        {
            InitControllers();

            return View();
        }
    }
}
