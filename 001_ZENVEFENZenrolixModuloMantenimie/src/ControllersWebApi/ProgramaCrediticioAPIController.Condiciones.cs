/*
 * Adds two GET actions: one lists the ProgramaCrediticioCondiciones rows of one programme, the
 * other the ProgramaCrediticioCondicionesTasa rows of one condition. Each action opens its own
 * PrendarioContext, filters on the parent id and copies the rows into a list before the context is
 * disposed. On any exception the action logs the error under its own name and returns an empty
 * list, so the caller cannot tell a failed query from a parent with no rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JP = ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    /// <summary>
    /// The lists the conditions and rates pages show; the controller had actions to add, edit and
    /// toggle these rows but none to list them.
    /// </summary>
    public partial class ProgramaCrediticioAPIController
    {
        /// <summary>
        /// The parameter is not named id, so Web API binds it from the query string, e.g.
        /// api/ProgramaCrediticioAPI/ObtenerItemsCondiciones?IdProgramaCrediticio=7.
        /// </summary>
        [HttpGet]
        public List<JP.ProgramaCrediticioCondiciones> ObtenerItemsCondiciones(int IdProgramaCrediticio)
        {
            List<JP.ProgramaCrediticioCondiciones> items = new List<JP.ProgramaCrediticioCondiciones>();
            try
            {
                using (var c = new JP.PrendarioContext())
                {
                    items = c.ProgramaCrediticioCondiciones.Where(t => t.IdProgramaCrediticio == IdProgramaCrediticio).ToList();
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return items;
        }

        [HttpGet]
        public List<JP.ProgramaCrediticioCondicionesTasa> ObtenerItemsCondicionesTasa(int IdProgramaCrediticioCondiciones)
        {
            List<JP.ProgramaCrediticioCondicionesTasa> items = new List<JP.ProgramaCrediticioCondicionesTasa>();
            try
            {
                using (var c = new JP.PrendarioContext())
                {
                    items = c.ProgramaCrediticioCondicionesTasa.Where(t => t.IdProgramaCrediticioCondiciones == IdProgramaCrediticioCondiciones).ToList();
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return items;
        }
    }
}
