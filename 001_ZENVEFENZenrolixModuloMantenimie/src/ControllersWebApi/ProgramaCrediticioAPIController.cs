/*
 * Exposes HTTP endpoints for maintaining credit programs, their conditions and the rate conditions
 * under each condition, plus lookup lists that feed those forms. Every action opens its own
 * PrendarioContext, runs one query or one save, and disposes it, so no database state is shared
 * between calls. The GET lookups return code/description pairs taken from active catalog rows,
 * while the POST actions return the text of TipoCodigoRespuesta.EXITOSO or
 * TipoCodigoRespuesta.ERROR. No exception leaves an action: each is logged with the IDLogger
 * prefix and turned into an empty list or ERROR. New rows get their key as the current maximum
 * plus one, read in the same context just before the insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using NLog;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using JP = ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public partial class ProgramaCrediticioAPIController : ApiController
    {
        /// <summary>
        /// One static logger is shared by every controller instance, so all actions write under the
        /// same logger name.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("ProgramaCrediticioAPIController");

        /// <summary>
        /// Backing field for IDLogger; it holds the prefix already formatted by the setter, not the
        /// raw value.
        /// </summary>
        private string _IDLogger;
        /// <summary>
        /// Prefix put in front of every error message; assigning "42" stores "INCIDENT 42|", and
        /// when never assigned string.Concat treats the null as empty, so messages start with "
        /// Error ".
        /// </summary>
        public string IDLogger
        {
            get { return _IDLogger; }
            set { _IDLogger = string.Format("INCIDENT {0}|", value); }
        }

        /// <summary>
        /// Returns active campaigns as code/description pairs; with a filter, a row matches when
        /// its trimmed, lower-cased description contains the trimmed, lower-cased filter, so "
        /// VERANO " matches "Promo Verano".
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerCampanna(string filtro = null)
        {
            // The list is created before any query runs, so a failure while opening the context or
            // querying returns an empty list, and a failure during the loop returns only the
            // entries added so far.
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.Campanna> items = new List<JP.Campanna>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    // Null, empty or whitespace-only filters all take the unfiltered branch, which
                    // still keeps only rows whose Estado is true.
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.Campanna.Where(e => e.Estado == true).ToList();
                    else
                        items = c.Campanna.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();


                    // A new JsonCatalogos is made for each row, so every list entry is a separate
                    // object; this first instance is replaced before use.
                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        // The numeric key is sent as text in codigo, so clients must compare it as
                        // a string.
                        auxJson.codigo = model.IdCampanna.ToString().Trim();
                        auxJson.descripcion = model.Descripcion.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Same lookup pattern as campaigns, over vehicle types: only active rows, optional
        /// case-insensitive substring match on the description.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoVehiculo(string filtro = null)
        {
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.TipoVehiculo> items = new List<JP.TipoVehiculo>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.TipoVehiculo.Where(e => e.Estado == true).ToList();
                    else
                        items = c.TipoVehiculo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();


                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        // codigo carries the vehicle type key and descripcion its trimmed
                        // description.
                        auxJson.codigo = model.IdTipoVehiculo.ToString().Trim();
                        auxJson.descripcion = model.Descripcion.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Same lookup pattern over grace types, limited to rows whose Estado is true.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoGracia(string filtro = null)
        {
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.TipoGracia> items = new List<JP.TipoGracia>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.TipoGracia.Where(e => e.Estado == true).ToList();
                    else
                        items = c.TipoGracia.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();


                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        auxJson.codigo = model.IdTipoGracia.ToString().Trim();
                        auxJson.descripcion = model.Descripcion.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Currency lookup; unlike the other catalogs it applies no Estado condition, so every
        /// currency row is returned or searched.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerMoneda(string filtro = null)
        {
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.Moneda> items = new List<JP.Moneda>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    // With no filter the whole Moneda table is loaded.
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.Moneda.ToList();
                    else
                        items = c.Moneda.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();


                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        auxJson.codigo = model.IdMoneda.ToString().Trim();
                        auxJson.descripcion = model.Descripcion.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Credit-period lookup where Estado is an integer and only rows equal to 1 are returned.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerPeriodoCredito(string filtro = null)
        {
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.PeriodoCredito> items = new List<JP.PeriodoCredito>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    // Here the filter is a number of months matched exactly, not a text search:
                    // "12" returns only active rows with Meses == 12.
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.PeriodoCredito.Where(e => e.Estado == 1).ToList();
                    else
                    {
                        // A filter that is not a whole number, such as "12a", makes Int32.Parse
                        // throw; the catch logs it and the caller receives an empty list.
                        int meses = Int32.Parse(filtro);
                        items = c.PeriodoCredito.Where(e => e.Meses == meses && e.Estado == 1).ToList();
                    }


                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        auxJson.codigo = model.IdPeriodoCredito.ToString().Trim();
                        // The description sent back is the month count itself, so "12" comes back
                        // as descripcion "12".
                        auxJson.descripcion = model.Meses.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Grace-period lookup built like the credit-period one: Estado must equal 1 and the filter
        /// is parsed as an exact month count.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerPeriodoGracia(string filtro = null)
        {
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.PeriodoGracia> items = new List<JP.PeriodoGracia>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.PeriodoGracia.Where(e => e.Estado == 1).ToList();
                    else
                    {
                        // A non-numeric filter throws here and ends in an empty list after
                        // logging, as in the credit-period lookup.
                        int meses = Int32.Parse(filtro);
                        items = c.PeriodoGracia.Where(e => e.Meses == meses && e.Estado == 1).ToList();
                    }


                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        auxJson.codigo = model.IdPeriodoGracia.ToString().Trim();
                        // descripcion is the number of grace months rather than a text field.
                        auxJson.descripcion = model.Meses.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Vehicle-year lookup; the filter is a substring test on the description, so "20" matches
        /// any active year whose description contains "20".
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerAnnoVehiculo(string filtro = null)
        {
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.AnnoVehiculo> items = new List<JP.AnnoVehiculo>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.AnnoVehiculo.Where(e => e.Estado == true).ToList();
                    else
                        items = c.AnnoVehiculo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();


                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        auxJson.codigo = model.IdAnnoVehiculo.ToString().Trim();
                        auxJson.descripcion = model.Descripcion.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Rate-type lookup using the same active-only, case-insensitive substring search.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoTasa(string filtro = null)
        {
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.TipoTasa> items = new List<JP.TipoTasa>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.TipoTasa.Where(e => e.Estado == true).ToList();
                    else
                        items = c.TipoTasa.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();


                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        auxJson.codigo = model.IdTipoTasa.ToString().Trim();
                        auxJson.descripcion = model.Descripcion.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Reference-rate-type lookup using the same active-only, case-insensitive substring
        /// search.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoTasaReferencia(string filtro = null)
        {
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.TipoTasaReferencia> items = new List<JP.TipoTasaReferencia>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.TipoTasaReferencia.Where(e => e.Estado == true).ToList();
                    else
                        items = c.TipoTasaReferencia.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();


                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        auxJson.codigo = model.IdTipoTasaReferencia.ToString().Trim();
                        auxJson.descripcion = model.Descripcion.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Readjustment-period lookup using the same active-only, case-insensitive substring
        /// search.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerPeriodoReajuste(string filtro = null)
        {
            List<JsonCatalogos> respJson = null;
            try
            {
                respJson = new List<JsonCatalogos>();
                List<JP.PeriodoReajuste> items = new List<JP.PeriodoReajuste>();
                using (JP.PrendarioContext c = new JP.PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro) == true)
                        items = c.PeriodoReajuste.Where(e => e.Estado == true).ToList();
                    else
                        items = c.PeriodoReajuste.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();


                    var auxJson = new JsonCatalogos();
                    foreach (var model in items)
                    {
                        auxJson = new JsonCatalogos();
                        auxJson.codigo = model.IdPeriodoReajuste.ToString().Trim();
                        auxJson.descripcion = model.Descripcion.ToString().Trim();
                        respJson.Add(auxJson);
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return respJson;
        }

        /// <summary>
        /// Sets the Estado of one condition row to the value sent by the client; it assigns that
        /// value rather than flipping it, so posting the current state changes nothing.
        /// </summary>
        [HttpPost]
        public String toggleStateItem(JP.ProgramaCrediticioCondiciones model)
        {
            try
            {
                using (var c = new JP.PrendarioContext())
                {
                    // The row must match both its own key and its program key, so a condition id
                    // posted with the wrong program id is not found.
                    var x = c.ProgramaCrediticioCondiciones.Where(t => t.IdProgramaCrediticioCondiciones == model.IdProgramaCrediticioCondiciones && t.IdProgramaCrediticio == model.IdProgramaCrediticio).FirstOrDefault();
                    // When no row matches, nothing is saved and the method falls through to ERROR,
                    // the same answer a thrown exception gives.
                    if (x != null)
                    {
                        x.Estado = model.Estado;
                        c.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }  
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); return TipoCodigoRespuesta.ERROR.ToString(); }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        /// <summary>
        /// Overwrites the editable fields of an existing condition with the posted values; the
        /// match uses both the condition key and the program key.
        /// </summary>
        [HttpPost]
        public String ModificarItem(JP.ProgramaCrediticioCondiciones model)
        {
            try
            {
                using (var c = new JP.PrendarioContext())
                {
                    var x = c.ProgramaCrediticioCondiciones.Where(t => t.IdProgramaCrediticioCondiciones == model.IdProgramaCrediticioCondiciones && t.IdProgramaCrediticio == model.IdProgramaCrediticio).FirstOrDefault();
                    if (x != null)
                    {
                        // Estado and IdProgramaCrediticio are not copied, so this action cannot
                        // activate, deactivate or move a condition to another program.
                        x.IdCampanna = model.IdCampanna;
                        x.IdMoneda = model.IdMoneda;
                        x.IdTipoVehiculo = model.IdTipoVehiculo;
                        x.IdAnnoVehiculo = model.IdAnnoVehiculo;
                        x.PorcComision = model.PorcComision;
                        x.PorcPrimaMinima = model.PorcPrimaMinima;
                        x.PorcIngresoMinReq = model.PorcIngresoMinReq;
                        x.PeriodoMesesCredito = model.PeriodoMesesCredito;
                        x.Promocion = model.Promocion;
                        x.PeriodoMesesGracia = model.PeriodoMesesGracia;
                        x.EsColaborador = model.EsColaborador;
                        x.AplicaCompraTasa = model.AplicaCompraTasa;
                        x.PorcCompraTasa = model.PorcCompraTasa;
                        x.IdTipoGracia = model.IdTipoGracia;
                        // All assignments are written in a single SaveChanges, so either every
                        // field is updated or the exception path returns ERROR.
                        c.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); return TipoCodigoRespuesta.ERROR.ToString(); }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        /// <summary>
        /// Adds a new condition under the posted program, always created active regardless of the
        /// Estado sent.
        /// </summary>
        [HttpPost]
        public String InsertarItem(JP.ProgramaCrediticioCondiciones model)
        {
            try
            {
                var nuevo = new JP.ProgramaCrediticioCondiciones();
                using (var c = new JP.PrendarioContext())
                {
                    // Casting to int? lets Max return null on an empty table instead of throwing,
                    // which the next line turns into 0.
                    var max = c.ProgramaCrediticioCondiciones.Max(t => (int?)t.IdProgramaCrediticioCondiciones);
                    var idActual = max == null ? 0 : Convert.ToInt32(max);

                    // The new key is the highest existing key plus one: with keys up to 7 the new
                    // row gets 8, and an empty table gives 1.
                    nuevo.IdProgramaCrediticioCondiciones = idActual + 1;
                    nuevo.IdProgramaCrediticio = model.IdProgramaCrediticio;
                    nuevo.IdCampanna = model.IdCampanna;
                    nuevo.IdMoneda = model.IdMoneda;
                    nuevo.IdTipoVehiculo = model.IdTipoVehiculo;
                    nuevo.IdAnnoVehiculo = model.IdAnnoVehiculo;
                    nuevo.PorcComision = model.PorcComision;
                    nuevo.PorcPrimaMinima = model.PorcPrimaMinima;
                    nuevo.PorcIngresoMinReq = model.PorcIngresoMinReq;
                    nuevo.PeriodoMesesCredito = model.PeriodoMesesCredito;
                    nuevo.Promocion = model.Promocion;
                    nuevo.PeriodoMesesGracia = model.PeriodoMesesGracia;
                    // Estado is forced to true; any value in the posted model is ignored.
                    nuevo.Estado = true;
                    nuevo.EsColaborador = model.EsColaborador;
                    nuevo.AplicaCompraTasa = model.AplicaCompraTasa;
                    nuevo.PorcCompraTasa = model.PorcCompraTasa;
                    nuevo.IdTipoGracia = model.IdTipoGracia;
                    c.ProgramaCrediticioCondiciones.Add(nuevo);
                    
                    c.SaveChanges();
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); return TipoCodigoRespuesta.ERROR.ToString(); }
            // Success is reported only after SaveChanges returns without throwing; any failure
            // above has already returned ERROR.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        /// <summary>
        /// Returns every credit program, active or not, as entity objects rather than
        /// code/description pairs.
        /// </summary>
        [HttpGet]
        public List<JP.ProgramaCrediticio> ObtenerItemsProgramaCrediticio()
        {
            // The empty list is created before the query, so a failing query yields an empty list
            // instead of null.
            List<JP.ProgramaCrediticio> items = null;
            try
            {
                items = new List<JP.ProgramaCrediticio>();
                using (var c = new JP.PrendarioContext())
                {
                    items = c.ProgramaCrediticio.ToList();
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); }
            return items;
        }

        /// <summary>
        /// Sets the Estado of a credit program, found by its key alone, to the posted value; an
        /// unknown key returns ERROR.
        /// </summary>
        [HttpPost]
        public String toggleStateItemProgramaCrediticio(JP.ProgramaCrediticio model)
        {
            try
            {
                using (var c = new JP.PrendarioContext())
                {
                    var x = c.ProgramaCrediticio.Where(t => t.IdProgramaCrediticio == model.IdProgramaCrediticio).FirstOrDefault();
                    if (x != null)
                    {
                        x.Estado = model.Estado;
                        c.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); return TipoCodigoRespuesta.ERROR.ToString(); }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        /// <summary>
        /// Updates only the description of a credit program; Estado and the key are left as stored.
        /// </summary>
        [HttpPost]
        public String ModificarItemProgramaCrediticio(JP.ProgramaCrediticio model)
        {
            try
            {
                using (var c = new JP.PrendarioContext())
                {
                    var x = c.ProgramaCrediticio.Where(t => t.IdProgramaCrediticio == model.IdProgramaCrediticio).FirstOrDefault();
                    if (x != null)
                    {
                        x.Descripcion = model.Descripcion;
                        c.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); return TipoCodigoRespuesta.ERROR.ToString(); }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        /// <summary>
        /// Creates a credit program with the next key after the current maximum and Estado set to
        /// true.
        /// </summary>
        [HttpPost]
        public String InsertarItemProgramaCrediticio(JP.ProgramaCrediticio model)
        {
            try
            {
                var nuevo = new JP.ProgramaCrediticio();
                using (var c = new JP.PrendarioContext())
                {
                    // The nullable cast makes Max return null when no program exists, so the first
                    // program gets key 1.
                    var max = c.ProgramaCrediticio.Max(t => (int?)t.IdProgramaCrediticio);
                    var idActual = max == null ? 0 : Convert.ToInt32(max);

                    nuevo.IdProgramaCrediticio = idActual + 1;
                    nuevo.Descripcion = model.Descripcion;
                    nuevo.Estado = true;
                    c.ProgramaCrediticio.Add(nuevo);

                    c.SaveChanges();
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); return TipoCodigoRespuesta.ERROR.ToString(); }
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        /// <summary>
        /// Sets Estado on one rate condition, matched by both its own key and the key of its parent
        /// condition.
        /// </summary>
        [HttpPost]
        public String toggleStateItemCondicionesTasa(JP.ProgramaCrediticioCondicionesTasa model)
        {
            try
            {
                using (var c = new JP.PrendarioContext())
                {
                    // Both keys must agree with the stored row; otherwise no change is saved and
                    // ERROR is returned.
                    var x = c.ProgramaCrediticioCondicionesTasa.Where(t => t.IdProgramaCrediticioCondicionesTasa == model.IdProgramaCrediticioCondicionesTasa && t.IdProgramaCrediticioCondiciones == model.IdProgramaCrediticioCondiciones).FirstOrDefault();
                    if (x != null)
                    {
                        x.Estado = model.Estado;
                        c.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); return TipoCodigoRespuesta.ERROR.ToString(); }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        /// <summary>
        /// Copies the editable rate fields onto an existing rate condition found by its own key and
        /// its parent condition key.
        /// </summary>
        [HttpPost]
        public String ModificarItemCondicionesTasa(JP.ProgramaCrediticioCondicionesTasa model)
        {
            try
            {
                using (var c = new JP.PrendarioContext())
                {
                    var x = c.ProgramaCrediticioCondicionesTasa.Where(t => t.IdProgramaCrediticioCondicionesTasa == model.IdProgramaCrediticioCondicionesTasa && t.IdProgramaCrediticioCondiciones == model.IdProgramaCrediticioCondiciones).FirstOrDefault();
                    if (x != null)
                    {
                        // Estado and IdProgramaCrediticioCondiciones are not copied, so activation
                        // and reassignment to another condition are not possible here.
                        x.Periodo = model.Periodo;
                        x.IdTipoTasaReferencia = model.IdTipoTasaReferencia;
                        x.IdTipoTasa = model.IdTipoTasa;
                        x.PlazoMeses = model.PlazoMeses;
                        x.Spread = model.Spread;
                        x.TasaMinima = model.TasaMinima;
                        x.IdPeriodoReajuste = model.IdPeriodoReajuste;
                        x.TasaReferencia = model.TasaReferencia;
                        c.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); return TipoCodigoRespuesta.ERROR.ToString(); }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        /// <summary>
        /// Adds a rate condition under the posted parent condition, keyed as the current maximum
        /// plus one and always created active.
        /// </summary>
        [HttpPost]
        public String InsertarItemCondicionesTasa(JP.ProgramaCrediticioCondicionesTasa model)
        {
            try
            {
                var nuevo = new JP.ProgramaCrediticioCondicionesTasa();
                using (var c = new JP.PrendarioContext())
                {
                    // As in the other inserts, the int? cast turns an empty table into a null
                    // maximum, so the first rate condition gets key 1.
                    var max = c.ProgramaCrediticioCondicionesTasa.Max(t => (int?)t.IdProgramaCrediticioCondicionesTasa);
                    var idActual = max == null ? 0 : Convert.ToInt32(max);

                    nuevo.IdProgramaCrediticioCondicionesTasa = idActual + 1;
                    nuevo.IdProgramaCrediticioCondiciones = model.IdProgramaCrediticioCondiciones;
                    nuevo.Periodo = model.Periodo;
                    nuevo.IdTipoTasaReferencia = model.IdTipoTasaReferencia;
                    nuevo.IdTipoTasa = model.IdTipoTasa;
                    nuevo.PlazoMeses = model.PlazoMeses;
                    nuevo.Spread = model.Spread; 
                    nuevo.TasaMinima = model.TasaMinima;
                    nuevo.IdPeriodoReajuste = model.IdPeriodoReajuste;
                    // Estado is forced to true regardless of the posted value.
                    nuevo.Estado = true;
                    nuevo.TasaReferencia = model.TasaReferencia;
                    c.ProgramaCrediticioCondicionesTasa.Add(nuevo);

                    c.SaveChanges();
                }
            }
            catch (Exception ex) { logger.Error(string.Concat(IDLogger, " Error ", Utilities.GetCurrentMethodName(), "=", ex.Message, ex.StackTrace)); return TipoCodigoRespuesta.ERROR.ToString(); }
            // Reached only when SaveChanges succeeded; an exception anywhere in the insert returns
            // ERROR from the catch instead.
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
    }
}
