/*
 * Maintains SubAgenciaVehiculo rows, each tied to an AgenciaVehiculo, through Web API actions. Two
 * GETs read data: one lists subagencies together with their parent agency, and one lists all
 * agencies, for example to choose a parent. Three POSTs set Estado, edit description and parent,
 * or add a row. Every action uses a fresh PrendarioContext disposed at the end of its using block.
 * Results are plain response-code strings from TipoCodigoRespuesta. Exceptions are logged with the
 * incident prefix and become ERROR, or an empty list for the reads.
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

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class SubAgenciaAPIController : ApiController
    {
        #region Logger
        private string _IDLogger;
        /// <summary>
        /// The setter wraps the assigned value as "INCIDENT {value}|". If it is never assigned, the
        /// prefix is null and adds nothing to the log messages.
        /// </summary>
        public string IDLogger { get { return _IDLogger; } set { _IDLogger = $"INCIDENT {value}|"; } }
        private static Logger logger = LogManager.GetLogger("SubAgenciaAPIController");
        #endregion

        /// <summary>
        /// Metodo para obtener las subagencias con su agencia
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public List<SubAgenciaVehiculo> ObtenerItems()
        {
            List<SubAgenciaVehiculo> listadoRespuesta = null;
            try
            {
                // Assigned before the context is opened, so a failing query leaves the caller with
                // an empty list instead of null.
                listadoRespuesta = new List<SubAgenciaVehiculo>();
                using (var objContext = new PrendarioContext())
                {
                    // Include loads each parent AgenciaVehiculo in the same query. The context is
                    // disposed right after, so the parent must already be loaded to reach the
                    // caller.
                    listadoRespuesta = objContext.SubAgenciaVehiculo.Include(x => x.AgenciaVehiculo).ToList();                    
                }
            }
            catch (Exception e)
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
        public string toggleStateItem(SubAgenciaVehiculo model)
        {
            try
            {
                using (var objContext = new PrendarioContext())
                {
                    // Matching on the key alone means a missing id yields null and the ERROR reply
                    // rather than an exception.
                    var item = objContext.SubAgenciaVehiculo.Where(t => t.IdSubAgenciaVehiculo == model.IdSubAgenciaVehiculo).FirstOrDefault();
                    if (item != null)
                    {
                        // Estado is set to exactly the value posted, so a caller wanting to
                        // disable a row sends false rather than relying on a flip.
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
            catch (Exception e)
            {
                logger.Error($"{IDLogger} Error {Utilities.GetCurrentMethodName()}={e.Message}{e.StackTrace}");
                return TipoCodigoRespuesta.ERROR.ToString();
            }
        }
        /// <summary>
        /// Metodo para modificar la subagencia
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public string ModificarItem(SubAgenciaVehiculo model)
        {

            try
            {
                using (var objContext = new PrendarioContext())
                {
                    var item = objContext.SubAgenciaVehiculo.Where(t => t.IdSubAgenciaVehiculo == model.IdSubAgenciaVehiculo).FirstOrDefault();
                    if (item != null)
                    {
                        // The row was found by this same id, so the key is written back unchanged.
                        item.IdSubAgenciaVehiculo = model.IdSubAgenciaVehiculo;
                        // Changing IdAgenciaVehiculo moves the subagency under another agency.
                        item.IdAgenciaVehiculo = model.IdAgenciaVehiculo;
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
        /// Metodo para insertar una nueva subagencia
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public string InsertarItem(SubAgenciaVehiculo model)
        {
            try
            {
                SubAgenciaVehiculo objSub = new SubAgenciaVehiculo();
                using (PrendarioContext objContext = new PrendarioContext())
                {
                    // Max over an int? projection gives null for an empty table, so the first row
                    // can be created without an exception.
                    var lastId = objContext.SubAgenciaVehiculo.Max(t => (int?)t.IdSubAgenciaVehiculo);
                    int identificador = lastId == null ? 0 : Convert.ToInt32(lastId);
                    // The new id is the current maximum plus one. With ids 3 and 7 present it is
                    // 8, and with none it is 1.
                    objSub.IdSubAgenciaVehiculo = identificador + 1;
                    objSub.Descripcion = model.Descripcion;
                    objSub.IdAgenciaVehiculo = model.IdAgenciaVehiculo;
                    // Whatever Estado the client posted, a new subagency is stored active; only
                    // Descripcion and IdAgenciaVehiculo come from the model.
                    objSub.Estado = true;
                    objContext.SubAgenciaVehiculo.Add(objSub);
                    objContext.SaveChanges();
                }
            }
            catch (Exception e)
            {
                logger.Error($"{IDLogger} Error {Utilities.GetCurrentMethodName()}={e.Message}{e.StackTrace}");
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // Only reached after SaveChanges completed, so EXITOSO confirms the insert.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        /// <summary>
        /// Metodo para obtener las agencias
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public List<AgenciaVehiculo> ObtenerItemsAgenciaVehiculo()
        {
            List<AgenciaVehiculo> listadoRespuesta = null;
            try
            {
                // Pre-set so the error path returns an empty list of agencies instead of null.
                listadoRespuesta = new List<AgenciaVehiculo>();
                using (var objContext = new PrendarioContext())
                {
                    // Agencies are returned without their subagencies, since no Include is applied
                    // here.
                    listadoRespuesta = objContext.AgenciaVehiculo.ToList();
                }
            }
            catch (Exception e)
            {
                logger.Error($"{IDLogger} Error {Utilities.GetCurrentMethodName()}={e.Message}{e.StackTrace}");
            }
            return listadoRespuesta;
        }
    }
}
