using NLog;
using System.Web;
using System.Web.Mvc;
using ZENVEFEN.Zenrolix.Administracion;
using ZENVEFEN.Zenrolix.Administracion.AdministracionDAOImp;
using ZENVEFEN.Zenrolix.ModuloMantenimiento;
using ZENVEFEN.Zenrolix.Util;
using System.Security.Principal;
using ZENVEFEN.Zenrolix.Login;
using ZENVEFEN.Zenrolix.Login.LoginDAOImp;
using Ultimus.Security;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    /// <summary>
    /// Page controller for vehicle model years; only the GET action is defined here.
    /// </summary>
    public class AnnoVehiculoController : BaseController
    {
        /// <summary>
        /// GET: AnnoVehiculo
        /// </summary>
        /// <returns>AnnoVehiculo</returns>        
        public ActionResult AnnoVehiculo()
        {
            // Runs the shared setup first, as every page in this module does before it is shown.
            InitControllers();
            return View();
        }
    }
}
