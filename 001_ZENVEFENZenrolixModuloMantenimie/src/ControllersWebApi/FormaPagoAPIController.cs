/*
 * Serves list, state-change, description-change and insert actions for the FormaPago table through
 * Web API. Every action creates a fresh PrendarioContext and disposes it before returning, so
 * calls share no entity state. The write actions return "EXITOSO" or "ERROR" as text, taken from
 * TipoCodigoRespuesta. Caught exceptions go to one static NLog logger together with the IDLogger
 * prefix and the method name.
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
    public class FormaPagoAPIController : ApiController
    {
        private static Logger logger = LogManager.GetLogger("FormaPagoAPIController");
        private string _IDLogger;

        public string IDLogger
        {
            get { return _IDLogger; }
            // The value is wrapped as "INCIDENT {value}|", so "7" becomes "INCIDENT 7|". When it
            // is unset, the prefix is null and contributes nothing to the log text.
            set { _IDLogger = String.Format("INCIDENT {0}|", value); }
        }

        #region Web API
        [HttpGet]
        public List<FormaPago> ObtenerItems()
        {
            List<FormaPago> items = null;

            try
            {
                // The empty list set here is what the caller receives if the context or the query
                // throws.
                items = new List<FormaPago>();
                using (var db = new PrendarioContext())
                {
                    items = db.FormaPago.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return items;
        }

        [HttpPost]
        public string toggleStateItem(FormaPago model)
        {
            try
            {

                using (var db = new PrendarioContext())
                {
                    // A null model or an id that matches no row does not update anything, and both
                    // end in ERROR.
                    FormaPago item = db.FormaPago.Where(t => t.IdFormaPago == model.IdFormaPago).FirstOrDefault();

                    if (item != null)
                    {
                        // Estado is replaced with the posted value. Posting the current value
                        // still saves and returns EXITOSO.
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

            // Reached when no FormaPago has the posted id.
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItem(FormaPago model)
        {
            try
            {

                using (var db = new PrendarioContext())
                {
                    FormaPago item = db.FormaPago.Where(t => t.IdFormaPago == model.IdFormaPago).FirstOrDefault();

                    if (item != null)
                    {
                        // Only the description changes, and the active flag is not touched.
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
        public string InsertarItem(FormaPago model)
        {
            FormaPago item = null;

            try
            {
                item = new FormaPago();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // Max over int? yields null when the table has no rows, which becomes 0 below,
                    // so the first id is 1. With existing ids 3 and 8, the next id is 9.
                    var xmaxidSucursal = db.FormaPago.Max(t => (int?)t.IdFormaPago);
                    var xidSucursal = xmaxidSucursal == null ? 0 : Convert.ToInt32(xmaxidSucursal);

                    //El ID sera el valor maximo de todos los ID +1
                    item.IdFormaPago = xidSucursal + 1;

                    item.Descripcion = model.Descripcion;
                    // New rows always start active, whatever Estado the request carries.
                    item.Estado = true;//activo por defecto

                    db.FormaPago.Add(item);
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
