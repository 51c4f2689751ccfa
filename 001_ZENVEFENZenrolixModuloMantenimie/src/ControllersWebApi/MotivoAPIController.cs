/*
 * Manages the reason catalog (Motivo), where each row points to a reason type (TipoMotivo) through
 * IdTipoMotivo, plus a read-only list of those types. The list, toggle, edit and insert actions
 * follow the per-request PrendarioContext pattern of the other catalog controllers. They return
 * EXITOSO or ERROR as strings and log exceptions with the IDLogger prefix. The type list supplies
 * the IdTipoMotivo values that edit and insert requests send.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class MotivoAPIController : ApiController
    {
        /// <summary>
        /// Static, so all controller instances write through this one logger.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("MotivoAPIController");
        private string _IDLogger;
        public string IDLogger
        {
            get { return _IDLogger; }
            // Setting "12" stores "INCIDENT 12|", which is placed before every error message.
            set
            {
                _IDLogger = string.Format("INCIDENT {0}|", value);
            }
        }

        [HttpGet]
        public List<Motivo> ObtenerItems()
        {
            List<Motivo> items = null;
            try
            {
                // Set before the context exists, so a failed query still returns an empty list,
                // not null.
                items = new List<Motivo>();
                using (var context = new PrendarioContext())
                {
                    // Include fetches each reason's TipoMotivo in the same query. The navigation
                    // property is then already filled when the response is built after the context
                    // is disposed, where a lazy load could not run.
                    items = context.Motivo.Include(p => p.TipoMotivo).ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }
            return items;
        }

        [HttpPost]
        public string toggleStateItem(Motivo model)
        {
            try
            {
                using (var context = new PrendarioContext())
                {
                    // Matched on IdMotivo alone. Only Estado is copied across.
                    var item = context.Motivo.Where(t => t.IdMotivo == model.IdMotivo).FirstOrDefault();
                    if (item != null)
                    {
                        item.Estado = model.Estado;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    // A missing id returns ERROR without a log entry.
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
        public string ModificarItem(Motivo model)
        {
            try
            {
                using (var context = new PrendarioContext())
                {
                    var item = context.Motivo.Where(t => t.IdMotivo == model.IdMotivo).FirstOrDefault();
                    if (item != null)
                    {
                        item.Descripcion = model.Descripcion;
                        // Both fields are overwritten from the posted model, so the caller must
                        // send the current type as well as the new description.
                        item.IdTipoMotivo = model.IdTipoMotivo;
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
        public string InsertarItem(Motivo model)
        {
            try
            {
                Motivo modelInsert = new Motivo();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // With the int? cast, Max returns null for an empty table, giving id 1. With
                    // ids 3 and 4 present, the new id is 5.
                    int? newId = context.Motivo.Max(t => (int?)t.IdMotivo);
                    int Id = newId == null ? 0 : Convert.ToInt32(newId);
                    modelInsert.IdMotivo = Id + 1;
                    modelInsert.Descripcion = model.Descripcion;
                    modelInsert.IdTipoMotivo = model.IdTipoMotivo;
                    // New reasons always start active, whatever the request says.
                    modelInsert.Estado = true;
                    context.Motivo.Add(modelInsert);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                // Returning here means EXITOSO below is sent only after SaveChanges succeeds.
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        [HttpGet]
        public List<TipoMotivo> ObtenerItemsTipoMotivo()
        {
            List<TipoMotivo> items = null;
            try
            {
                items = new List<TipoMotivo>();
                using (var context = new PrendarioContext())
                {
                    // Every reason type is returned, with no Estado filter and no related data.
                    items = context.TipoMotivo.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }
            return items;
        }

    }
}
