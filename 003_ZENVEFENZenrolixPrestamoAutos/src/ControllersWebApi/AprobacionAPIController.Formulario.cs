/*
 * Web API actions that read and save the approval data of a solicitud: its
 * SensibilizacionSolicitud row, the active PeriodoReajuste catalog, stability analyses, approval
 * conclusion, guarantee vehicle data, quotation vehicle data and formalization conditions. Each
 * action opens its own PrendarioContext and disposes it before returning. The two saving actions
 * run inside an explicit database transaction that is committed only after the final SaveChanges,
 * so disposing it uncommitted rolls back earlier partial saves. Exceptions are logged and
 * swallowed: reads return what was built so far, writes report ERROR in CodigoRespuesta.
 */
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Data.Entity;
using System.Data.Entity.Validation;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class AprobacionAPIController : ApiController
    {
        [HttpGet]
        public SensibilizacionSolicitud ObtenerCuotaEsc3(int idSolicitud)
        {
            // This empty instance is returned only if the query throws; a query with no matching
            // IdSolicitud replaces it with null from FirstOrDefault.
            var objeto = new SensibilizacionSolicitud();
            try
            {
                using (var db = new PrendarioContext())
                {
                    // Only the first row for the solicitud is returned, with no ordering applied.
                    objeto = db.SensibilizacionSolicitud.Where(x => x.IdSolicitud == idSolicitud).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return objeto;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerPeriodoReajuste(string filtro = null, string codigo = null)
        {
            // Set to an empty list inside the try, so callers get null only if that allocation
            // fails; an exception during mapping returns the items added before it.
            List<JsonCatalogos> lstGenero = null;
            List<PeriodoReajuste> genero;
            try
            {
                lstGenero = new List<JsonCatalogos>();
                genero = new List<PeriodoReajuste>();
                // filtro takes precedence over codigo, and each is matched as a trimmed,
                // case-insensitive substring, so filtro " MES " matches a description "Mensual".
                // With neither given, every row with Estado true is returned.
                using (var contexto = new PrendarioContext())
                {
                    //cargar todos los registros del catalogo
                    if (!string.IsNullOrWhiteSpace(filtro))
                        genero = contexto.PeriodoReajuste.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();
                    else if (!string.IsNullOrWhiteSpace(codigo))
                        genero = contexto.PeriodoReajuste.Where(e => e.IdPeriodoReajuste.Trim().ToLower().Contains(codigo.Trim().ToLower()) == true && e.Estado == true).ToList();
                    else
                        genero = contexto.PeriodoReajuste.Where(e => e.Estado == true).ToList();

                    //recorrer para asignar los datos
                    foreach (var element in genero)
                    {
                        // IdPeriodoReajuste is a string (it is trimmed in the query), and both
                        // fields are trimmed again so padded database values come back clean.
                        var gen = new JsonCatalogos();
                        gen.codigo = element.IdPeriodoReajuste.ToString().Trim();
                        gen.descripcion = element.Descripcion.ToString().Trim();
                        lstGenero.Add(gen);
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return lstGenero;
        }

        [HttpPost]
        public JsonResponseBase GuardarDatos([FromBody]JsonAprobacion Model)
        {
            // Placeholder only; a fresh instance is created for each analysis item in the loop
            // below.
            var analisisEstabilidad = new AnalisisEstabilidad();

            var JsonResponse = new JsonResponseBase();
            // These two new entities are added only when no row exists yet for the solicitud;
            // otherwise the tracked existing row is updated instead.
            var DatosAprobacion = new DatosAprobacion();
            var Garantia = new Garantia();
            try
            {
                using (var contexto = new PrendarioContext())
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    // Only the solicitante of type 1 is used, with its Cliente eagerly loaded so
                    // its risk fields can be edited; when none exists the client update is skipped
                    // without error.
                    var solicitante = contexto.Solicitante.Include(f => f.Cliente).Where(q => q.IdSolicitud == Model.IdSolicitud  && q.IdTipoSolicitante == 1).FirstOrDefault();
                    if (solicitante != null && solicitante.Cliente != null)
                    {
                        solicitante.Cliente.IdCategoriaRiesgo = Model.IdCategoriaRiesgo;
                        solicitante.Cliente.IdMorosidad = Model.IdMorosidad;
                        solicitante.Cliente.IdComportamientoPagoHistorico = Model.IdComportamientoPagoHistorico;
                        solicitante.Cliente.IdCapacidadPago = Model.IdCapacidadPago;
                        solicitante.Cliente.GeneradorMonedaExtranjera = Model.GeneradorMonedaExtranjera;
                        contexto.Entry(solicitante.Cliente).State = EntityState.Modified;
                    }

                    var analisis = contexto.AnalisisEstabilidad.Where(a => a.IdSolicitud == Model.IdSolicitud).ToList();
                    // The existing analyses are deleted and saved first, so the save replaces the
                    // whole set. Because this runs in the transaction, a failure later in the
                    // method rolls the deletion back.
                    contexto.AnalisisEstabilidad.RemoveRange(analisis);
                    contexto.SaveChanges();

                    // A null AnalisisEstabilidad list throws here and is reported as ERROR, and
                    // items with IdCliente 0 are skipped.
                    foreach (var item in Model.AnalisisEstabilidad)
                    {
                        if (item.IdCliente != 0)
                        {
                            analisisEstabilidad = new AnalisisEstabilidad();

                            analisisEstabilidad.IdSolicitud = Model.IdSolicitud;
                            analisisEstabilidad.IdCliente = item.IdCliente;
                            analisisEstabilidad.TipoCliente = item.TipoCliente;
                            analisisEstabilidad.AntiguedadLaboral = item.AntiguedadLaboral;
                            analisisEstabilidad.AnnosExperienciaNegocio = item.AnnosExperienciaNegocio;
                            analisisEstabilidad.RiesgoConcentracion = item.RiesgoConcentracion;
                            analisisEstabilidad.ActividadEmpresa = item.ActividadEmpresa;
                            analisisEstabilidad.NivelSocioeconomico = item.NivelSocioeconomico;
                            analisisEstabilidad.VecesIngresoNetoCubreCuota = item.VecesIngresoNetoCubreCuota;

                            contexto.AnalisisEstabilidad.Add(analisisEstabilidad);                                                      
                        }
                    }

                    // Guardar Datos Aprobacion
                    var datosAprobacion = contexto.DatosAprobacion.Where(d => d.IdSolicitud == Model.IdSolicitud).FirstOrDefault();
                    if (datosAprobacion == null)
                    {
                        // The key is computed in code as the current maximum plus one, or 1 for an
                        // empty table; with existing ids 3 and 7 the new row gets 8.
                        int codigoAutoDatosAprobacion = 1;
                        if (contexto.DatosAprobacion.Count() > 0)
                            codigoAutoDatosAprobacion = contexto.DatosAprobacion.Max(q => q.IdDatosAprobacion) + 1;

                        DatosAprobacion.IdDatosAprobacion = codigoAutoDatosAprobacion;
                        DatosAprobacion.IdSolicitud = Model.IdSolicitud;
                        // Model.DatosAprobacion must be non-null on both branches or the exception
                        // handler reports ERROR.
                        DatosAprobacion.ConclusionJustificacion = Model.DatosAprobacion.ConclusionJustificacion;
                        contexto.DatosAprobacion.Add(DatosAprobacion);

                    }
                    else if (datosAprobacion != null)
                    {
                        datosAprobacion.ConclusionJustificacion = Model.DatosAprobacion.ConclusionJustificacion;
                        contexto.Entry(datosAprobacion).State = EntityState.Modified;
                    }

                    // Guardar Datos Garantia
                    var datosGarantia = contexto.Garantia.Where(x => x.IdSolicitud == Model.IdSolicitud).FirstOrDefault();
                    if (datosGarantia == null)
                    {
                        // Same max-plus-one key scheme as DatosAprobacion, applied to the Garantia
                        // table.
                        int codigoAutoGarantia = 1;
                        if (contexto.Garantia.Count() > 0)
                            codigoAutoGarantia = contexto.Garantia.Max(q => q.IdGarantia) + 1;

                        Garantia.IdGarantia = codigoAutoGarantia;
                        Garantia.IdSolicitud = Model.IdSolicitud;
                        // Model.Garantia must be non-null; the same five vehicle fields are copied
                        // on insert and on update.
                        Garantia.IdCarroceriaVehiculo = Model.Garantia.IdCarroceriaVehiculo;
                        Garantia.Chasis = Model.Garantia.Chasis;
                        Garantia.Motor = Model.Garantia.Motor;
                        Garantia.Placa = Model.Garantia.Placa;
                        Garantia.InscritoANombre = Model.Garantia.InscritoANombre;
                        contexto.Garantia.Add(Garantia);

                    }
                    else if (datosGarantia != null)
                    {
                        datosGarantia.IdCarroceriaVehiculo = Model.Garantia.IdCarroceriaVehiculo;
                        datosGarantia.Chasis = Model.Garantia.Chasis;
                        datosGarantia.Motor = Model.Garantia.Motor;
                        datosGarantia.Placa = Model.Garantia.Placa;
                        datosGarantia.InscritoANombre = Model.Garantia.InscritoANombre;
                        contexto.Entry(datosGarantia).State = EntityState.Modified;
                    }

                    var solicitud = contexto.Solicitud.Where(x => x.IdSolicitud == Model.IdSolicitud).FirstOrDefault();
                    // If the solicitud does not exist, solicitud.IdCotizacion throws, and the
                    // whole save, including the analysis deletion, is rolled back and reported as
                    // ERROR.
                    var cotizacion = contexto.Cotizacion.Where(x => x.IdCotizacion == solicitud.IdCotizacion).FirstOrDefault();
                    if(cotizacion != null)
                    {
                        cotizacion.IdMarcaVehiculo = Model.IdMarcaVehiculo;
                        cotizacion.IdEstiloVehiculo = Model.IdEstiloVehiculo;
                        cotizacion.IdAnnoVehiculo = Model.IdAnnoVehiculo;
                        cotizacion.IdUsoVehiculo = Model.IdUsoVehiculo;
                        cotizacion.ValorVehiculo = Model.ValorVehiculo;
                        contexto.Entry(cotizacion).State = EntityState.Modified;
                    }

                    // This one SaveChanges persists the analysis inserts, client, approval,
                    // guarantee and quotation changes together before the commit.
                    contexto.SaveChanges();
                    transaccion.Commit();
                    JsonResponse.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                }
            }
            catch (DbEntityValidationException ex)
            {
                // Flattens every property validation message across all failing entities into one
                // "; "-separated string, which is both logged and returned in
                // DescripcionRespuesta.
                var errorMessages = ex.EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage);
                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = ex.Message + " The validation errors are: " + fullErrorMessage;
                UltimusLogs.logger.Error(exceptionMessage);
                JsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                JsonResponse.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                // Unlike validation failures, other exceptions return only the ERROR code with no
                // description.
                JsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }

            return JsonResponse;
        }
        // Confirmar Condiciones de formalizacion
        [HttpPost]
        public JsonCondicionesFormalizacion GuardarCondiciones([FromBody]JsonCondicionesFormalizacion Model)
        {
            // If the solicitud is not found, this response comes back with no code set and no
            // NoSolicitud.
            var JsonResponse = new JsonCondicionesFormalizacion();
     
            try
            {
                using (var contexto = new PrendarioContext())
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    var solicitud = contexto.Solicitud.Include(x => x.CondicionesFormalizacionSolicitud).Where(q => q.IdSolicitud == Model.NoSolicitud).FirstOrDefault();
                    if (solicitud != null)
                    {
                        // The current conditions are deleted and saved before inserting, so the
                        // request replaces the solicitud's set rather than merging into it.
                        var listaCondiciones = solicitud.CondicionesFormalizacionSolicitud.ToList();
                        contexto.CondicionesFormalizacionSolicitud.RemoveRange(listaCondiciones);
                        contexto.SaveChanges();

                        foreach (var item in Model.CondicionesFormalizacionSolicitud)
                        {
                            // Since the previous rows were already deleted and saved, this lookup
                            // reads the database, and entries added earlier in this loop are not
                            // saved yet.
                            var condiciones = contexto.CondicionesFormalizacionSolicitud.Where(q => q.IdSolicitud == Model.NoSolicitud
                            && q.IdCondicionesFormalizacion == item.IdCondicionesFormalizacion).FirstOrDefault();

                            if(condiciones == null)
                            {
                                // The new row's IdSolicitud comes from the item, not from
                                // Model.NoSolicitud, and it is attached through the loaded
                                // navigation collection.
                                solicitud.CondicionesFormalizacionSolicitud.Add(new CondicionesFormalizacionSolicitud()
                                {
                                    IdCondicionesFormalizacion = item.IdCondicionesFormalizacion,
                                    IdSolicitud = item.IdSolicitud
                                });
                            }
                        }

                        contexto.SaveChanges();
                        transaccion.Commit();
                        JsonResponse.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        // NoSolicitud is echoed back only on success, after the commit.
                        JsonResponse.NoSolicitud = Model.NoSolicitud;
                    }
                }
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = ex.EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage);
                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = ex.Message + " The validation errors are: " + fullErrorMessage;
                UltimusLogs.logger.Error(exceptionMessage);
                JsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                JsonResponse.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                JsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }

            return JsonResponse;
        }

        //Obtener Condiciones de Formalizacion
        [HttpGet]
        public List<JsonCondicionesFormalizacionRespons> ObtenerCondicionesFormalizacionSolicitud(int NoSolicitud)
        {
            List<JsonCondicionesFormalizacionRespons> lstJson = null;

            try
            {
                // An unknown solicitud leaves this empty list as the result.
                lstJson = new List<JsonCondicionesFormalizacionRespons>();
                using (var contexto = new PrendarioContext())
                {
                    var solicitud = contexto.Solicitud.Include(x => x.CondicionesFormalizacionSolicitud).Where(q => q.IdSolicitud == NoSolicitud).FirstOrDefault();
                    if (solicitud != null)
                    {
                        foreach (var item in solicitud.CondicionesFormalizacionSolicitud)
                        {
                            // Each condition's catalog row is fetched with its own query, one per
                            // item, so its Descripcion is available for the mapping below.
                            item.CondicionesFormalizacion = contexto.CondicionesFormalizacion.Where(h => h.IdCondicionesFormalizacion == item.IdCondicionesFormalizacion).FirstOrDefault();
                        }

                        // If a catalog row was not found, cf.CondicionesFormalizacion is null and
                        // reading Descripcion throws; the catch then returns the empty list,
                        // because this assignment never completes.
                        lstJson = solicitud.CondicionesFormalizacionSolicitud.Select(cf => new JsonCondicionesFormalizacionRespons
                        {
                            CondicionesFormalizacion = cf.CondicionesFormalizacion,
                            IdCondicionesFormalizacion = cf.IdCondicionesFormalizacion,
                            DescripsionCondicionesFormalizacion = cf.CondicionesFormalizacion.Descripcion,
                            
                        }).ToList();
                    }                                     
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            // Returns an empty list for unknown solicitudes and for failures after the list was
            // created, so callers cannot tell these cases apart.
            return lstJson;
        }
    }
}
