/*
 * Serves the vehicle body catalog (CarroceriaVehiculo) over Web API. One GET returns every row,
 * and three POST actions change a row's Estado, change its Descripcion, or add a new row. Each
 * action opens its own PrendarioContext in a using block, so no tracked entities or open
 * connections carry over between requests. Exceptions never reach the caller: they are written to
 * the NLog logger with the IDLogger prefix. The POST actions then return the ERROR code string,
 * and the GET returns whatever list it holds.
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
    public class CarroceriaVehiculoAPIController : ApiController
    {
        /// <summary>
        /// Static, so every instance of this controller writes through the same logger.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("CarroceriaVehiculoAPIController");
        private string _IDLogger;
        public string IDLogger
        {
            get { return _IDLogger; }
            // The setter wraps the value, so setting "42" stores "INCIDENT 42|". Nothing in this
            // class sets it, so until a caller does, the getter yields null and the log line
            // starts with an empty prefix.
            set
            {
                _IDLogger = string.Format("INCIDENT {0}|", value);
            }
        }

        [HttpGet]
        public List<CarroceriaVehiculo> ObtenerItems()
        {
            List<CarroceriaVehiculo> items = null;
            try
            {
                // Assigned before the context is built, so a failure while connecting or querying
                // leaves an empty list rather than null for the caller.
                items = new List<CarroceriaVehiculo>();
                using (var context = new PrendarioContext())
                {                    
                    // No Estado filter is applied, so inactive rows are listed too. ToList runs
                    // the query before the context is disposed.
                    items = context.CarroceriaVehiculo.ToList();             
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }     
            return items;            
        }
        
        [HttpPost]
        public string toggleStateItem(CarroceriaVehiculo model)
        {
            try
            {
                using (var context = new PrendarioContext())
                {
                    // The row is matched by key only, and of the posted model only Estado is
                    // copied onto it.
                    var item = context.CarroceriaVehiculo.Where(t => t.IdCarroceriaVehiculo == model.IdCarroceriaVehiculo).FirstOrDefault();
                    if (item != null)
                    {
                        item.Estado = model.Estado;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    // An unknown id returns ERROR without logging, so the caller sees the same
                    // answer as for a database failure.
                    return TipoCodigoRespuesta.ERROR.ToString();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItem(CarroceriaVehiculo model)
        {
            try
            {
                using (var context = new PrendarioContext())
                {
                    var item = context.CarroceriaVehiculo.Where(t => t.IdCarroceriaVehiculo == model.IdCarroceriaVehiculo).FirstOrDefault();
                    if (item != null)
                    {
                        item.Descripcion = model.Descripcion;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    return TipoCodigoRespuesta.ERROR.ToString();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string InsertarItem(CarroceriaVehiculo model)
        {
            try
            {
                CarroceriaVehiculo modelInsert = new CarroceriaVehiculo();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // The cast to int? makes Max return null on an empty table instead of
                    // throwing. With ids 1, 2 and 5 the new id is 6; with no rows it is 1.
                    int? newId = context.CarroceriaVehiculo.Max(t => (int?)t.IdCarroceriaVehiculo);
                    int Id = newId == null ? 0 : Convert.ToInt32(newId);
                    modelInsert.IdCarroceriaVehiculo = Id + 1;
                    modelInsert.Descripcion = model.Descripcion;
                    // New rows always start active, whatever Estado the posted model carries.
                    modelInsert.Estado = true;
                    context.CarroceriaVehiculo.Add(modelInsert);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                // EXITOSO is returned below only when SaveChanges finished without throwing.
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
    }
}
