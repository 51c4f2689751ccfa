/*
 * MVC controller exposing only Index, which calls the inherited InitControllers before returning
 * the view named after the action. No model or ViewBag values are passed.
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
    public class FirmaDocumentosController : BaseController
    {

        public ActionResult Index()
        {
            InitControllers();

            return View();
        }
    }
}
