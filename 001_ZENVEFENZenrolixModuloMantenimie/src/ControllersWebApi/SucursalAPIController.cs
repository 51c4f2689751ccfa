/*
 * Handles Web API reads and writes for the Sucursal table. A GET returns all rows, and POSTs
 * update Estado, update Descripcion, or insert a row whose id is one above the current maximum.
 * Each action uses a PrendarioContext scoped to that call. The writes answer with the string
 * "EXITOSO" or "ERROR" from TipoCodigoRespuesta, and every caught exception is written to the
 * shared static logger with the IDLogger prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using NLog;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class SucursalAPIController : ApiController
    {
        private static Logger logger = LogManager.GetLogger("SucursalAPIController");
        private string _IDLogger;

        public string IDLogger
        {
            get { return _IDLogger; }
            // Stores "INCIDENT {value}|", so "3" becomes "INCIDENT 3|". When it is not set, the
            // getter gives null.
            set { _IDLogger = String.Format("INCIDENT {0}|", value); }
        }

        #region Web API
        [HttpGet]
        public List<Sucursal> ObtenerItems()
        {
            List<Sucursal> items = null;

            try
            {
                // A failure while reading leaves this empty list as the response.
                items = new List<Sucursal>();
                using (var db = new PrendarioContext())
                {
                    items = db.Sucursal.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return items;
        }

        [HttpPost]
        public string toggleStateItem(Sucursal model)
        {
            try
            {

                using (var db = new PrendarioContext())
                {
                    // When no Sucursal matches, item is null and the action ends with ERROR after
                    // the using block.
                    Sucursal item = db.Sucursal.Where(t => t.IdSucursal == model.IdSucursal).FirstOrDefault();

                    if (item != null)
                    {
                        // The posted Estado overwrites the stored one as is, and other fields are
                        // kept.
                        item.Estado = model.Estado;

                        db.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }

            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItem(Sucursal model)
        {
            try
            {

                using (var db = new PrendarioContext())
                {
                    Sucursal item = db.Sucursal.Where(t => t.IdSucursal == model.IdSucursal).FirstOrDefault();

                    if (item != null)
                    {
                        // Only the description is updated, and Estado is kept.
                        item.Descripcion = model.Descripcion;
                        
                        db.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }

            // The fall-through ERROR covers an id that matches no row.
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string InsertarItem(Sucursal model)
        {
            Sucursal item = null;

            try
            {
                item = new Sucursal();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // With no rows, the int? cast makes Max return null and the new id becomes 1.
                    // With ids 1 to 4, it becomes 5.
                    var xmaxidSucursal = db.Sucursal.Max(t => (int?)t.IdSucursal);
                    var xidSucursal = xmaxidSucursal == null ? 0 : Convert.ToInt32(xmaxidSucursal);

                    //El ID sera el valor maximo de todos los ID +1
                    item.IdSucursal = xidSucursal + 1;

                    item.Descripcion = model.Descripcion;
                    // A new Sucursal is always active, and any posted Estado or id is not used.
                    item.Estado = true;//activo por defecto

                    db.Sucursal.Add(item);
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }

            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
        #endregion
    }
}
