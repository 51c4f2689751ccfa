/*
 * Serves the CuentaAgencia page through a single GET action that runs the setup inherited from
 * BaseController and then renders a view.
 */
using NLog;
using System.Web;
using System.Web.Mvc;
using ZENVEFEN.Zenrolix.ModuloMantenimiento;
using System.Security.Principal;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class CuentaAgenciaController : BaseController
    {
        /// <summary>
        /// GET: CuentaAgencia
        /// </summary>
        /// <returns>CuentaAgencia</returns>        
        public ActionResult CuentaAgencia()
        {
            // The inherited setup is called before the view is returned, so it has already run
            // when rendering starts.
            InitControllers();
            // The view is found by naming convention as CuentaAgencia/CuentaAgencia, and no model
            // is passed to it.
            return View();
        }

    }
}
