/*
 * Returns only the maintenance catalog entries whose Estado is true, so a client can list the
 * catalogs it can open. It follows the pattern of the other controllers: one PrendarioContext per
 * call, and errors logged with the IDLogger prefix. A failed query yields an empty list rather
 * than an exception.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class MantenimientoAPIController : ApiController
    {
        private static Logger logger = LogManager.GetLogger("ProgramaCrediticioAPIController");
        private string _IDLogger;
        public string IDLogger
        {
            get { return _IDLogger; }
            set
            {
                // Wraps the value as "INCIDENT <value>|" before storing it.
                _IDLogger = string.Format("INCIDENT {0}|", value);
            }
        }

        [HttpGet]
        public List<MantenimientoCatalogos> ObtenerMantenimientoCatalogos()
        {
            List<MantenimientoCatalogos> itemsMantenimientoCatalogos = null;
            List<Campanna> itemsCampannas = null;
            try
            {
                itemsMantenimientoCatalogos = new List<MantenimientoCatalogos>();
                itemsCampannas = new List<Campanna>();
                using (var context = new PrendarioContext())
                {
                    // The active filter runs in the database query, so disabled entries never
                    // reach the client. ToList loads the rows before disposal.
                    itemsMantenimientoCatalogos = context.MantenimientoCatalogos.Where(m => m.Estado == true).ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return itemsMantenimientoCatalogos;
        }
    }
}
