/*
 * MVC controller with one Index action. It runs the inherited InitControllers and then returns the
 * default Index view, with no model and nothing placed in ViewBag.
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
    public class DocumentosController : BaseController
    {
        public ActionResult Index()
        {
            InitControllers();

            return View();
        }
    }
}
