/*
 * Web API actions that read, create, rename and enable or disable UsoVehiculo rows. Each request
 * works on a fresh PrendarioContext that is disposed before the action returns, leaving only the
 * static logger and IDLogger as shared state. Write actions never throw to the caller: they log
 * the exception and return the text of TipoCodigoRespuesta.ERROR, or EXITOSO on success. Insert
 * assigns ids as one more than the highest stored id.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using System.Web.Http.Results;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class UsoVehiculoAPIController : ApiController
    {
        private string _IDLogger;

        /// <summary>
        /// Stores the value as an "INCIDENT value|" prefix for log lines, e.g. "9" gives "INCIDENT
        /// 9|"; before any set it reads as null.
        /// </summary>
        public String IDLogger
        {
            get { return _IDLogger; }
            set { _IDLogger = String.Format("INCIDENT {0}|", value); }
        }

        private static NLog.Logger logger = NLog.LogManager.GetLogger("UsoVehiculoAPIController");

        [HttpGet]
        public List<UsoVehiculo> ObtenerItemsUsoVehiculo()
        {
            List<UsoVehiculo> lista = null;
            try
            {
                // Assigned before the query so that an exception yields an empty list rather than
                // null.
                lista = new List<UsoVehiculo>();
                using (var ctx = new PrendarioContext())
                {
                    // ToList enumerates the query while the context is alive, so the list is
                    // usable after disposal.
                    lista = ctx.UsoVehiculo.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("{0} Error {1}=", IDLogger, Utilities.GetCurrentMethodName()) + ex.Message + ex.StackTrace);
            }
            return lista;
        }

        [HttpPost]
        public string toggleStateItemUsoVehiculo(UsoVehiculo model)
        {
            try
            {
                using (var ctx = new PrendarioContext())
                {
                    // Looks the row up by IdUsoVehiculo; from the request, only Estado is applied.
                    var element = ctx.UsoVehiculo.Where(t => t.IdUsoVehiculo == model.IdUsoVehiculo).FirstOrDefault();
                    if (element != null)
                    {
                        element.Estado = model.Estado;
                        ctx.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("{0} Error {1}=", IDLogger, Utilities.GetCurrentMethodName()) + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // Reached when no row has the requested id.
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItemUsoVehiculo(UsoVehiculo model)
        {
            try
            {
                using (var ctx = new PrendarioContext())
                {
                    var element = ctx.UsoVehiculo.Where(t => t.IdUsoVehiculo == model.IdUsoVehiculo).FirstOrDefault();
                    if (element != null)
                    {
                        // Only Descripcion is changed; Estado stays as stored.
                        element.Descripcion = model.Descripcion;
                        ctx.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("{0} Error {1}=", IDLogger, Utilities.GetCurrentMethodName()) + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string InsertarItemUsoVehiculo(UsoVehiculo model)
        {
            try
            {
                UsoVehiculo item = new UsoVehiculo();
                using (var ctx = new PrendarioContext())
                {
                    // The nullable cast turns an empty table's Max into null, giving id 1 for the
                    // first row; with ids up to 4 the next one is 5.
                    int? maximoID = ctx.UsoVehiculo.Max(t => (int?)t.IdUsoVehiculo);
                    int mdato = (maximoID == null) ? 0 : Convert.ToInt32(maximoID);
                    item.IdUsoVehiculo = mdato + 1;
                    item.Descripcion = model.Descripcion;
                    // Inserted rows always begin enabled, and no id or Estado from the request is
                    // used.
                    item.Estado = true;
                    ctx.UsoVehiculo.Add(item);
                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("{0} Error {1}=", IDLogger, Utilities.GetCurrentMethodName()) + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString(); ;
            }
            // Reached only when the insert and SaveChanges completed without throwing.
            return TipoCodigoRespuesta.EXITOSO.ToString(); ;
        }
    }
}
