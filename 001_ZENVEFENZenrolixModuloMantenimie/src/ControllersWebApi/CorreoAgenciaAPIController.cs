/*
 * Serves Web API actions to list, add, edit and switch the Estado flag of CorreoAgencia email
 * entries, each tied to a SubAgenciaVehiculo. Two lookups let a client pick an AgenciaVehiculo and
 * then its sub-agencies. Every action opens and disposes its own PrendarioContext, so calls share
 * no tracked state. Writes answer with the string form of TipoCodigoRespuesta, EXITOSO or ERROR.
 * Reads log any exception and return a list regardless. Logging goes through a static NLog logger
 * with the IDLogger prefix.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class CorreoAgenciaAPIController : ApiController
    {
        private static Logger logger = LogManager.GetLogger("CorreoAgenciaAPIController");

        string _IDLogger;

        /// <summary>
        /// Setting "7" stores "INCIDENT 7|", the tag put in front of every error line this
        /// controller writes. If it is left unset, the null adds nothing to the message.
        /// </summary>
        public string IDLogger
        {
            set { _IDLogger = "INCIDENT " + value + "|"; }
            get { return _IDLogger; }
        }

        [HttpGet]
        public List<CorreoAgencia> ObtenerItems()
        {
            List<CorreoAgencia> lResults = null;

            try
            {
                // Assigned before the context opens, so a failed query still returns an empty list
                // rather than null. Callers cannot tell an error from having no data.
                lResults = new List<CorreoAgencia>();

                using (PrendarioContext context = new PrendarioContext())
                {
                    // The lambda form of Include loads the linked SubAgenciaVehiculo in the same
                    // query, so it is still available after the context is disposed.
                    lResults = context.CorreoAgencia.Include(x => x.SubAgenciaVehiculo).ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return lResults;
        }

        [HttpPost]
        public string toggleStateItem(CorreoAgencia model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Looks up the entry by IdCorreoAgencia; only Estado is taken from the model.
                    CorreoAgencia entity = context.CorreoAgencia.Where(t => t.IdCorreoAgencia == model.IdCorreoAgencia).FirstOrDefault();

                    if (entity != null)
                    {
                        entity.Estado = model.Estado;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // A missing row falls through to here, giving the same ERROR result as an exception.
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItem(CorreoAgencia model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    CorreoAgencia entity = context.CorreoAgencia.Where(t => t.IdCorreoAgencia == model.IdCorreoAgencia).FirstOrDefault();

                    if (entity != null)
                    {
                        // Only the address and the sub-agency link are updated. The key and Estado
                        // keep their stored values.
                        entity.Email = model.Email;
                        entity.IdSubAgenciaVehiculo = model.IdSubAgenciaVehiculo;
                        context.SaveChanges();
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
        public string InsertarItem(CorreoAgencia model)
        {
            try
            {
                CorreoAgencia entity = new CorreoAgencia();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // The new key is the current maximum plus one. Casting to int? lets Max yield
                    // null on an empty table, which maps to 0 and so gives a first id of 1. If the
                    // highest id is 12, the new entry gets 13.
                    int? IdCorreoAgencia = context.CorreoAgencia.Max(t => (int?)t.IdCorreoAgencia);
                    int id = IdCorreoAgencia == null ? 0 : Convert.ToInt32(IdCorreoAgencia);

                    entity.IdCorreoAgencia = id + 1;
                    entity.Email = model.Email;
                    entity.IdSubAgenciaVehiculo = model.IdSubAgenciaVehiculo;
                    // New entries are always created active; model.Estado is not read.
                    entity.Estado = true;
                    context.CorreoAgencia.Add(entity);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // EXITOSO is returned only once SaveChanges has completed without throwing.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        [HttpGet]
        public List<AgenciaVehiculo> ObtenerItemsAgenciaVehiculo()
        {
            List<AgenciaVehiculo> lResults = null;

            try
            {
                lResults = new List<AgenciaVehiculo>();

                using (PrendarioContext context = new PrendarioContext())
                {
                    // Returns all agencies, unfiltered. An agency's IdAgenciaVehiculo is the
                    // argument ObtenerItemsSubAgenciaVehiculo takes to list that agency's
                    // sub-agencies.
                    lResults = context.AgenciaVehiculo.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return lResults;
        }

        [HttpGet]
        public List<SubAgenciaVehiculo> ObtenerItemsSubAgenciaVehiculo(int IdAgenciaVehiculo)
        {
            List<SubAgenciaVehiculo> lResults = null;

            try
            {
                lResults = new List<SubAgenciaVehiculo>();

                using (PrendarioContext context = new PrendarioContext())
                {
                    // Keeps only sub-agencies whose IdAgenciaVehiculo equals the argument. An id
                    // with no matches gives an empty list, the same result as a failed query.
                    lResults = context.SubAgenciaVehiculo.Where(x => x.IdAgenciaVehiculo == IdAgenciaVehiculo).ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return lResults;
        }
    }
}
