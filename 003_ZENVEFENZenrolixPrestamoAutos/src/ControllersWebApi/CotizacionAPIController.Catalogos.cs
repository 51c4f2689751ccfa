/*
 * Read-only HTTP GET actions on this partial controller that serve catalog lookups from
 * PrendarioContext. Each action opens its own context and keeps only rows whose Estado is true.
 * Some actions narrow the rows by a case-insensitive substring of the trimmed filter text; the
 * sub-agency action narrows them by a numeric parent id instead. Most actions turn each row into a
 * JsonCatalogos pair of codigo and descripcion, while the two Info actions return the entities
 * themselves with related entities loaded. Exceptions are written through the class's log member
 * and swallowed, so callers get an empty or partial list rather than an error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Ultimus.Utilitarios;
using System.Data.Entity;
using System;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class CotizacionAPIController : ApiController
    {

        /// <summary>
        /// Obtiene una lista de Json de la Agencia del Vehiculo
        /// </summary>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerAgenciaVehiculo(string filtro = null)
        {
            // Starts null but is replaced by an empty list as the first step of the try, so the
            // caller gets a list even when the context or the query throws.
            List<JsonCatalogos> lstja = null;
            // This initial list is always overwritten by one of the two query branches.
            List<AgenciaVehiculo> lsta = new List<AgenciaVehiculo>();
            JsonCatalogos ca;


            try
            {
                lstja = new List<JsonCatalogos>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    // A null or whitespace-only filter returns every active agency; otherwise the
                    // trimmed, lower-cased filter must appear in the trimmed, lower-cased
                    // Descripcion. For example, filtro " Toy " becomes "toy" and matches a
                    // description "TOYOTA CENTRO". The Trim and ToLower calls sit inside the
                    // Entity Framework expression, so the database does the matching.
                    if (string.IsNullOrWhiteSpace(filtro))
                        lsta = db.AgenciaVehiculo.Where(e => e.Estado == true).ToList();
                    else
                        lsta = db.AgenciaVehiculo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();

                    foreach (AgenciaVehiculo item in lsta)
                    {
                        ca = new JsonCatalogos();

                        // The numeric id is turned into text so every catalog action returns the
                        // same string-based JsonCatalogos shape.
                        ca.codigo = item.IdAgenciaVehiculo.ToString().Trim();
                        // Trimming keeps padded database values out of the JSON.
                        ca.descripcion = item.Descripcion.ToString().Trim();

                        lstja.Add(ca);
                    }
                }
            }


            catch (Exception ex)
            {
                // Logged and swallowed. lstja holds whatever was added before the failure: empty
                // if the query failed, or partly filled if it failed while building the results.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return lstja;
        }

        /// <summary>
        /// Obtiene una lista de Json de la SubAgencia del Vehiculo
        /// </summary>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerSubAgenciaVehiculo(string filtro = null)
        {
          

            // Stays 0 when filtro is null or not a whole number, and 0 means "no parent filter"
            // below.
            int IdAgenciaVehiculo = 0;
                
            // As in the agency action, becomes an empty list first thing in the try, so a failure
            // returns an empty list, not null.
            List<JsonCatalogos> lstja = null;
            List<SubAgenciaVehiculo> lsta = new List<SubAgenciaVehiculo>();
            JsonCatalogos ca;

            try
            {
                lstja = new List<JsonCatalogos>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Here filtro is a parent agency id, not description text. TryParse writes 0
                    // on failure, so null, "abc" and "0" all fall through to the unfiltered
                    // branch, while "12" keeps only sub-agencies whose IdAgenciaVehiculo is 12.
                    int.TryParse(filtro, out IdAgenciaVehiculo);

                    // Either branch still keeps only active rows.
                    if (IdAgenciaVehiculo != 0)
                        lsta = db.SubAgenciaVehiculo.Where(e => e.IdAgenciaVehiculo == IdAgenciaVehiculo && e.Estado == true) .ToList();
                    else
                        lsta = db.SubAgenciaVehiculo.Where(e => e.Estado == true).ToList();

                    foreach (SubAgenciaVehiculo item in lsta)
                    {
                        ca = new JsonCatalogos();

                        // The sub-agency's own id becomes codigo, not the parent agency id used
                        // for filtering.
                        ca.codigo = item.IdSubAgenciaVehiculo.ToString().Trim();
                        ca.descripcion = item.Descripcion.ToString().Trim();

                        lstja.Add(ca);
                    }
                }
            }

            catch (Exception ex)
            {
                // Same swallow-and-return behaviour as the other catalog actions.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return lstja;
        }


        /// <summary>
        /// Obtiene una lista de Json de la Marca del Vehiculo
        /// </summary>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerMarcaVehiculo(string filtro = null)
        {
            List<JsonCatalogos> lstja = null;
            List<MarcaVehiculo> lsta = new List<MarcaVehiculo>();
            JsonCatalogos ca;

            try
            {
                lstja = new List<JsonCatalogos>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Same rule as agencies: blank filter returns all active brands, otherwise a
                    // case-insensitive substring match on Descripcion.
                    if (string.IsNullOrWhiteSpace(filtro))
                        lsta = db.MarcaVehiculo.Where(e=> e.Estado == true).ToList();
                    else
                        lsta = db.MarcaVehiculo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();

                    foreach (MarcaVehiculo item in lsta)
                    {
                        ca = new JsonCatalogos();

                        // Brand id as text, with its trimmed description, forms the pair sent to
                        // the client.
                        ca.codigo = item.IdMarcaVehiculo.ToString().Trim();
                        ca.descripcion = item.Descripcion.ToString().Trim();

                        lstja.Add(ca);
                    }
                }
            }

            catch (Exception ex)
            {
                // A failure here returns an empty or partly filled list rather than an HTTP error.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return lstja;
        }


        /// <summary>
        /// Obtiene una lista de Json del Periodo de Reajsute del Vehiculo
        /// </summary>
        /// <param name="filtro"></param> /// <param name="filtro">Descripcion del elemento</param>
        /// <returns></returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerPeriodoReajuste(string filtro = null, string codigo = null)
        {
            // Turned into an empty list at the start of the try, so callers never see null from a
            // failed query.
            List<JsonCatalogos> lstja = null;
            List<PeriodoReajuste> lsta = new List<PeriodoReajuste>();
            JsonCatalogos ca;

            try
            {
                lstja = new List<JsonCatalogos>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    // The description filter is checked first, so when both filtro and codigo are
                    // given, codigo is ignored. With only codigo, the match is a substring, not
                    // equality: codigo "m" keeps every active period whose trimmed, lower-cased id
                    // contains "m". With neither, all active periods are returned.
                    if (!string.IsNullOrWhiteSpace(filtro))
                        lsta = db.PeriodoReajuste.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();
                    else if (!string.IsNullOrWhiteSpace(codigo))
                        lsta = db.PeriodoReajuste.Where(e => e.IdPeriodoReajuste.Trim().ToLower().Contains(codigo.Trim().ToLower()) == true && e.Estado == true).ToList();
                    else
                        lsta = db.PeriodoReajuste.Where(e => e.Estado == true).ToList();

                    foreach (PeriodoReajuste item in lsta)
                    {
                        ca = new JsonCatalogos();

                        // IdPeriodoReajuste is already text, unlike the integer ids of the other
                        // catalogs, so it reaches the client as stored apart from trimming.
                        ca.codigo = item.IdPeriodoReajuste.ToString().Trim();
                        ca.descripcion = item.Descripcion.ToString().Trim();

                        lstja.Add(ca);
                    }
                }
            }

            catch (Exception ex)
            {
                // Logged and swallowed like the other catalog actions.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return lstja;
        }


        /// <summary>
        /// Obtiene una lista de Json del Estilo de Vehiculo
        /// </summary>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerEstiloVehiculo(string filtro = null)
        {
            List<JsonCatalogos> lstja = null;
            List<EstiloVehiculo> lsta = new List<EstiloVehiculo>();
            JsonCatalogos ca;
            try
            {
                lstja = new List<JsonCatalogos>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Blank filter means every active style; otherwise a case-insensitive
                    // substring match on Descripcion.
                    if (string.IsNullOrWhiteSpace(filtro))
                        lsta = db.EstiloVehiculo.Where(e => e.Estado == true).ToList();
                    else
                        lsta = db.EstiloVehiculo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();

                    foreach (EstiloVehiculo item in lsta)
                    {
                        ca = new JsonCatalogos();

                        // Style id as text, paired with its trimmed description.
                        ca.codigo = item.IdEstiloVehiculo.ToString().Trim();
                        ca.descripcion = item.Descripcion.ToString().Trim();

                        lstja.Add(ca);
                    }
                }
            }


            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return lstja;
        }

        /// <summary>
        /// Obtiene una lista de Json del Uso de Vehiculo
        /// </summary>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerUsoVehiculo(string filtro = null)
        {
            List<JsonCatalogos> lstja = null;
            List<UsoVehiculo> lsta = new List<UsoVehiculo>();
            JsonCatalogos ca;

            try
            {
                lstja = new List<JsonCatalogos>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Same blank-or-substring rule, applied to the usage catalog.
                    if (string.IsNullOrWhiteSpace(filtro))
                        lsta = db.UsoVehiculo.Where(e=> e.Estado==true).ToList();
                    else
                        lsta = db.UsoVehiculo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();

                    foreach (UsoVehiculo item in lsta)
                    {
                        ca = new JsonCatalogos();

                        // Usage id as text, paired with its trimmed description.
                        ca.codigo = item.IdUsoVehiculo.ToString().Trim();
                        ca.descripcion = item.Descripcion.ToString().Trim();

                        lstja.Add(ca);
                    }
                }
            }

            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return lstja;
        }

 

        /// <summary>
        /// Obtiene una lista de Json de los Rubros de Seguro
        /// </summary>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerRubroSeguro(string filtro = null)
        {
            List<JsonCatalogos> lstja = null;
            List<RubroSeguro> lsta = new List<RubroSeguro>();
            JsonCatalogos ca;

            try
            {
                lstja = new List<JsonCatalogos>();
                using (PrendarioContext db = new PrendarioContext())
                {

                    // Same blank-or-substring rule, applied to the insurance items.
                    if (string.IsNullOrWhiteSpace(filtro))
                        lsta = db.RubroSeguro.Where(e => e.Estado == true).ToList();
                    else
                        lsta = db.RubroSeguro.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();

                    foreach (RubroSeguro item in lsta)
                    {
                        ca = new JsonCatalogos();

                        // Only id and description are exposed here; the Info action below returns
                        // the full entity instead.
                        ca.codigo = item.IdRubroSeguro.ToString().Trim();
                        ca.descripcion = item.Descripcion.ToString().Trim();

                        lstja.Add(ca);
                    }
                }
            }


            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return lstja;
        }

        /// <summary>
        /// Returns RubroSeguro entities instead of codigo/descripcion pairs. Include loads
        /// TipoRubroSeguro in the same query, so it is already filled in after the context is
        /// disposed at the end of the using block. Filtering matches ObtenerRubroSeguro.
        /// </summary>
        [HttpGet]
        public List<RubroSeguro> ObtenerInfoRubroSeguro(string filtro = null)
        {
            // Set to an empty list and then replaced by the query result; if the query throws, the
            // assignment never happens and the empty list is returned.
            List<RubroSeguro> lstja = null;
            
            try
            {
                lstja = new List<RubroSeguro>();
                using (PrendarioContext db = new PrendarioContext())
                {

                    // Both branches load the same related entity, so the response shape does not
                    // depend on whether a filter was given.
                    if (string.IsNullOrWhiteSpace(filtro))
                        lstja = db.RubroSeguro.Include(e => e.TipoRubroSeguro).Where(e => e.Estado == true).ToList();
                    else
                        lstja = db.RubroSeguro.Include(e => e.TipoRubroSeguro).Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado==true).ToList();

                   
                }
            }


            catch (Exception ex)
            {
                // Errors are logged and swallowed, and the empty list is returned.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return lstja;
        }


        /// <summary>
        /// Obtinee una lista de Json del Ingreso Requerido
        /// </summary>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [HttpGet]
        public List<IngresoRequerido> ObtenerInfoIngresoRequerido(string filtro = null)
        {

            // Holds entities rather than JsonCatalogos, and follows the same empty-on-failure
            // pattern as ObtenerInfoRubroSeguro.
            List<IngresoRequerido> lstja = null;

            try
            {
                lstja = new List<IngresoRequerido>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Moneda and TipoFuenteIngreso are loaded with each row in both branches.
                    // Unlike the other actions, the filter is matched against IdFuenteIngreso, not
                    // Descripcion: filtro "sal" keeps active rows whose trimmed, lower-cased
                    // IdFuenteIngreso contains "sal".
                    if (string.IsNullOrWhiteSpace(filtro))
                        lstja = db.IngresoRequerido.Include(e => e.Moneda).Include(e => e.TipoFuenteIngreso).Where(e => e.Estado == true).ToList();
                    else
                        lstja = db.IngresoRequerido.Include(e => e.Moneda).Include(e => e.TipoFuenteIngreso).Where(e => e.IdFuenteIngreso.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();

                   
                }
            }


            catch (Exception ex)
            {
                // A failed query leaves the empty list from the start of the try.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            // Returns the loaded entities with their included related entities, or an empty list
            // after an error.
            return lstja;
        }


    }
}
