/*
 * Serves Web API endpoints that return lookup lists and sign-in results to a client form. Most
 * endpoints open a new PrendarioContext per call. When a filter is given, they keep rows whose
 * text column contains it, ignoring case and surrounding spaces, and they map each row to a
 * JsonCatalogos pair of codigo and descripcion. Apart from GetControlsSettings, each endpoint
 * catches its own exceptions, so callers get a null, empty or partly filled result instead of an
 * HTTP error. Sign-in and form settings go to UltimusManager and MenuManager, and the three
 * insurance lookups share ObtenerRubroSeguro, passing a different type value.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using Ultimus.Interfaces;
using Ultimus.Interfaces.UltimusForm;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class GlobalAPIController : ApiController
    {

        /// <summary>
        /// The form key is passed first and the filter key second to
        /// MenuManager.GetControlsSetting, which is the reverse of this method's parameter order.
        /// There is no try/catch here, so any exception reaches the Web API pipeline as an error
        /// response.
        /// </summary>
        [HttpGet]
        public FormSettingsJSON GetControlsSettings(string keyfiltro, string keyformulario)
        {
            return new MenuManager().GetControlsSetting(keyformulario, keyfiltro);
        }

        /// <summary>
        /// Autenticación de usuario en Ultimus
        /// </summary>
        [HttpPost]
        public AutenticacionUltimus UserAutenticate([FromBody] CredencialesUsuario request)
        {
            // The result is created before the try so that the catch block can fill its
            // ResultadoTransaccion and the same object is returned on both paths.
            var result = new AutenticacionUltimus();

            try
            {
                // The signature base path is read before the credential check. If reading it
                // throws, control goes to the catch with Autenticado still at its default of false
                // and no authentication attempted.
                string rutaFirma = new ObtieneParametros().GetValueKeyRegedit("UltimusSignatureUrl", false);
                result.Autenticado = new UltimusManager().Autenticate(request.Usuario, request.Contrasena);
                // The signature path is requested only when Autenticate succeeded, so a failed
                // sign-in comes back without a RutaFirma value.
                if (result.Autenticado)
                    result.RutaFirma = new UltimusManager().GetSignature(request.Usuario, rutaFirma);

            }
            catch (Exception ex)
            {
                // Resultado is set false and Error receives ex.ToString(), which holds the
                // exception type, message and stack trace. Unlike the catalog endpoints, nothing
                // is written to the log here.
                result.ResultadoTransaccion.Resultado = false;
                result.ResultadoTransaccion.Error = ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// Obtiene Rubro Seguro tipo Auto
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerRubroSeguroAuto(string filtro = null)
        {
            // resultado starts as null, so if ObtenerRubroSeguro throws, the caller receives null
            // rather than an empty list.
            List<Json.JsonCatalogos> resultado = null;
            try
            {
                // The three insurance endpoints differ only in the EnumTipoRubroSeguro value
                // passed here; filtro is handed on unchanged, including null.
                resultado = ObtenerRubroSeguro(EnumTipoRubroSeguro.Auto, filtro);
            }
            catch (Exception ex)
            {
                // The exception is logged under the application name and then swallowed, so the
                // HTTP response still succeeds and carries the null list.
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene Rubro Seguro tipo Vida
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerRubroSeguroVida(string filtro = null)
        {
            List<Json.JsonCatalogos> resultado = null;
            try
            {
                // Same flow as the Auto lookup, with the Vida type.
                resultado = ObtenerRubroSeguro(EnumTipoRubroSeguro.Vida, filtro);
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene Rubro Seguro tipo Desempleo
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerRubroSeguroDesempleo(string filtro = null)
        {
            List<Json.JsonCatalogos> resultado = null;
            try
            {
                // Same flow as the Auto lookup, with the Desempleo type.
                resultado = ObtenerRubroSeguro(EnumTipoRubroSeguro.Desempleo, filtro);
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene el listado de Tipo de Fuente de Ingreso
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoFuenteIngreso(string filtro = null)
        {
            // Starting from an empty list means a failure before any row is mapped returns an
            // empty list, not null. A failure partway through the loop returns the rows added so
            // far.
            List<Json.JsonCatalogos> resultado = new List<Json.JsonCatalogos>();
            try
            {
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    List<TipoFuenteIngreso> model = new List<TipoFuenteIngreso>();
                    // A null, empty or whitespace-only filtro returns every row. Otherwise both
                    // the column and the filter are trimmed and lowercased before a substring
                    // test, so a filtro of " SAL " becomes "sal" and would match a Descripcion of
                    // "Salario".
                    if (string.IsNullOrWhiteSpace(filtro))
                        model = modelContext.TipoFuenteIngreso.ToList();
                    else
                        model = modelContext.TipoFuenteIngreso.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();

                    // Each entity becomes one catalog item, with the numeric key as text in codigo
                    // and the trimmed description in descripcion.
                    foreach (var fuenteIngresoModel in model)
                    {
                        Json.JsonCatalogos fuenteIngreso = new Json.JsonCatalogos();
                        fuenteIngreso.codigo = Convert.ToString(fuenteIngresoModel.IdFuenteIngreso).Trim();
                        fuenteIngreso.descripcion = Convert.ToString(fuenteIngresoModel.Descripcion).Trim();

                        resultado.Add(fuenteIngreso);
                    }
                }
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene el listado de Tipo de Empleador
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoEmpleador(string filtro = null)
        {
            // The same empty-list start as the income-source lookup, so errors yield an empty or
            // partial list.
            List<Json.JsonCatalogos> resultado = new List<Json.JsonCatalogos>();
            try
            {
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    List<TipoEmpleador> model = new List<TipoEmpleador>();
                    // The filter rule is the same as elsewhere: the filter is trimmed, matched
                    // without regard to case, and may match any part of Descripcion.
                    if (string.IsNullOrWhiteSpace(filtro))
                        model = modelContext.TipoEmpleador.ToList();
                    else
                        model = modelContext.TipoEmpleador.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();

                    foreach (var empleadorModel in model)
                    {
                        Json.JsonCatalogos empleador = new Json.JsonCatalogos();
                        // codigo carries IdTipoEmpleador converted to text and trimmed, which is
                        // the value a client sends back to identify the employer type.
                        empleador.codigo = Convert.ToString(empleadorModel.IdTipoEmpleador).Trim();
                        empleador.descripcion = Convert.ToString(empleadorModel.Descripcion).Trim();

                        resultado.Add(empleador);
                    }
                }
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene el listado de las Provincias
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerProvincia(string filtro = null)
        {
            List<Json.JsonCatalogos> resultado = new List<Json.JsonCatalogos>();
            try
            {
                // A context is opened for this call only and disposed when the using block ends,
                // after the list has been built.
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    List<Provincia> model = new List<Provincia>();
                    // No filter returns all provinces; a filter keeps those whose Descripcion
                    // contains it, ignoring case and surrounding spaces.
                    if (string.IsNullOrWhiteSpace(filtro))
                        model = modelContext.Provincia.ToList();
                    else
                        model = modelContext.Provincia.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();

                    foreach (var provinciaModel in model)
                    {
                        Json.JsonCatalogos provincia = new Json.JsonCatalogos();
                        // IdProvincia is the code a client passes as id to ObtenerCanton to list
                        // that province's cantons.
                        provincia.codigo = Convert.ToString(provinciaModel.IdProvincia).Trim();
                        provincia.descripcion = Convert.ToString(provinciaModel.Descripcion).Trim();

                        resultado.Add(provincia);
                    }
                }
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene el listado de Cantones
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerCanton(string filtro = null, string id = null)
        {
            List<Json.JsonCatalogos> resultado = new List<Json.JsonCatalogos>();
            try
            {
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    // The whole Canton table is loaded here, and both the province restriction and
                    // the text filter then run in memory with LINQ to Objects over this list.
                    List<Canton> model = modelContext.Canton.ToList();

                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        // A non-numeric id makes Convert.ToInt32 throw a FormatException. The
                        // catch logs it, and the caller gets an empty list.
                        int IdProvincia = Convert.ToInt32(id);
                        model = model.Where(e => e.IdProvincia == IdProvincia).ToList();
                    }
                    // The two filters combine: id "3" with filtro "san" keeps only cantons of
                    // province 3 whose trimmed, lowercased Descripcion contains "san". The
                    // no-filter branch just copies the list.
                    if (string.IsNullOrWhiteSpace(filtro))
                        model = model.ToList();
                    else
                        model = model.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower())).ToList();

                    foreach (var cantonModel in model)
                    {
                        Json.JsonCatalogos canton = new Json.JsonCatalogos();
                        // IdCanton is the code a client passes as id to ObtenerDistrito to narrow
                        // districts to this canton.
                        canton.codigo = Convert.ToString(cantonModel.IdCanton).Trim();
                        canton.descripcion = Convert.ToString(cantonModel.Descripcion).Trim();

                        resultado.Add(canton);
                    }
                }
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene el listado de los distritos
        /// </summary>

        [HttpGet]
        public List<JsonCatalogos> ObtenerDistrito(string filtro = null, string id = null)
        {
            List<Json.JsonCatalogos> resultado = new List<Json.JsonCatalogos>();
            try
            {
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    // The whole Distrito table is loaded before any filtering, in the same pattern
                    // as ObtenerCanton.
                    List<Distrito> model = modelContext.Distrito.ToList();

                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        // id is read as a canton key, so an id of "12" keeps only districts with
                        // IdCanton 12. Non-numeric text throws and produces an empty list through
                        // the catch.
                        int IdCanton = Convert.ToInt32(id);
                        model = model.Where(e => e.IdCanton == IdCanton).ToList();
                    }
                    if (string.IsNullOrWhiteSpace(filtro))
                        model = model.ToList();
                    else
                        model = model.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower())).ToList();

                    foreach (var distritoModel in model)
                    {
                        Json.JsonCatalogos canton = new Json.JsonCatalogos();
                        canton.codigo = Convert.ToString(distritoModel.IdDistrito).Trim();
                        canton.descripcion = Convert.ToString(distritoModel.Descripcion).Trim();

                        resultado.Add(canton);
                    }
                }
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene el listado de los Puestos
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerPuestoTrabajo(string filtro = null)
        {
            List<Json.JsonCatalogos> resultado = new List<Json.JsonCatalogos>();
            try
            {
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    List<PuestoActual> model = new List<PuestoActual>();
                    // An empty filter returns every job title; otherwise rows are kept whose
                    // Descripcion contains the trimmed, lowercased filter.
                    if (string.IsNullOrWhiteSpace(filtro))
                        model = modelContext.PuestoActual.ToList();
                    else
                        model = modelContext.PuestoActual.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();

                    foreach (var puestoActualModel in model)
                    {
                        Json.JsonCatalogos puesto = new Json.JsonCatalogos();
                        puesto.codigo = Convert.ToString(puestoActualModel.IdPuestoActual).Trim();
                        puesto.descripcion = Convert.ToString(puestoActualModel.Descripcion).Trim();

                        resultado.Add(puesto);
                    }
                }
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene el listado de las Empresas Planilla
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerEmpresaPlanilla(string filtro = null)
        {
            List<Json.JsonCatalogos> resultado = new List<Json.JsonCatalogos>();
            try
            {
                // The list is built from three fixed entries. filtro is not consulted and no
                // database is read, so every call returns the codes "1" to "3" in that order.
                Json.JsonCatalogos empresaPlanilla = new Json.JsonCatalogos();

                empresaPlanilla.codigo = "1";
                empresaPlanilla.descripcion = "EMPRESA 1";
                resultado.Add(empresaPlanilla);

                empresaPlanilla = new Json.JsonCatalogos();
                empresaPlanilla.codigo = "2";
                empresaPlanilla.descripcion = "EMPRESA 2";
                resultado.Add(empresaPlanilla);

                empresaPlanilla = new Json.JsonCatalogos();
                empresaPlanilla.codigo = "3";
                empresaPlanilla.descripcion = "EMPRESA 3";
                resultado.Add(empresaPlanilla);

            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerPais(string filtro = null)
        {
            // resultado starts as null, so a database failure returns null instead of an empty
            // list.
            List<Json.JsonCatalogos> resultado = null;
            try
            {
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    // Only rows with Estado true are included, and the filter is matched against
                    // the Pais column. codigo is IdNacionalidad as text and descripcion is the
                    // Pais value.
                    resultado = (
                                string.IsNullOrWhiteSpace(filtro)
                                    ? modelContext.Nacionalidad.Where(t => t.Estado == true)
                                    : modelContext.Nacionalidad.Where(t => t.Estado == true && t.Pais.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true)
                                // The SQLite provider leaves int.ToString() untranslated, so the projection runs in memory.
                                ).AsEnumerable().Select(t => new JsonCatalogos
                                {
                                    codigo = t.IdNacionalidad.ToString(),
                                    descripcion = t.Pais
                                }).ToList();
                }
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerNacionalidad(string filtro = null)
        {
            List<Json.JsonCatalogos> resultado = null;
            try
            {
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    // This reads the same Nacionalidad rows and filters on Pais just as
                    // ObtenerPais does, but returns Descripcion as the label. A search matches on
                    // the country name even though the text shown is the Descripcion value.
                    resultado = (
                                string.IsNullOrWhiteSpace(filtro)
                                    ? modelContext.Nacionalidad.Where(t => t.Estado == true)
                                    : modelContext.Nacionalidad.Where(t => t.Estado == true && t.Pais.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true)
                                // The SQLite provider leaves int.ToString() untranslated, so the projection runs in memory.
                                ).AsEnumerable().Select(t => new JsonCatalogos
                                {
                                    codigo = t.IdNacionalidad.ToString(),
                                    descripcion = t.Descripcion
                                }).ToList();
                }
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerGenero(string filtro = null)
        {
            List<Json.JsonCatalogos> resultado = null;
            try
            {
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    // IdGenero is assigned to codigo with no conversion, and the projection stays
                    // part of the database query because no AsEnumerable step comes before Select.
                    resultado = (
                                string.IsNullOrWhiteSpace(filtro)
                                    ? modelContext.Genero.Where(t => t.Estado == true)
                                    : modelContext.Genero.Where(t => t.Estado == true && t.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true)
                                ).Select(t => new JsonCatalogos
                                {
                                    codigo = t.IdGenero,
                                    descripcion = t.Descripcion
                                }).ToList();
                }
            }
            catch (Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerProfesion(string filtro = null)
        {
            List<Json.JsonCatalogos> resultado = null;
            try
            {
                using (PrendarioContext modelContext = new PrendarioContext())
                {
                    // Only active professions, those with Estado true, are listed. With a filter,
                    // they must also contain it in Descripcion, ignoring case and surrounding
                    // spaces.
                    resultado = (
                                string.IsNullOrWhiteSpace(filtro)
                                    ? modelContext.Profesion.Where(t => t.Estado == true)
                                    : modelContext.Profesion.Where(t => t.Estado == true && t.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true)
                                ).Select(t => new JsonCatalogos
                                {
                                    codigo = t.IdProfesion.ToString(),
                                    descripcion = t.Descripcion
                                }).ToList();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the null resultado is returned to the
                // caller.
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }
    }
}
