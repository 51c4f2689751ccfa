/*
 * Exposes currency records over Web API: one GET action returns every row, and three POST actions
 * change a row's state, change its description, or add a new row. Each action opens its own
 * PrendarioContext in a using block, so no context is shared between calls. Exceptions are caught,
 * logged with the IDLogger prefix and the current method name, and reported as the ERROR code
 * string instead of being rethrown.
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
    public class MonedaAPIController : ApiController
    {
        private static Logger logger = LogManager.GetLogger("MonedaAPIController");

        private string _IDLogger;
        /// <summary>
        /// The setter stores the value wrapped as "INCIDENT {0}|", so setting "42" reads back as
        /// "INCIDENT 42|". If it is never set, the getter returns null and the log line starts at "
        /// Error".
        /// </summary>
        public string IDLogger { get { return _IDLogger; } set { _IDLogger = string.Format("INCIDENT {0}|", value); } }

        [ HttpGetAttribute]
        public List<Moneda> ObtenerItemsMoneda()
        {
            List<Moneda> lstMonedas = null;
            try
            {

                // If the query below throws, this empty list is still what gets returned, so
                // callers receive an empty list rather than null.
                lstMonedas = new List<Moneda>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    lstMonedas = db.Moneda.ToList();
                }


            }
            catch (Exception e)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + e.Message + e.StackTrace);
            }


            return lstMonedas;
        }


        [HttpPost]
        public string toggleStateItemMoneda(PrendarioModel.Prendario.Moneda model)
        {
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Rows are matched by IdMoneda alone; only Estado is copied from the incoming
                    // model.
                    Moneda mon = db.Moneda.Where(t => t.IdMoneda == model.IdMoneda).FirstOrDefault();
                    if (mon != null)
                    {
                        mon.Estado = model.Estado;

                        db.SaveChanges();

                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + e.Message + e.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();

            }

            // Reached when no row has the given id, so a missing record returns the same ERROR
            // code as a failure.
            return TipoCodigoRespuesta.ERROR.ToString();
        }


        [HttpPost]
        public string ModificarItemMoneda(PrendarioModel.Prendario.Moneda model)
        {
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    Moneda mon = db.Moneda.Where(t => t.IdMoneda == model.IdMoneda).FirstOrDefault();
                    if (mon != null)
                    {
                        mon.Descripcion = model.Descripcion;

                        db.SaveChanges();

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

        [HttpPost]
        public string InsertarItemMoneda(PrendarioModel.Prendario.Moneda model)
        {
            try
            {
                Moneda mon = new Moneda();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // The cast to int? makes Max yield null on an empty table instead of throwing.
                    // For example, an empty table gives 0 and a new id of 1, while a largest id of
                    // 7 gives 8.
                    int? ultimoId = db.Moneda.Max(t => (int?)t.IdMoneda);
                    int ultimoIdFinal = ultimoId == null ? 0 : Convert.ToInt32(ultimoId);

                    mon.IdMoneda = ultimoIdFinal + 1;
                    mon.Descripcion = model.Descripcion;
                    // New rows always start with Estado true, whatever the model sends.
                    mon.Estado = true;

                    db.Moneda.Add(mon);
                    db.SaveChanges();

                }
            }
            catch (Exception e)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + e.Message + e.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();

            }

            // Success is returned only after SaveChanges has completed without an exception.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

    }
}
