/*
 * Web API actions to list, add, rename and switch the Estado of TipoVehiculo rows. Every action
 * creates its own PrendarioContext inside a using block, so no context or tracked entity carries
 * over between requests. Write actions answer with the text of TipoCodigoRespuesta.EXITOSO or
 * ERROR and log exceptions instead of letting them escape. Inserts compute the next id themselves
 * from the current maximum.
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
    public class TipoVehiculoAPIController : ApiController
    {
        private string _IDLogger;

        /// <summary>
        /// Setting the value stores it wrapped as "INCIDENT value|", e.g. "15" becomes "INCIDENT
        /// 15|"; unset, it is null and prints as nothing in the log line.
        /// </summary>
        public String IDLogger
        {
            get { return _IDLogger; }
            set { _IDLogger = String.Format("INCIDENT {0}|", value); }
        }

        private static NLog.Logger logger = NLog.LogManager.GetLogger("TipoVehiculoAPIController");

        [HttpGet]
        public List<TipoVehiculo> ObtenerItemsTipoVehiculo()
        {
            List<TipoVehiculo> lista = null;
            try
            {
                // A failure after this point leaves the empty list in place, so errors surface as
                // an empty result.
                lista = new List<TipoVehiculo>();
                using (var ctx = new PrendarioContext())
                {
                    // The rows are materialized before the context is disposed at the end of the
                    // using block.
                    lista = ctx.TipoVehiculo.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("{0} Error {1}=", IDLogger, Utilities.GetCurrentMethodName()) + ex.Message + ex.StackTrace);
            }
            return lista;
        }

        [HttpPost]
        public string toggleStateItemTipoVehiculo(TipoVehiculo model)
        {
            try
            {
                using (var ctx = new PrendarioContext())
                {
                    // Matches on IdTipoVehiculo and copies only Estado from the request model.
                    var element = ctx.TipoVehiculo.Where(t => t.IdTipoVehiculo == model.IdTipoVehiculo).FirstOrDefault();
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
            // Returned when the id matched no stored row.
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItemTipoVehiculo(TipoVehiculo model)
        {
            try
            {
                using (var ctx = new PrendarioContext())
                {
                    var element = ctx.TipoVehiculo.Where(t => t.IdTipoVehiculo == model.IdTipoVehiculo).FirstOrDefault();
                    if (element != null)
                    {
                        // Only the description is overwritten; the enabled state is left as
                        // stored.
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
        public string InsertarItemTipoVehiculo(TipoVehiculo model)
        {
            try
            {
                TipoVehiculo item = new TipoVehiculo();
                using (var ctx = new PrendarioContext())
                {
                    // Casting to int? makes Max yield null on an empty table instead of throwing,
                    // so the first row gets id 1; with a current maximum of 7 the new row gets 8.
                    int? maximoID = ctx.TipoVehiculo.Max(t => (int?)t.IdTipoVehiculo);
                    int mdato = (maximoID == null) ? 0 : Convert.ToInt32(maximoID);
                    item.IdTipoVehiculo = mdato + 1;
                    item.Descripcion = model.Descripcion;
                    // New rows always start enabled, and any id sent by the caller is ignored.
                    item.Estado = true;
                    ctx.TipoVehiculo.Add(item);
                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("{0} Error {1}=", IDLogger, Utilities.GetCurrentMethodName()) + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // Success is returned only after the using block finishes without an exception.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
    }

}
