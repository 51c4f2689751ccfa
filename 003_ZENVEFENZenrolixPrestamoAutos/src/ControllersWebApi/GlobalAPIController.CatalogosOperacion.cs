/*
 * Exposes HTTP GET endpoints that read lookup catalogs from PrendarioContext and return them as
 * lists of code and description pairs. Most methods follow one pattern: open a context, take the
 * active rows (Estado true), optionally keep only those whose text contains the filter ignoring
 * case and surrounding spaces, then map each row to a JsonCatalogos with a trimmed id and trimmed
 * description. ObtenerDecision instead selects the decisions set up for a process and stage,
 * keeping only those whose amount limits and group rules pass for a given quotation and user.
 * ObtenerCuenta lists a request's internal accounts, looking up each one's currency description.
 * Every method catches all exceptions, writes them with log.EscribirArchivo, and returns whatever
 * list it had built by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Ultimus.Interfaces;
using Ultimus.Utilitarios;
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class GlobalAPIController : ApiController
    {
        /// <summary>
        /// Obtiene el catalogo de TipoCombustible
        /// </summary>
        /// <param name="filtro">Descipción de Tipo de Combustible</param>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoCombustible(string filtro = null)
        {
            List<JsonCatalogos> res = null;
            JsonCatalogos elemento;
            try
            {
                // The list is created as the first step inside the try, so a failure later on
                // returns an empty or partly filled list rather than null.
                res = new List<JsonCatalogos>();
                List<TipoCombustible> tipoC = new List<TipoCombustible>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // A null, empty or whitespace filter returns every active row. Otherwise both
                    // sides are trimmed and lowercased before the substring test, so a filtro of "
                    // GAS " matches a description "Gasolina".
                    if (String.IsNullOrWhiteSpace(filtro))
                        tipoC = context.TipoCombustible.Where(e => e.Estado == true).ToList();
                    else tipoC = context.TipoCombustible.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado == true)).ToList();

                    // Each row becomes one entry. A null Descripcion makes ToString throw; the
                    // catch below then ends the loop, and the entries added before it are
                    // returned.
                    foreach (TipoCombustible item in tipoC)
                    {
                        elemento = new JsonCatalogos();
                        elemento.codigo = item.IdTipoCombustible.ToString().Trim();
                        elemento.descripcion = item.Descripcion.ToString().Trim();
                        res.Add(elemento);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so a caller cannot tell a failed query
                // from an empty catalog.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }


        /// <summary>
        /// Obtiene el catalogo de Decisiones permitidas en una etapa
        /// </summary>
        /// <param name="filtro">Descipción del Catalogo</param>
        [HttpGet]
        public List<JsonCatalogos> ObtenerDecision(string filtro = null, string id = null ,string id2   = null, string id3 = null,string id4 = null)
        {
            // Created before the try, so the method returns an empty list when id4 is missing,
            // when the quotation is not found, or when anything throws.
            List<JsonCatalogos> res = new List<JsonCatalogos>();
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    List<Decision> decisiones = new List<Decision>();
                    // id4 holds the quotation id as text. Convert.ToInt32 throws FormatException
                    // on non-numeric input; the catch then handles it and the empty list is
                    // returned.
                    if (!String.IsNullOrEmpty(id4))
                    {
                        int IdCotizacion = Convert.ToInt32(id4);
                        Cotizacion cotizacion = context.Cotizacion.Where(q => q.IdCotizacion == IdCotizacion).FirstOrDefault();
                        if (cotizacion != null)
                        {
                            // A quotation without MontoPrestamo is evaluated as amount 0. It then
                            // fails any rule whose MontoMin is above zero and passes any rule that
                            // has no minimum.
                            decimal montoPrestamo = 0;
                            if (cotizacion.MontoPrestamo != null)
                                montoPrestamo = cotizacion.MontoPrestamo.Value;

                            // id is matched against Proceso and id2 against Etapa.
                            // Include("Decision") loads the related Decision with each rule, so
                            // dp.Decision can be added below without another query.
                            List<DecisionPorEtapa> decPorEtapa = context.DecisionPorEtapa.Include("Decision").Where(de => de.Proceso == id && de.Etapa == id2).ToList();

                            foreach (var dp in decPorEtapa)
                            {
                                // Each condition starts as true, so a rule with no amount bounds
                                // and no groups always admits its decision.
                                Boolean montoMin = true, montoMax = true,grupoIn =true, grupoNotIn=true;
                                // Both bounds are inclusive. With MontoMin 5000 and MontoMax
                                // 10000, an amount of 5000 or 10000 passes and 10000.01 fails the
                                // maximum.
                                if (dp.MontoMin != null ){
                                    montoMin = montoPrestamo >= dp.MontoMin.Value;
                                }

                                if (dp.MontoMax != null) { 
                                    montoMax = montoPrestamo <= dp.MontoMax.Value;
                                }
                                if (dp.GrupoIn != null && !String.IsNullOrEmpty(dp.GrupoIn))
                                {
                                    // id3 is the user checked for membership. When GrupoIn is set,
                                    // the decision is offered only if the user belongs to that
                                    // group. Each check creates its own UltimusManager.
                                    grupoIn = new UltimusManager().IsMemberOfGroup(id3, dp.GrupoIn);
                                }
                                if (dp.GrupoNotIn != null && !String.IsNullOrEmpty(dp.GrupoNotIn))
                                {
                                    // When GrupoNotIn is set, the result is negated, so membership
                                    // in that group excludes the decision.
                                    grupoNotIn = !new UltimusManager().IsMemberOfGroup(id3, dp.GrupoNotIn);
                                }
                                // All four conditions must hold. Two passing rules that point to
                                // the same Decision add it twice, and nothing below removes the
                                // duplicate.
                                if (montoMin && montoMax && grupoIn && grupoNotIn) {
                                    decisiones.Add(dp.Decision);
                                }
                            }

                            // The text filter runs in memory after the rule checks. A blank filter
                            // only copies the list, and a non-blank one uses the same trimmed,
                            // case-insensitive substring match as the other catalogs.
                            if (string.IsNullOrWhiteSpace(filtro))
                                decisiones = decisiones.ToList();
                            else decisiones = decisiones.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower())).ToList();

                            foreach (Decision item in decisiones)
                            {
                                JsonCatalogos elemento = new JsonCatalogos();
                                // IdDecision is turned into text for the code field, and the
                                // description is trimmed the same way as in the other catalogs.
                                elemento.codigo = Convert.ToString(item.IdDecision).Trim();
                                elemento.descripcion = Convert.ToString(item.Descripcion).Trim();
                                res.Add(elemento);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged without being rethrown, so the caller gets an empty or partly
                // filled list.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }

        /// <summary>
        /// Obtiene el catalogo de tipo de cuenta
        /// </summary>
        /// <param name="filtro">Descipción Tipo de Cuenta</param>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoCuenta(string filtro = null)
        {
            List<JsonCatalogos> res = null;
            JsonCatalogos elemento;
            try
            {
                // The same pattern as ObtenerTipoCombustible: an empty list is created first so
                // that failures return an empty list instead of null.
                res = new List<JsonCatalogos>();
                List<TipoCuenta> tipoC = new List<TipoCuenta>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Only active account types are listed. A non-blank filter is matched
                    // case-insensitively as a substring of the trimmed description.
                    if (String.IsNullOrWhiteSpace(filtro))
                        tipoC = context.TipoCuenta.Where(e => e.Estado == true).ToList();
                    else tipoC = context.TipoCuenta.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado == true)).ToList();
                    foreach (TipoCuenta item in tipoC)
                    {
                        elemento = new JsonCatalogos();
                        // The numeric key is turned into text for the codigo field.
                        elemento.codigo = item.IdTipoCuenta.ToString().Trim();
                        elemento.descripcion = item.Descripcion.ToString().Trim();
                        res.Add(elemento);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed. The caller receives the list as it stood when the failure
                // happened.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }


        /// <summary>
        /// Obtiene la cuenta de una solicitud
        /// </summary>
        /// <param name="sol_co_solicitud">Idsolicitud</param>
        [HttpGet]
        public List<JsonCuentas> ObtenerCuenta(int sol_co_solicitud)
        {
            List<JsonCuentas> res = null;
            JsonCuentas elemento;
            try
            {
                res = new List<JsonCuentas>();
                List<CuentasInternas> cuentasInternasList = new List<CuentasInternas>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    Boolean emailC = true;
                    // Every internal account of the request is returned. Unlike the catalogs, this
                    // query has no Estado condition and no text filter.
                    cuentasInternasList = context.CuentasInternas.Where(e => e.IdSolicitud == sol_co_solicitud).ToList();

                    foreach (CuentasInternas item in cuentasInternasList)
                    {
                        elemento = new JsonCuentas();
                        // Codigo takes the account id, Cuenta the account number, and Moneda the
                        // currency description.
                        elemento.Codigo = item.IdCuenta.ToString().Trim();
                        elemento.Cuenta = item.Ncuenta.ToString().Trim();
                        // Runs one extra query per account. If no Moneda matches, FirstOrDefault
                        // yields null and reading Descripcion throws; the catch then returns only
                        // the accounts added before that one.
                        elemento.Moneda = context.Moneda.Where(m => m.IdMoneda == item.IdMoneda).FirstOrDefault().Descripcion;
                        res.Add(elemento);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing currency, ends up here and a possibly partial
                // list is returned.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }

        /// <summary>
        /// Obtiene el catalogo de Tipo de Envio de Cuentas Internas
        /// </summary>
        /// <param name="filtro">Descipción del Catalogo</param>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoEnvioCuenta(string filtro = null)
        {
            List<JsonCatalogos> res = null;
            JsonCatalogos elemento;
            try
            {
                // An empty list is created before querying, so a failed query still returns an
                // empty list.
                res = new List<JsonCatalogos>();
                List<TipoEnvioCuenta> tipoC = new List<TipoEnvioCuenta>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Blank filter returns all active send types; otherwise only active rows whose
                    // trimmed, lowercased description contains the trimmed, lowercased filter.
                    if (String.IsNullOrWhiteSpace(filtro))
                        tipoC = context.TipoEnvioCuenta.Where(e => e.Estado == true).ToList();
                    else tipoC = context.TipoEnvioCuenta.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado == true)).ToList();
                    
                    foreach (TipoEnvioCuenta item in tipoC)
                    {
                        elemento = new JsonCatalogos();
                        // Id and description are both trimmed, matching the shape every catalog
                        // endpoint returns.
                        elemento.codigo = item.IdTipoEnvioCuenta.ToString().Trim();
                        elemento.descripcion = item.Descripcion.ToString().Trim();
                        res.Add(elemento);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers see an empty or partial
                // list.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }


        /// <summary>
        /// Obtiene el catalogo de Forma de Pago
        /// </summary>
        /// <param name="filtro">Filtro</param>
        [System.Web.Http.HttpGet]
        public List<JsonCatalogos> ObtenerFormaPago(string filtro = null)
        {
            List<JsonCatalogos> res = null;
            JsonCatalogos elemento;
            try
            {
                // Created at the start of the try so failures return an empty list instead of
                // null.
                res = new List<JsonCatalogos>();
                List<FormaPago> formas = new List<FormaPago>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Only active payment methods are listed; a non-blank filter is applied
                    // case-insensitively against the description.
                    if (String.IsNullOrWhiteSpace(filtro))
                        formas = context.FormaPago.Where(e => e.Estado == true).ToList();
                    else formas = context.FormaPago.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado == true)).ToList();

                    foreach (FormaPago item in formas)
                    {
                        elemento = new JsonCatalogos();
                        elemento.codigo = item.IdFormaPago.ToString().Trim();
                        elemento.descripcion = item.Descripcion.ToString().Trim();
                        res.Add(elemento);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed like the other catalog endpoints.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }


        /// <summary>
        /// Obtiene el catalogo de Agente Seguros
        /// </summary>
        /// <param name="filtro">Filtro</param>
        [HttpGet]
        public List<JsonCatalogos> ObtenerAgenteSeguros(string filtro = null)
        {
            List<JsonCatalogos> res = null;
            JsonCatalogos elemento;
            try
            {
                // Created first so a failure returns an empty list rather than null.
                res = new List<JsonCatalogos>();
                List<AgenteSeguro> agentes = new List<AgenteSeguro>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // The filter for insurance agents is matched against NombreCompleto rather
                    // than Descripcion, again only among active rows.
                    if (String.IsNullOrWhiteSpace(filtro))
                        agentes = context.AgenteSeguro.Where(e => e.Estado == true).ToList();
                    else agentes = context.AgenteSeguro.Where(e => (e.NombreCompleto.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado == true)).ToList();

                    foreach (AgenteSeguro item in agentes)
                    {
                        elemento = new JsonCatalogos();
                        elemento.codigo = item.IdAgenteSeguro.ToString().Trim();
                        // The display text joins the trimmed name and license number as
                        // "<NombreCompleto> - Licencia:<NumLicencia>". A null NumLicencia or
                        // NombreCompleto throws here and ends the loop through the catch.
                        elemento.descripcion = item.NombreCompleto.ToString().Trim() + " - Licencia:" + item.NumLicencia.ToString().Trim();
                        res.Add(elemento);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and not rethrown; the list built so far is returned.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }


        /// <summary>
        /// Obtiene el catalogo de tipo de categoría de vehiculo
        /// </summary>
        /// <param name="filtro">Descipción del Catalogo</param>
        [System.Web.Http.HttpGet]
        public List<JsonCatalogos> ObtenerCategoriaVehiculo(string filtro = null)
        {
            List<JsonCatalogos> res = null;
            JsonCatalogos elemento;
            try
            {
                // Starting with an empty list means a failed query still returns an empty result.
                res = new List<JsonCatalogos>();
                List<CategoriaVehiculo> categorias = new List<CategoriaVehiculo>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Active vehicle categories only, with an optional case-insensitive substring
                    // filter on the trimmed description.
                    if (String.IsNullOrWhiteSpace(filtro))
                        categorias = context.CategoriaVehiculo.Where(e => e.Estado == true).ToList();
                    else categorias = context.CategoriaVehiculo.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado == true)).ToList();
                    
                    foreach (CategoriaVehiculo item in categorias)
                    {
                        elemento = new JsonCatalogos();
                        // The category key becomes the codigo text and the trimmed description
                        // becomes the display text.
                        elemento.codigo = item.IdCategoriaVehiculo.ToString().Trim();
                        elemento.descripcion = item.Descripcion.ToString().Trim();
                        res.Add(elemento);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the log and the method falls through to return the
                // list.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }


        /// <summary>
        /// Obtiene el catalogo de tipo carrocería del vehiculo
        /// </summary>
        /// <param name="filtro">Descipción </param>
        [System.Web.Http.HttpGet]
        public List<JsonCatalogos> ObtenerCarroceriaVehiculo(string filtro = null)
        {
            List<JsonCatalogos> res = null;
            JsonCatalogos elemento;
            try
            {
                // Starts with an empty list so failures return an empty list rather than null.
                res = new List<JsonCatalogos>();
                List<CarroceriaVehiculo> tipoC = new List<CarroceriaVehiculo>();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Active body types only. A non-blank filter keeps rows whose trimmed,
                    // lowercased description contains the trimmed, lowercased filter.
                    if (String.IsNullOrWhiteSpace(filtro))
                        tipoC = context.CarroceriaVehiculo.Where(e => e.Estado == true).ToList();
                    else tipoC = context.CarroceriaVehiculo.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado == true)).ToList();
                    
                    foreach (CarroceriaVehiculo item in tipoC)
                    {
                        elemento = new JsonCatalogos();
                        // The mapping is the same as for the other catalogs: the key as trimmed
                        // text plus the trimmed description.
                        elemento.codigo = item.IdCarroceriaVehiculo.ToString().Trim();
                        elemento.descripcion = item.Descripcion.ToString().Trim();
                        res.Add(elemento);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so callers cannot tell a failed query from an empty
                // catalog.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }
    }
}
