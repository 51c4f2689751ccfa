/*
 * Web API actions that list, insert, edit and enable or disable TipoFuenteIngreso rows. Each
 * action opens and disposes its own PrendarioContext, so calls share only the static logger and
 * the IDLogger prefix. Write actions report their outcome as the text of
 * TipoCodigoRespuesta.EXITOSO or ERROR instead of throwing, logging any exception first. The read
 * action returns the rows as entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using NLog;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using System.Web.Http.Results;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class TipoFuenteIngresoAPIController : ApiController
    {
        private string _IDLogger;

        /// <summary>
        /// The setter stores a log prefix, e.g. setting "42" stores "INCIDENT 42|"; until it is set
        /// the getter returns null, which String.Format writes as empty text.
        /// </summary>
        public String IDLogger
        {
            get { return _IDLogger; }
            set { _IDLogger = String.Format("INCIDENT {0}|", value); }
        }

        private static NLog.Logger logger = NLog.LogManager.GetLogger("TipoFuenteIngresoAPIController");

        [HttpGet]
        public List<TipoFuenteIngreso> ObtenerItemsTipoFuenteIngreso()
        {
            List<TipoFuenteIngreso> lista = null;
            try
            {
                // Starting from an empty list means that if the context or the query fails, the
                // caller gets an empty list, not null.
                lista = new List<TipoFuenteIngreso>();
                using (var ctx = new PrendarioContext())
                {
                    // ToList runs the query while the context is still open, so the returned list
                    // does not depend on the disposed context.
                    lista = ctx.TipoFuenteIngreso.ToList();
                }
            }
            catch (Exception ex)
            {
                // Logs the prefix, the method name, the message and the stack trace, then falls
                // through to return the empty list.
                logger.Error(String.Format("{0} Error {1}=", IDLogger, Utilities.GetCurrentMethodName()) + ex.Message + ex.StackTrace);
            }
            return lista;
        }

        [HttpPost]
        public string toggleStateItemTipoFuenteIngreso(TipoFuenteIngreso model)
        {
            try
            {
                using (var ctx = new PrendarioContext())
                {
                    // Finds the row by IdFuenteIngreso; only Estado is copied from the request,
                    // and its other fields are ignored.
                    var element = ctx.TipoFuenteIngreso.Where(t => t.IdFuenteIngreso == model.IdFuenteIngreso).FirstOrDefault();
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
            // Reached only when no stored row matched the requested id.
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItemTipoFuenteIngreso(TipoFuenteIngreso model)
        {
            try
            {
                using (var ctx = new PrendarioContext())
                {
                    var element = ctx.TipoFuenteIngreso.Where(t => t.IdFuenteIngreso == model.IdFuenteIngreso).FirstOrDefault();
                    if (element != null)
                    {
                        // Only Descripcion changes; Estado keeps its stored value.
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
        public string InsertarItemTipoFuenteIngreso(TipoFuenteIngreso model)
        {
            try
            {
                TipoFuenteIngreso item = new TipoFuenteIngreso();
                using (var ctx = new PrendarioContext())
                {
                    // The key is taken from the caller here; a null key skips the insert and ends
                    // in ERROR.
                    if (model.IdFuenteIngreso !=null)
                    {
                        item.IdFuenteIngreso = model.IdFuenteIngreso;
                        item.Descripcion = model.Descripcion;
                        // New rows always start enabled, whatever Estado the request carried.
                        item.Estado = true;
                        ctx.TipoFuenteIngreso.Add(item);
                        ctx.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                } 
            }
            catch (Exception ex)
            {
                // A failing SaveChanges, for example on an id that already exists, is logged and
                // reported as ERROR.
                logger.Error(String.Format("{0} Error {1}=", IDLogger, Utilities.GetCurrentMethodName()) + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            return TipoCodigoRespuesta.ERROR.ToString();
        }
    }
}
