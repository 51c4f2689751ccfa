/*
 * Exposes Web API actions over the CategoriaVehiculo table of PrendarioContext. One GET lists
 * every row, and three POSTs set the state, set the description, or add a row. Each action opens
 * its own context in a using block, so no tracked entity outlives a call. The POSTs report their
 * outcome as the string form of TipoCodigoRespuesta (EXITOSO or ERROR) instead of an HTTP status.
 * Exceptions are caught, logged with the IDLogger prefix and the current method name, and turned
 * into ERROR or, for the list, an empty result.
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
    public class CategoriaVehiculoAPIController : ApiController
    {
        private static Logger logger = LogManager.GetLogger("CategoriaVehiculoAPIController");
        private string _IDLogger;

        public string IDLogger
        {
            get { return _IDLogger; }
            // The setter stores a formatted prefix rather than the raw value, so setting "42"
            // yields "INCIDENT 42|". Until it is set, the getter returns null and each log line
            // starts with " Error".
            set { _IDLogger = String.Format("INCIDENT {0}|", value); }
        }

        #region Web API
        [HttpGet]
        public List<CategoriaVehiculo> ObtenerItems()
        {
            List<CategoriaVehiculo> items = null;

            try
            {
                // The list is assigned before the query runs, so a failure while opening the
                // context or reading returns an empty list rather than null.
                items = new List<CategoriaVehiculo>();
                using (var db = new PrendarioContext())
                {
                    items = db.CategoriaVehiculo.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return items;
        }

        [HttpPost]
        public string toggleStateItem(CategoriaVehiculo model)
        {
            try
            {

                using (var db = new PrendarioContext())
                {
                    // The row is looked up by id. An id with no match gives null, and the method
                    // falls through to ERROR.
                    CategoriaVehiculo item = db.CategoriaVehiculo.Where(t => t.IdCategoriaVehiculo == model.IdCategoriaVehiculo).FirstOrDefault();

                    if (item != null)
                    {
                        // Only Estado is copied from the request. The request's value is written
                        // as sent, not inverted, and all other columns keep their stored values.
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
        public string ModificarItem(CategoriaVehiculo model)
        {
            try
            {

                using (var db = new PrendarioContext())
                {
                    CategoriaVehiculo item = db.CategoriaVehiculo.Where(t => t.IdCategoriaVehiculo == model.IdCategoriaVehiculo).FirstOrDefault();

                    if (item != null)
                    {
                        // Only Descripcion is copied, and Estado stays as stored.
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

            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string InsertarItem(CategoriaVehiculo model)
        {
            CategoriaVehiculo item = null;

            try
            {
                item = new CategoriaVehiculo();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // The cast to int? makes Max return null on an empty table instead of
                    // throwing. For example, ids 1, 2 and 5 give 5 and the new row gets 6, while
                    // an empty table gives null, then 0, then 1.
                    var xmaxidSucursal = db.CategoriaVehiculo.Max(t => (int?)t.IdCategoriaVehiculo);
                    var xidSucursal = xmaxidSucursal == null ? 0 : Convert.ToInt32(xmaxidSucursal);

                    //El ID sera el valor maximo de todos los ID +1
                    item.IdCategoriaVehiculo = xidSucursal + 1;

                    item.Descripcion = model.Descripcion;
                    // Any id or Estado sent in the request is ignored.
                    item.Estado = true;//activo por defecto

                    db.CategoriaVehiculo.Add(item);
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }

            // This line is reached only after SaveChanges has succeeded.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
        #endregion
    }
}
