/*
 * Manages the TipoCuenta catalog through Web API: a GET lists all account types, and three POSTs
 * set Estado, change Descripcion, or add a type. Each call opens and disposes its own
 * PrendarioContext. Each change is saved with a single SaveChanges inside the same using block.
 * Writes answer with the text of a TipoCodigoRespuesta value. Any exception is logged with the
 * incident-prefixed message and mapped to ERROR, while the read returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using NLog;
using System.Net.Http.Headers;
using System.Net.Http;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class TipoCuentaAPIController : ApiController
    {
        #region Logger
        private string _IDLogger;
        /// <summary>
        /// The stored text becomes "INCIDENT {value}|". Until something assigns it, the property is
        /// null and contributes an empty string to each log line.
        /// </summary>
        public string IDLogger { get { return _IDLogger; } set { _IDLogger = $"INCIDENT {value}|"; } }
        /// <summary>
        /// A single static logger shared by every controller instance.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("TipoCuentaAPIController");
        #endregion

        /// <summary>
        /// Metodo para obtener los tipos de cuenta
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public List<TipoCuenta> ObtenerItems()
        {
            List<TipoCuenta> listadoRespuesta = null;
            try
            {
                // Created first so that, when the query fails, an empty list instead of null is
                // returned.
                listadoRespuesta = new List<TipoCuenta>();
                using (var objContext = new PrendarioContext())
                {
                    listadoRespuesta = objContext.TipoCuenta.ToList();
                }
            }
            catch(Exception e)
            {
                logger.Error($"{IDLogger} Error {Utilities.GetCurrentMethodName()}={e.Message}{e.StackTrace}");
            }
            return listadoRespuesta;
        }
        /// <summary>
        /// Metodo que cambia el estado del registro
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public string toggleStateItem(TipoCuenta model)
        {
            try
            {
                using (var objContext = new PrendarioContext())
                {
                    // An id that matches nothing returns null, which leads to the ERROR string
                    // rather than a thrown exception.
                    var item = objContext.TipoCuenta.Where(t => t.IdTipoCuenta == model.IdTipoCuenta).FirstOrDefault();
                    if (item != null)
                    {
                        // The client's Estado value is stored as given; the server does not negate
                        // the current value.
                        item.Estado = model.Estado;
                        objContext.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    else
                    {
                        return TipoCodigoRespuesta.ERROR.ToString();
                    }
                }
            }
            catch(Exception e)
            {
                logger.Error($"{IDLogger} Error {Utilities.GetCurrentMethodName()}={e.Message}{e.StackTrace}");
                return TipoCodigoRespuesta.ERROR.ToString();
            }
        }
        /// <summary>
        /// Metodo para modificar la descripcion del tipo de cuenta
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public string ModificarItem(TipoCuenta model)
        {

            try
            {
                using (var objContext = new PrendarioContext())
                {
                    var item = objContext.TipoCuenta.Where(t => t.IdTipoCuenta == model.IdTipoCuenta).FirstOrDefault();
                    if (item != null)
                    {
                        // Descripcion is the only field updated; the posted Estado has no effect
                        // here.
                        item.Descripcion = model.Descripcion;
                        objContext.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    else
                    {
                        return TipoCodigoRespuesta.ERROR.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error($"{IDLogger} Error {Utilities.GetCurrentMethodName()}={e.Message}{e.StackTrace}");
                return TipoCodigoRespuesta.ERROR.ToString();
            }
        }
        /// <summary>
        /// Metodo para insertar un nuevo tipo de cuenta
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public string InsertarItem(TipoCuenta model)
        {
            try
            {
                TipoCuenta objTipoCuenta = new TipoCuenta();
                using (PrendarioContext objContext = new PrendarioContext())
                {
                    // The nullable cast lets Max return null on an empty table instead of
                    // throwing, which the next line turns into 0.
                    var lastId = objContext.TipoCuenta.Max(t => (int?)t.IdTipoCuenta);
                    int identificador = lastId == null ? 0 : Convert.ToInt32(lastId);
                    // Key is highest plus one: existing ids 1 and 4 produce 5, and an empty table
                    // produces 1.
                    objTipoCuenta.IdTipoCuenta = identificador + 1;
                    objTipoCuenta.Descripcion = model.Descripcion;
                    // New account types are always created active, and only Descripcion comes from
                    // the request.
                    objTipoCuenta.Estado = true;
                    objContext.TipoCuenta.Add(objTipoCuenta);
                    objContext.SaveChanges();
                }
            }
            catch (Exception e)
            {
                logger.Error($"{IDLogger} Error {Utilities.GetCurrentMethodName()}={e.Message}{e.StackTrace}");
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // Returned only after SaveChanges succeeded inside the try.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
    }
}
