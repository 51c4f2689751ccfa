/*
 * Serves the Excepciones catalog over Web API: one GET returns every row, and three POSTs set
 * Estado, replace Descripcion, or add a row. Each action opens its own PrendarioContext in a using
 * block, so no entity or connection is shared between calls. Each write is committed by its own
 * SaveChanges. Write actions answer with the text of a TipoCodigoRespuesta value rather than an
 * HTTP error status. Caught exceptions are logged through the shared static logger and become the
 * ERROR text, or an empty list for the read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using NLog;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class ExcepcionesAPIController : ApiController
    {
        #region Logger
        private string _IDLogger;
        /// <summary>
        /// The setter stores the value wrapped as "INCIDENT {value}|", and the getter returns that
        /// wrapped text. While unset it stays null, which string interpolation writes as nothing in
        /// the log lines below.
        /// </summary>
        public string IDLogger { get { return _IDLogger; } set { _IDLogger = $"INCIDENT {value}|"; } }
        /// <summary>
        /// Static, so one logger named after this controller serves every instance of it.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("ExcepcionesAPIController");
        #endregion

        /// <summary>
        /// Metodo para obtener las excepciones
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public List<Excepciones> ObtenerItems()
        {
            List<Excepciones> listadoRespuesta = null;
            try
            {
                // The list exists before the query runs, so if the query throws, the caller
                // receives this empty list rather than null.
                listadoRespuesta = new List<Excepciones>();
                using (var objContext = new PrendarioContext())
                {
                    // ToList runs the query while the context is open, so the returned entities
                    // are already loaded when the using block disposes it.
                    listadoRespuesta = objContext.Excepciones.ToList();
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
        public string toggleStateItem(Excepciones model)
        {
            try
            {
                using (var objContext = new PrendarioContext())
                {
                    // The lookup is by key only. An unknown id gives null and the ERROR answer
                    // below, not an exception.
                    var item = objContext.Excepciones.Where(t => t.IdExcepcion == model.IdExcepcion).FirstOrDefault();
                    if (item != null)
                    {
                        // The posted Estado is copied as sent, not inverted, so the caller chooses
                        // the resulting state.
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
        /// Metodo para modificar la descripcion de la excepcion
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public string ModificarItem(Excepciones model)
        {

            try
            {
                using (var objContext = new PrendarioContext())
                {
                    var item = objContext.Excepciones.Where(t => t.IdExcepcion == model.IdExcepcion).FirstOrDefault();
                    if (item != null)
                    {
                        // Only Descripcion is taken from the model; its Estado is ignored here.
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
        /// Metodo para insertar una nueva excepcion
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public string InsertarItem(Excepciones model)
        {
            try
            {
                Excepciones objExcepciones = new Excepciones();
                using (PrendarioContext objContext = new PrendarioContext())
                {
                    // Projecting to int? makes Max return null on an empty table instead of
                    // throwing, and the next line maps that null to 0.
                    var lastId = objContext.Excepciones.Max(t => (int?)t.IdExcepcion);
                    int identificador = lastId == null ? 0 : Convert.ToInt32(lastId);
                    // The new key is the highest existing one plus one, ignoring gaps. For
                    // example, ids 1, 2 and 5 give 6, and an empty table gives 1.
                    objExcepciones.IdExcepcion = identificador + 1;
                    objExcepciones.Descripcion = model.Descripcion;
                    // New rows start active whatever Estado was posted, so Descripcion is the only
                    // value read from the model.
                    objExcepciones.Estado = true;
                    objContext.Excepciones.Add(objExcepciones);
                    objContext.SaveChanges();
                }
            }
            catch (Exception e)
            {
                logger.Error($"{IDLogger} Error {Utilities.GetCurrentMethodName()}={e.Message}{e.StackTrace}");
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // Reached only when SaveChanges returned without throwing, so EXITOSO means the row
            // was stored.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
    }
}
