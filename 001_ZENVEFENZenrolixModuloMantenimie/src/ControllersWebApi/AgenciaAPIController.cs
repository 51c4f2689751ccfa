/*
 * Web API endpoints for two related lookup tables in PrendarioContext: AgenciaVehiculo rows and
 * the MarcaVehiculo rows tied to an agency by IdAgenciaVehiculo. Each table has a list, a state
 * setter, a description editor and an insert, each opening its own context and saving at once.
 * Writes answer with TipoCodigoRespuesta.EXITOSO or ERROR as text, and any exception is logged
 * through the static NLog logger with the IDLogger prefix instead of reaching the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

using System.Web;

using NLog;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class AgenciaAPIController : ApiController
    {
        private string _IDLogger;
        /// <summary>
        /// The setter stores the value wrapped as a log prefix, so setting 42 yields "INCIDENT
        /// 42|"; until set, the getter returns null and log messages begin with " Error".
        /// </summary>
        public string IDLogger
        {
            get { return _IDLogger; }
            set { _IDLogger = String.Format("INCIDENT {0}|", value); }
        }
        /// <summary>
        /// Static, so shared across requests; entries are written under the name
        /// AgenciaVehiculoAPIController rather than this class name.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("AgenciaVehiculoAPIController");

        [System.Web.Http.HttpGet]
        public List<AgenciaVehiculo> ObtenerItemsAgenciaVehiculo()
        {
            List<AgenciaVehiculo> model = null;
            try
            {
                // Set before the query so a failure returns an empty list, not null, to the
                // caller.
                model = new List<AgenciaVehiculo>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    model = context.AgenciaVehiculo.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);

            }
            return model;
        }
        [System.Web.Http.HttpPost]
        public string toggleStateItemAgenciaVehiculo(AgenciaVehiculo model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Matches on the id alone; a missing row skips the save and falls through to
                    // the ERROR reply below.
                    var item = context.AgenciaVehiculo.Where(t => t.IdAgenciaVehiculo == model.IdAgenciaVehiculo).FirstOrDefault();
                    if (item != null)
                    {
                        // Estado is copied from the request rather than inverted here, so the
                        // client decides the new state.
                        item.Estado = model.Estado;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + e.Message + e.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // Reached when no row has the requested id, giving the same reply as a thrown
            // exception.
            return TipoCodigoRespuesta.ERROR.ToString();
        }
        [System.Web.Http.HttpPost]
        public string ModificarItemAgenciaVehiculo(AgenciaVehiculo model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    var item = context.AgenciaVehiculo.Where(t => t.IdAgenciaVehiculo == model.IdAgenciaVehiculo).FirstOrDefault();
                    if (item != null)
                    {
                        // Only Descripcion is updated; Estado and the id of the stored row stay as
                        // they were.
                        item.Descripcion = model.Descripcion;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + e.Message + e.StackTrace);

                return TipoCodigoRespuesta.ERROR.ToString();

            }
            return TipoCodigoRespuesta.ERROR.ToString();
        }
        [System.Web.Http.HttpPost]
        public string InsertarItemAgenciaVehiculo(AgenciaVehiculo model)
        {
            try
            {
                var modelo = new AgenciaVehiculo();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // The nullable cast makes Max return null on an empty table instead of
                    // throwing, so the first id becomes 1; with a current maximum of 7 the new row
                    // gets 8.
                    var maximo = context.AgenciaVehiculo.Max(t => (int?)t.IdAgenciaVehiculo);
                    int max = maximo == null ? 0 : Convert.ToInt32(maximo);
                    // Ids are assigned here, so any IdAgenciaVehiculo sent by the client is
                    // ignored, and new rows always start with Estado true.
                    modelo.IdAgenciaVehiculo = max + 1;
                    modelo.Descripcion = model.Descripcion;
                    modelo.Estado = true;
                    context.AgenciaVehiculo.Add(modelo);
                    context.SaveChanges();

                }
            }
            catch (Exception e)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + e.Message + e.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // Success is reported only after SaveChanges returned without throwing.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
        //MarcaVehiculo

        [System.Web.Http.HttpGet]
        public List<MarcaVehiculo> ObtenerItemsMarcaVehiculo(Int32 IdAgencia)
        {
            List<MarcaVehiculo> model = null;
            try
            {
                model = new List<MarcaVehiculo>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // IdAgencia binds from the query string; only brands of that agency are
                    // returned, possibly as an empty list.
                    model = context.MarcaVehiculo.Where(m => m.IdAgenciaVehiculo == IdAgencia).ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }
            return model;
        }
        [System.Web.Http.HttpPost]
        public string toggleStateItemMarcaVehiculo(MarcaVehiculo model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Unlike the description edit below, the state change matches on
                    // IdMarcaVehiculo alone, without checking the agency.
                    var item = context.MarcaVehiculo.Where(t => t.IdMarcaVehiculo == model.IdMarcaVehiculo).FirstOrDefault();
                    if (item != null)
                    {
                        item.Estado = model.Estado;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + e.Message + e.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            return TipoCodigoRespuesta.ERROR.ToString();
        }
        [System.Web.Http.HttpPost]
        public string ModificarItemMarcaVehiculo(MarcaVehiculo model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Both ids must match, so a brand is edited only under the agency it belongs
                    // to; a mismatch gives ERROR.
                    var item = context.MarcaVehiculo.Where(t => t.IdMarcaVehiculo == model.IdMarcaVehiculo && t.IdAgenciaVehiculo == model.IdAgenciaVehiculo).FirstOrDefault();
                    if (item != null)
                    {
                        item.Descripcion = model.Descripcion;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + e.Message + e.StackTrace);

                return TipoCodigoRespuesta.ERROR.ToString();

            }
            return TipoCodigoRespuesta.ERROR.ToString();
        }
        [System.Web.Http.HttpPost]
        public string InsertarItemMarcaVehiculo(MarcaVehiculo model)
        {
            try
            {
                var modelo = new MarcaVehiculo();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Ids are numbered across all agencies, since the maximum is taken over the
                    // whole MarcaVehiculo table.
                    var maximo = context.MarcaVehiculo.Max(t => (int?)t.IdMarcaVehiculo);
                    int max = maximo == null ? 0 : Convert.ToInt32(maximo);
                    modelo.IdMarcaVehiculo = max + 1;
                    // The agency link is copied from the request; the id and Estado are set here
                    // regardless of what was sent.
                    modelo.IdAgenciaVehiculo = model.IdAgenciaVehiculo;
                    modelo.Descripcion = model.Descripcion;
                    modelo.Estado = true;
                    context.MarcaVehiculo.Add(modelo);
                    context.SaveChanges();

                }
            }
            catch (Exception e)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + e.Message + e.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
    }
}
