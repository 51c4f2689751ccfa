using System;
using System.Web;
using System.Web.Mvc;
using ZENVEFEN.Zenrolix.PrestamoAutos.Models;
using ZENVEFEN.Zenrolix.PrestamoAutos.Models.OOBManager;
using ZENVEFEN.Zenrolix.PrestamoAutos.Models.Validaciones;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrendarioModel.PA;
using ZENVEFEN.Zenrolix.PrendarioModel;
using Ultimus.Interfaces;
using Ultimus.Interfaces.UltimusForm;
using System.Net.Mail;
using System.Web.Configuration;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario_Extension;
using ZENVEFEN.Zenrolix.PrestamoAutos.Models.Validaciones.General;
using ZENVEFEN.Zenrolix.PrestamoAutos.Models.Validaciones.Firma2;
using System.Xml.Serialization;
using Ultimus.Utilitarios;
using System.Data.SqlClient;
using ZENVEFEN.Zenrolix.PrestamoAutos.Services;
using ZENVEFEN.Zenrolix.PrestamoAutos.Models.Services;
using System.Data.SqlTypes;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Controllers
{
    /// <summary>
    /// Screen controller for the operation creation step; the action initialises the shared base
    /// controller state and returns the view, taking no parameters and reading nothing from the
    /// request.
    /// </summary>
    public class CreaOperacionController : BaseController
    {

        public ActionResult Index()
        {
            // Must run before View() so the base controller state the view relies on is already
            // set.
            InitControllers();

            return View();
        }
    }
}
