/*
 * Exposes lookup catalogs as HTTP GET actions. Each action opens its own PrendarioContext and
 * reads one lookup table, or for credit programs a join of programs with their conditions. It can
 * narrow the rows by a text or month filter, then projects every row into a JsonCatalogos pair of
 * codigo and descripcion. The actions share no state beyond the log member used in their catch
 * blocks, so they can be called in any order. Errors are logged and swallowed, and the caller
 * still gets a list, possibly empty or partial, instead of an error response.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web.Http;
    using Ultimus.Utilitarios;

    using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
    using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

    /// <summary>
    /// Controlador del API de Cotizacion
    /// </summary>
    public partial class CotizacionAPIController : ApiController
    {
        /// <summary>
        /// retorna listado de nacionalidad
        /// </summary>
        /// <param name="filtro">fintro opcional en el caso que vengan registros</param>
        /// <returns>retorna la lista de Catalogo</returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerNacionalidad(string filtro = null)
        {
            // Starts as null but is replaced with an empty list as the first step of the try
            // block, so in practice callers receive a list rather than null even when the query
            // fails.
            List<JsonCatalogos> respuesta = null;
            try
            {
                respuesta = new List<JsonCatalogos>();
                List<Nacionalidad> listaDatos = new List<Nacionalidad>();

                // The context lives only for this call and is disposed by the using block; ToList
                // runs the query once, so the mapping loop below works on rows already in memory.
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Null, empty or whitespace-only filters return every row. Otherwise the
                    // trimmed, lower-cased filter must appear anywhere in the trimmed, lower-cased
                    // description, so a filter of "  ab " matches a description "xAbc". The
                    // comparison is part of the query sent to the database.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = db.Nacionalidad.ToList();
                    else
                        listaDatos = db.Nacionalidad.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();

                    // Each row becomes one entry, in the order the query returned it; codigo
                    // carries the numeric key as text and descripcion the trimmed description.
                    foreach (Nacionalidad e in listaDatos)
                    {
                        JsonCatalogos catalogo = new JsonCatalogos();
                        catalogo.codigo = e.IdNacionalidad.ToString().Trim();
                        catalogo.descripcion = e.Descripcion.ToString().Trim();
                        respuesta.Add(catalogo);
                    }
                }

            }
            catch (Exception excepcion)
            {
                // Any failure in the query or the mapping ends here. The exception is written to
                // the log under the application name and not rethrown, so the action still returns
                // normally with a list.
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", excepcion);
            }

            // Holds whatever entries were added before a failure, so for the caller a partial list
            // looks the same as a complete one.
            return respuesta;
        }

        /// <summary>
        /// retorna listado de tipoFuenteIngreo
        /// </summary>
        /// <param name="filtro">fintro opcional en el caso que vengan registros</param>
        /// <returns>retorna la lista de Catalogo</returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoFuenteIngreso(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;
            try
            {
                respuesta = new List<JsonCatalogos>();
                List<TipoFuenteIngreso> listaDatos = new List<TipoFuenteIngreso>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // Same optional description filter as ObtenerNacionalidad; no Estado condition
                    // is applied here, unlike ObtenerMoneda.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = db.TipoFuenteIngreso.ToList();
                    else
                        listaDatos = db.TipoFuenteIngreso.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();

                    foreach (TipoFuenteIngreso e in listaDatos)
                    {
                        JsonCatalogos catalogo = new JsonCatalogos();
                        catalogo.codigo = e.IdFuenteIngreso.ToString().Trim();
                        catalogo.descripcion = e.Descripcion.ToString().Trim();
                        respuesta.Add(catalogo);
                    }
                }

            }
            catch (Exception excepcion)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", excepcion);
            }

            return respuesta;
        }

        /// <summary>
        /// retorna listado de campannas
        /// </summary>
        /// <param name="filtro">fintro opcional en el caso que vengan registros</param>
        /// <returns>retorna la lista de Catalogo</returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerCampanna(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;
            try
            {
                respuesta = new List<JsonCatalogos>();
                List<Campanna> listaDatos = new List<Campanna>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // Campaigns are filtered by description only; the codigo produced here is the
                    // IdCampanna value that ObtenerProgramaCrediticio compares against its id
                    // argument.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = db.Campanna.ToList();
                    else
                        listaDatos = db.Campanna.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();

                    foreach (Campanna e in listaDatos)
                    {
                        JsonCatalogos catalogo = new JsonCatalogos();
                        catalogo.codigo = e.IdCampanna.ToString().Trim();
                        catalogo.descripcion = e.Descripcion.ToString().Trim();
                        respuesta.Add(catalogo);
                    }
                }

            }
            catch (Exception excepcion)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", excepcion);
            }

            return respuesta;
        }

        /// <summary>
        /// retorna listado de TipoVehiculo
        /// </summary>
        /// <param name="filtro">fintro opcional en el caso que vengan registros</param>
        /// <returns>retorna la lista de Catalogo</returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoVehiculo(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;
            try
            {
                respuesta = new List<JsonCatalogos>();
                List<TipoVehiculo> listaDatos = new List<TipoVehiculo>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // Vehicle types use the same optional description filter and likewise apply no
                    // Estado condition.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = db.TipoVehiculo.ToList();
                    else
                        listaDatos = db.TipoVehiculo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();

                    foreach (TipoVehiculo e in listaDatos)
                    {
                        JsonCatalogos catalogo = new JsonCatalogos();
                        catalogo.codigo = e.IdTipoVehiculo.ToString().Trim();
                        catalogo.descripcion = e.Descripcion.ToString().Trim();
                        respuesta.Add(catalogo);
                    }
                }

            }
            catch (Exception excepcion)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", excepcion);
            }

            return respuesta;
        }

        /// <summary>
        /// retorna listado de programa Crediticio
        /// </summary>
        /// <param name="id">id obligatorio</param>
        /// <param name="filtro">fintro opcional en el caso que vengan registros</param>
        /// <returns>retorna la lista de Catalogo</returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerProgramaCrediticio(int? id = null, string filtro = null)
        {
            // Unlike the other actions the list is created before the try block, with the same
            // effect: a failure returns the empty or partial list.
            List<JsonCatalogos> respuesta = new List<JsonCatalogos>();
            List<ProgramaCrediticio> listaDatos = new List<ProgramaCrediticio>();
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Programs are joined to their conditions on IdProgramaCrediticio; the key
                    // selectors are typed as expressions so Queryable.Join builds them into the
                    // database query instead of running the join in memory.
                    DbSet<ProgramaCrediticio> programaCrediticio = db.ProgramaCrediticio;
                    DbSet<ProgramaCrediticioCondiciones> programaCondiciones = db.ProgramaCrediticioCondiciones;
                    Expression<Func<ProgramaCrediticio, int>> clavePrograma = pro => pro.IdProgramaCrediticio;
                    Expression<Func<ProgramaCrediticioCondiciones, int>> claveCondicion = con => con.IdProgramaCrediticio;

                    // A program is kept only when both it and the joined condition are active, the
                    // condition belongs to the campaign given by id, and either filtro is null or
                    // the program description contains it, ignoring case and surrounding spaces.
                    // Only null skips the text test here; a whitespace filter trims to an empty
                    // string, which every non-null description contains.
                    listaDatos = programaCrediticio
                        .Join(programaCondiciones, clavePrograma, claveCondicion, (pro, con) => new { pro, con })
                        .Where(a => a.pro.Estado == true && a.con.Estado == true && a.con.IdCampanna == id &&
                              (a.pro.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower())
                              || filtro == null))
                        .Select(a => a.pro)
                        .ToList();

                    // The join yields one row per matching condition, so a program with two active
                    // conditions for the same campaign appears twice in listaDatos. Grouping by
                    // IdProgramaCrediticio in memory and taking the first of each group emits it
                    // once, in first-seen order. Example: rows for programs 7, 7, 9 give entries 7
                    // and 9.
                    foreach (ProgramaCrediticio e in listaDatos.GroupBy(e => (e.IdProgramaCrediticio)).Select(x => x.First()))
                    {
                        JsonCatalogos catalogo = new JsonCatalogos();
                        catalogo.codigo = e.IdProgramaCrediticio.ToString().Trim();
                        catalogo.descripcion = e.Descripcion.ToString().Trim();
                        respuesta.Add(catalogo);
                    }
                }

            }
            catch (Exception excepcion)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", excepcion);
            }

            return respuesta;
        }

        /// <summary>
        /// retorna listado de monedas
        /// </summary>
        /// <param name="filtro">fintro opcional en el caso que vengan registros</param>
        /// <returns>retorna la lista de Catalogo</returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerMoneda(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;
            try
            {
                respuesta = new List<JsonCatalogos>();
                List<Moneda> listaDatos = new List<Moneda>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // Currencies are always restricted to Estado == true, with or without a text
                    // filter.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = db.Moneda.Where(e => e.Estado == true).ToList();
                    else
                        listaDatos = db.Moneda.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();

                    foreach (Moneda e in listaDatos)
                    {
                        JsonCatalogos catalogo = new JsonCatalogos();
                        catalogo.codigo = e.IdMoneda.ToString().Trim();
                        catalogo.descripcion = e.Descripcion.ToString().Trim();
                        respuesta.Add(catalogo);
                    }
                }

            }
            catch (Exception excepcion)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", excepcion);
            }

            return respuesta;
        }

        /// <summary>
        /// retorna listado de periodos de credito segun parametro
        /// </summary>
        /// <param name="filtro">fintro opcional en el caso que vengan registros</param>
        /// <returns>retorna la lista de Catalogo</returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerPeriodoCredito(int? filtro = null)
        {
            List<JsonCatalogos> respuesta = null;
            try
            {
                respuesta = new List<JsonCatalogos>();
                List<PeriodoCredito> listaDatos = new List<PeriodoCredito>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // Here filtro is an upper bound in months, not text. Null returns every period
                    // with Estado equal to 1; otherwise only periods of at most filtro months are
                    // kept, so filtro 24 keeps 12 and 24 and drops 36.
                    if (filtro == null)
                        listaDatos = db.PeriodoCredito.Where(e => e.Estado == 1).ToList();
                    else
                        listaDatos = db.PeriodoCredito.Where(e => e.Meses <= filtro && e.Estado == 1).ToList();

                    foreach (PeriodoCredito e in listaDatos)
                    {
                        JsonCatalogos catalogo = new JsonCatalogos();
                        catalogo.codigo = e.IdPeriodoCredito.ToString().Trim();
                        // descripcion is the month count as text, not a description column.
                        catalogo.descripcion = e.Meses.ToString().Trim();
                        respuesta.Add(catalogo);
                    }
                }
            }
            catch (Exception excepcion)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", excepcion);
            }

            return respuesta;
        }

        /// <summary>
        /// retorna listado de PeriodoGracia segun parametro
        /// </summary>
        /// <param name="filtro">fintro opcional en el caso que vengan registros</param>
        /// <returns>retorna la lista de Catalogo</returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerPeriodoGracia(int? filtro = null)
        {
            List<JsonCatalogos> respuesta = null;
            try
            {
                respuesta = new List<JsonCatalogos>();
                List<PeriodoGracia> listaDatos = new List<PeriodoGracia>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // Same month bound as ObtenerPeriodoCredito, applied to grace periods; a
                    // filtro of 0 keeps only rows whose Meses is 0 or less.
                    if (filtro == null)
                        listaDatos = db.PeriodoGracia.Where(e => e.Estado == 1).ToList();
                    else
                        listaDatos = db.PeriodoGracia.Where(e => e.Meses <= filtro && e.Estado == 1).ToList();

                    foreach (PeriodoGracia e in listaDatos)
                    {
                        JsonCatalogos catalogo = new JsonCatalogos();
                        catalogo.codigo = e.IdPeriodoGracia.ToString().Trim();
                        // descripcion again carries the Meses number rather than a text column.
                        catalogo.descripcion = e.Meses.ToString().Trim();
                        respuesta.Add(catalogo);
                    }
                }
            }
            catch (Exception excepcion)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", excepcion);
            }

            return respuesta;
        }

        /// <summary>
        /// retorna listado de años del vehiculo segun parametro
        /// </summary>
        /// <param name="filtro">fintro opcional en el caso que vengan registros</param>
        /// <returns>retorna la lista de Catalogo</returns>
        [HttpGet]
        public List<JsonCatalogos> ObtenerAnnoVehiculo(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;
            try
            {
                respuesta = new List<JsonCatalogos>();
                List<AnnoVehiculo> listaDatos = new List<AnnoVehiculo>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    // The filter is matched against Descripcion as text, so a filter of "20" keeps
                    // every row whose description contains "20"; in both branches only rows with
                    // Estado true are returned.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = db.AnnoVehiculo.Where(e => e.Estado == true).ToList();
                    else
                        listaDatos = db.AnnoVehiculo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();

                    foreach (AnnoVehiculo e in listaDatos)
                    {
                        JsonCatalogos catalogo = new JsonCatalogos();
                        catalogo.codigo = e.IdAnnoVehiculo.ToString().Trim();
                        catalogo.descripcion = e.Descripcion.ToString().Trim();
                        respuesta.Add(catalogo);
                    }
                }

            }
            catch (Exception excepcion)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", excepcion);
            }

            return respuesta;
        }
    }
}
