/*
 * Provides Web API list, state, description and insert actions for the Profesion table. Each call
 * opens and disposes its own PrendarioContext. Results of the write actions are the text of
 * TipoCodigoRespuesta.EXITOSO or ERROR, and any exception is logged through the static logger,
 * prefixed with IDLogger and the method name. Profesion ids are strings holding numbers, so the
 * insert derives the next id numerically and stores it back as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using NLog;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class ProfesionAPIController : ApiController
    {
        private static Logger logger = LogManager.GetLogger("ProfesionAPIController");
        private string _IDLogger;

        public string IDLogger
        {
            get { return _IDLogger; }
            // For example, assigning "15" stores "INCIDENT 15|". An unset value leaves the prefix
            // null in the log lines.
            set { _IDLogger = String.Format("INCIDENT {0}|", value); }
        }

        #region Web API
        [HttpGet]
        public List<Profesion> ObtenerItems()
        {
            List<Profesion> items = null;

            try
            {
                // Because this empty list is set first, an exception during the read returns an
                // empty list and not null.
                items = new List<Profesion>();
                using (var db = new PrendarioContext())
                {
                    items = db.Profesion.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return items;
        }

        [HttpPost]
        public string toggleStateItem(Profesion model)
        {
            try
            {

                using (var db = new PrendarioContext())
                {
                    // Ids are matched as strings, so "07" does not find a row stored as "7".
                    Profesion item = db.Profesion.Where(t => t.IdProfesion == model.IdProfesion).FirstOrDefault();

                    if (item != null)
                    {
                        // The posted Estado is stored as given, and Descripcion keeps its stored
                        // value.
                        item.Estado = model.Estado;

                        db.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }

            // This ERROR means no Profesion matched the posted id.
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItem(Profesion model)
        {
            try
            {

                using (var db = new PrendarioContext())
                {
                    Profesion item = db.Profesion.Where(t => t.IdProfesion == model.IdProfesion).FirstOrDefault();

                    if (item != null)
                    {
                        // Estado is left unchanged, so only the text is edited here.
                        item.Descripcion = model.Descripcion;
                        
                        db.SaveChanges();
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
        public string InsertarItem(Profesion model)
        {
            Profesion item = null;

            try
            {
                item = new Profesion();

                // Every stored id is read into memory before the maximum is computed, so this step
                // costs grows with the size of the table.
                using (PrendarioContext db = new PrendarioContext())
                {
                    // The numeric maximum is taken so "10" outranks "9"; a string maximum would
                    // pick "9" and try 10 again after a 10 exists. LINQ to Entities cannot
                    // translate int.Parse, so the ids are read first and parsed in memory.
                    int? xmaxidSucursal = db.Profesion.Select(t => t.IdProfesion).ToList().Max(t => (int?)int.Parse(t));
                    // An empty table gives null and then 0, so the first id is "1". If any stored
                    // id is not a whole number, int.Parse throws and the method returns ERROR
                    // without inserting.
                    var xidSucursal = xmaxidSucursal == null ? 0 : Convert.ToInt32(xmaxidSucursal);

                    //El ID sera el valor maximo de todos los ID +1
                    item.IdProfesion = (xidSucursal+1).ToString();

                    item.Descripcion = model.Descripcion;
                    // The request's Estado and id are ignored, and a new row is always active.
                    item.Estado = true;//activo por defecto

                    db.Profesion.Add(item);
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }

            // EXITOSO is returned only when SaveChanges completes without an exception.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
        #endregion
    }
}
