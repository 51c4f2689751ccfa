/*
 * Web API maintenance of the CondicionesFormalizacion table: listing every row, setting a row's
 * Estado, editing its Descripcion and inserting a row with the next free id. Each call opens and
 * disposes its own PrendarioContext, and writes report TipoCodigoRespuesta.EXITOSO or ERROR as a
 * string. Failures are logged through a static NLog logger prefixed by IDLogger and never
 * rethrown.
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
    public class CondicionesFormalizacionAPIController : ApiController
    {
        private string _IDLogger;
        public string IDLogger
        {
            get { return _IDLogger; }
            // Stores the given incident wrapped as "INCIDENT value|" for use at the start of log
            // lines.
            set { _IDLogger = String.Format("INCIDENT {0}|", value); }
        }
        private static Logger logger = LogManager.GetLogger("CondicionesFormalizacionAPIController");

        [System.Web.Http.HttpGet]
        public List<CondicionesFormalizacion> ObtenerItems()
        {
            List<CondicionesFormalizacion> model = null;
            try
            {
                // Created before the query so a logged failure still returns an empty list.
                model = new List<CondicionesFormalizacion>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    model = context.CondicionesFormalizacion.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);

            }
            return model;
        }
        [System.Web.Http.HttpPost]
        public string toggleStateItem(CondicionesFormalizacion model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // No matching id skips SaveChanges and ends in the ERROR reply after the try
                    // block.
                    var item = context.CondicionesFormalizacion.Where(t => t.IdCondicionesFormalizacion == model.IdCondicionesFormalizacion).FirstOrDefault();
                    if (item != null)
                    {
                        // The state written is whatever the request carries; nothing here flips
                        // the current value.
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
        public string ModificarItem(CondicionesFormalizacion model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    var item = context.CondicionesFormalizacion.Where(t => t.IdCondicionesFormalizacion == model.IdCondicionesFormalizacion).FirstOrDefault();
                    if (item != null)
                    {
                        // Only the description is replaced; Estado keeps its stored value.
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
        public string InsertarItem(CondicionesFormalizacion model)
        {
            try
            {
                var modelo = new CondicionesFormalizacion();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Casting to int? lets an empty table yield null and start numbering at 1;
                    // otherwise the new id is the current maximum plus one.
                    var maximo = context.CondicionesFormalizacion.Max(t => (int?)t.IdCondicionesFormalizacion);
                    int max = maximo == null ? 0 : Convert.ToInt32(maximo);
                    modelo.IdCondicionesFormalizacion = max + 1;
                    modelo.Descripcion = model.Descripcion;
                    // New conditions always start enabled, whatever Estado the request held.
                    modelo.Estado = true;
                    context.CondicionesFormalizacion.Add(modelo);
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
