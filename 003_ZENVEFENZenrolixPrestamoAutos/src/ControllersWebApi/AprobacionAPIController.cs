/*
 * Serves HTTP GET lookup lists for the approval screens by reading rows flagged as active from
 * catalog tables through PrendarioContext. Seven methods turn each row into a JsonCatalogos pair,
 * with codigo holding the key and descripcion the text, and some narrow the rows with an optional
 * filtro query value. The last four return the entity rows themselves. Each method opens and
 * disposes its own context, so calls share no state apart from log. Errors are caught and logged
 * rather than thrown, so callers get an empty or partly filled list, or null for the entity
 * methods.
 */
using System;
using Ultimus.Utilitarios;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class AprobacionAPIController : ApiController
    {
		/// <summary>
		/// Returns active vehicle agencies. Filtering is by description text, so a blank filtro
		/// returns the whole active list.
		/// </summary>
		[HttpGet]
        public List<JsonCatalogos> ObtenerAgenciaVehiculo(string filtro = null)
        {
            List<JsonCatalogos> listaJson = null;
            List<AgenciaVehiculo> listaDatos;
            JsonCatalogos catRegistro;
            try
            {
                //Control en el codigo
                listaJson = new List<JsonCatalogos>();
                listaDatos = new List<AgenciaVehiculo>();

                //Control de registros en la base de datos 
                using (var Context = new PrendarioContext())
                {
                    // Null, empty or whitespace-only filtro skips filtering. Otherwise both sides
                    // are trimmed and lower-cased before a substring test, so filtro " nor "
                    // matches a description "Agencia Norte". These string calls sit inside the
                    // query expression, so the query provider must translate them rather than run
                    // them in memory.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = Context.AgenciaVehiculo.Where(e => e.Estado == true).ToList();

                    else
                        listaDatos = Context.AgenciaVehiculo.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();


                    // Descripcion.ToString() throws if a row's description is null. The catch then
                    // returns only the items added before that row.
                    foreach (AgenciaVehiculo catDato in listaDatos)
                    {
                        catRegistro = new JsonCatalogos();
                        catRegistro.codigo = catDato.IdAgenciaVehiculo.ToString().Trim();
                        catRegistro.descripcion = catDato.Descripcion.ToString().Trim();
                        listaJson.Add(catRegistro);
                    }

                }
            }
            catch (Exception ex)
            {
                // The exception goes only to log.EscribirArchivo, tagged with the application
                // name. Execution then falls through to the return below.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            // An error after the list was created still returns a list, so callers cannot tell a
            // failure from an empty catalog.
            return listaJson;
        }

        /// <summary>
        /// Returns active sub-agencies. Here filtro is read as an agency key, not as text to search
        /// for.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerSubAgenciaVehiculo(string filtro = null)
        {
            int IdAgenciaVehiculo = 0;
            List<JsonCatalogos> listaJson = null;
            List<SubAgenciaVehiculo> listaDatos;
            JsonCatalogos catRegistro;
            try
            {
                //Control en el codigo
                listaJson = new List<JsonCatalogos>();
                listaDatos = new List<SubAgenciaVehiculo>();

                //Control de registros en la base de datos 
                using (var Context = new PrendarioContext())
                {
                    // TryParse leaves IdAgenciaVehiculo at 0 when filtro is null, blank or not a
                    // number. For example, "12" limits results to agency 12, while "abc" or "0"
                    // falls into the else branch and returns every active sub-agency.
                    int.TryParse(filtro, out IdAgenciaVehiculo);
                    if (IdAgenciaVehiculo != 0)
                        listaDatos = Context.SubAgenciaVehiculo.Where(e => e.IdAgenciaVehiculo == IdAgenciaVehiculo && e.Estado == true).ToList();

                    else
                        listaDatos = Context.SubAgenciaVehiculo.Where(e => e.Estado == true).ToList();


                    // Each row is mapped to the same key and description shape as the agency list.
                    // A null description ends the loop early through the catch.
                    foreach (SubAgenciaVehiculo catDato in listaDatos)
                    {
                        catRegistro = new JsonCatalogos();
                        catRegistro.codigo = catDato.IdSubAgenciaVehiculo.ToString().Trim();
                        catRegistro.descripcion = catDato.Descripcion.ToString().Trim();
                        listaJson.Add(catRegistro);
                    }

                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return listaJson;
        }

        /// <summary>
        /// Returns active credit periods. Here Estado is compared with the integer 1 rather than
        /// true.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerPeriodoCredito(string filtro = null)
        {
            List<JsonCatalogos> listaJson = null;
            List<PeriodoCredito> listaDatos;
            JsonCatalogos catRegistro;
            try
            {
                //Control en el codigo
                listaJson = new List<JsonCatalogos>();
                listaDatos = new List<PeriodoCredito>();

                //Control de registros en la base de datos 
                using (var Context = new PrendarioContext())
                {
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = Context.PeriodoCredito.Where(e => e.Estado == 1).ToList();
                    else
                    {
                        // int.Parse accepts surrounding spaces, so " 24 " works. A non-numeric
                        // filtro such as "doce" throws FormatException, which is logged, and the
                        // method returns an empty list.
                        int meses = int.Parse(filtro);
                        listaDatos = Context.PeriodoCredito.Where(e => e.Meses == meses && e.Estado == 1).ToList();
                    }


                    foreach (PeriodoCredito catDato in listaDatos)
                    {
                        catRegistro = new JsonCatalogos();
                        catRegistro.codigo = catDato.IdPeriodoCredito.ToString().Trim();
                        // The description holds the month count as text, so a row with Meses 24
                        // yields descripcion "24", not a stored label.
                        catRegistro.descripcion = catDato.Meses.ToString().Trim();
                        listaJson.Add(catRegistro);
                    }

                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return listaJson;
        }

        /// <summary>
        /// Returns active exceptions. Unlike the agency search, a non-blank filtro must equal the
        /// stored description exactly.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerExcepciones(string filtro = null)
        {
            List<JsonCatalogos> listaJson = null;
            List<Excepciones> listaDatos;
            JsonCatalogos catRegistro;
            try
            {
                //Control en el codigo
                listaJson = new List<JsonCatalogos>();
                listaDatos = new List<Excepciones>();

                //Control de registros en la base de datos 
                using (var Context = new PrendarioContext())
                {
                    // The filtro is compared without trimming or lower-casing, so " Garantia" does
                    // not match "Garantia".
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = Context.Excepciones.Where(e => e.Estado == true).ToList();
                    else
                        listaDatos = Context.Excepciones.Where(e => e.Descripcion == filtro && e.Estado == true).ToList();


                    foreach (Excepciones catDato in listaDatos)
                    {
                        catRegistro = new JsonCatalogos();
                        catRegistro.codigo = catDato.IdExcepcion.ToString().Trim();
                        catRegistro.descripcion = catDato.Descripcion.ToString().Trim();
                        listaJson.Add(catRegistro);
                    }

                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return listaJson;
        }

        /// <summary>
        /// Returns active recommendations. Blank filtro and exact-match filtro are handled the same
        /// way as in ObtenerExcepciones.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerRecomendacion(string filtro = null)
        {
            List<JsonCatalogos> listaJson = null;
            List<Recomendacion> listaDatos;
            JsonCatalogos catRegistro;
            try
            {
                //Control en el codigo
                listaJson = new List<JsonCatalogos>();
                listaDatos = new List<Recomendacion>();

                //Control de registros en la base de datos 
                using (var Context = new PrendarioContext())
                {
                    // Only a whole-description match is returned, so a partial word gives an empty
                    // list rather than an error.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = Context.Recomendacion.Where(e => e.Estado == true).ToList();
                    else
                        listaDatos = Context.Recomendacion.Where(e => e.Descripcion == filtro && e.Estado == true).ToList();


                    foreach (Recomendacion catDato in listaDatos)
                    {
                        catRegistro = new JsonCatalogos();
                        catRegistro.codigo = catDato.IdRecomendacion.ToString().Trim();
                        catRegistro.descripcion = catDato.Descripcion.ToString().Trim();
                        listaJson.Add(catRegistro);
                    }

                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return listaJson;
        }

        /// <summary>
        /// Returns active reasons, limited in both branches to rows whose IdTipoMotivo is 1.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerMotivoRechazo(string filtro = null)
        {
            List<JsonCatalogos> listaJson = null;
            List<Motivo> listaDatos;
            JsonCatalogos catRegistro;
            try
            {
                //Control en el codigo
                listaJson = new List<JsonCatalogos>();
                listaDatos = new List<Motivo>();

                //Control de registros en la base de datos 
                using (var Context = new PrendarioContext())
                {
                    // The IdTipoMotivo == 1 condition is repeated in each branch. A filtered call
                    // therefore never returns reasons of another type, even if their description
                    // matches.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = Context.Motivo.Where(e => e.Estado == true && e.IdTipoMotivo == 1).ToList();
                    else
                        listaDatos = Context.Motivo.Where(e => e.Descripcion == filtro && e.Estado == true && e.IdTipoMotivo == 1).ToList();


                    foreach (Motivo catDato in listaDatos)
                    {
                        catRegistro = new JsonCatalogos();
                        catRegistro.codigo = catDato.IdMotivo.ToString().Trim();
                        catRegistro.descripcion = catDato.Descripcion.ToString().Trim();
                        listaJson.Add(catRegistro);
                    }

                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return listaJson;
        }

        /// <summary>
        /// Returns active formalization conditions, with the same blank or exact-description
        /// filtering as the other catalog methods.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerCondicionesFormalizacion(string filtro = null)
        {
            List<JsonCatalogos> listaJson = null;
            List<CondicionesFormalizacion> listaDatos;
            JsonCatalogos catRegistro;
            try
            {
                //Control en el codigo
                listaJson = new List<JsonCatalogos>();
                listaDatos = new List<CondicionesFormalizacion>();

                //Control de registros en la base de datos 
                using (var Context = new PrendarioContext())
                {
                    // A whitespace-only filtro counts as blank and returns every active condition.
                    if (string.IsNullOrWhiteSpace(filtro))
                        listaDatos = Context.CondicionesFormalizacion.Where(e => e.Estado == true).ToList();
                    else
                        listaDatos = Context.CondicionesFormalizacion.Where(e => e.Descripcion == filtro && e.Estado == true).ToList();


                    foreach (CondicionesFormalizacion catDato in listaDatos)
                    {
                        catRegistro = new JsonCatalogos();
                        catRegistro.codigo = catDato.IdCondicionesFormalizacion.ToString().Trim();
                        catRegistro.descripcion = catDato.Descripcion.ToString().Trim();
                        listaJson.Add(catRegistro);
                    }

                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return listaJson;
        }
        /// <summary>
        /// Returns active payment-capacity rows as entities rather than JsonCatalogos. It takes no
        /// filter argument.
        /// </summary>
        [HttpGet]
        public ICollection<CapacidadPago> ObtenerCapacidadPago()
        {

            // The collection starts as null and is only replaced on success. A failing query
            // therefore hands the caller null, not an empty list.
            ICollection<CapacidadPago> CapacidadPagoCollection = null;
            try
            {
                using (var context = new PrendarioContext())
                {
                    // ToList runs the query while the context is still open. Returning the
                    // deferred query instead would make it execute after the using block has
                    // disposed the context.
                    CapacidadPagoCollection = context.CapacidadPago.Where(d => d.Estado == true).ToList();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return CapacidadPagoCollection;
        }

        /// <summary> ObtenerComportamientoPagoHistorico </summary>
        [HttpGet]
        public ICollection<ComportamientoPagoHistorico> ObtenerComportamientoPagoHistorico()
        {
            // Follows the same pattern as ObtenerCapacidadPago: active rows are loaded inside the
            // context's lifetime, and the result is null on error.
            ICollection<ComportamientoPagoHistorico> ComportamientoPagoHistoricoCollection = null;
            try
            {
                using (var context = new PrendarioContext())
                {
                    // The filter is only Estado == true, so inactive historical payment-behaviour
                    // rows are never returned.
                    ComportamientoPagoHistoricoCollection = context.ComportamientoPagoHistorico.Where(d => d.Estado == true).ToList();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return ComportamientoPagoHistoricoCollection;
        }
        /// <summary>
        /// Returns active delinquency rows as entities, with no filtering beyond Estado.
        /// </summary>
        [HttpGet]
        public ICollection<Morosidad> ObtenerMorosidad()
        {
            ICollection<Morosidad> MorosidadCollection = null;
            try
            {
                using (var context = new PrendarioContext())
                {
                    // The list is built before disposal, so the returned collection does not
                    // depend on the context after this method exits.
                    MorosidadCollection = context.Morosidad.Where(d => d.Estado == true).ToList();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return MorosidadCollection;
        }
        /// <summary>
        /// Returns active income-source types. As with the other entity methods, a failure is
        /// logged and null is returned.
        /// </summary>
        [HttpGet]
        public ICollection<TipoFuenteIngreso> ObtenerFuenteIngreso()
        {
            ICollection<TipoFuenteIngreso> TipoFuenteIngresoCollection = null;
            try
            {
                using (var context = new PrendarioContext())
                {
                    // This is the last of the unfiltered entity lookups. Only rows with Estado
                    // true are included.
                    TipoFuenteIngresoCollection = context.TipoFuenteIngreso.Where(d => d.Estado == true).ToList();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            // Callers should check for null, because this value stays unset whenever the query
            // throws.
            return TipoFuenteIngresoCollection;
        }
    }
}
