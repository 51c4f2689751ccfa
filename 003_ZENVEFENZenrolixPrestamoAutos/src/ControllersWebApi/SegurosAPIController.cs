/*
 * Serves the insurance step of a vehicle loan request over Web API. It returns active readjustment
 * periods as a code and description catalog, assembles a full request view and saves the insurance
 * rows, guarantee details and quote amounts back. Each action opens and disposes its own
 * PrendarioContext. Navigation data not brought in by Include is filled in with separate lookups
 * inside that same context before the context closes. Failures are caught and written through the
 * shared LogFile; the two request actions report them through CodigoRespuesta instead of throwing.
 * The read action also calls CotizacionAPIController to build the conditions statement for each
 * quote row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using System.Data.Entity;
using Newtonsoft.Json;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    /// <summary>
    /// Each public action is reached by HTTP verb attribute, and none of them keeps data between
    /// requests except the logger fields.
    /// </summary>
    public class SegurosAPIController : ApiController
    {
        #region Global

        private Crypt crypt = new Crypt();
        /// <summary>
        /// Shared by every catch block in this controller, so all errors are written under the same
        /// source name.
        /// </summary>
        private LogFile log = new LogFile();
      
        #endregion
       
        /// <summary>
        /// Filters by filtro first; codigo is used only when filtro is blank, and with both blank
        /// every active period is returned. Both fields are matched by trimmed, lower-cased
        /// substring, so filtro " Men " becomes "men" and matches a description such as "Mensual".
        /// Inactive rows (Estado false) are never returned.
        /// </summary>
        [System.Web.Http.HttpGet]
        public List<JsonCatalogos> ObtenerPeriodoReajuste(string filtro = null, string codigo = null)
        {
            List<JsonCatalogos> _JsonLista = null;
            // On an exception the list built so far is returned, so a caller cannot tell a failure
            // from an empty match.
            try
            {
                _JsonLista = new List<JsonCatalogos>();
                List<PeriodoReajuste> lLista = new List<PeriodoReajuste>();
                using (var db = new PrendarioContext())
                {
                    if (!String.IsNullOrWhiteSpace(filtro))
                        lLista = db.PeriodoReajuste.Where(e =>e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true && e.Estado == true).ToList();
                    else if (!String.IsNullOrWhiteSpace(codigo))
                        lLista = db.PeriodoReajuste.Where(e =>e.IdPeriodoReajuste.Trim().ToLower().Contains(codigo.Trim().ToLower()) == true && e.Estado == true).ToList();
                    else
                        lLista = db.PeriodoReajuste.Where(e => e.Estado == true).ToList();

                    foreach (PeriodoReajuste _modelo in lLista)
                    {
                        var _interno = new JsonCatalogos();
                        // Code and description are trimmed so the client receives values without
                        // surrounding spaces.
                        _interno.codigo = _modelo.IdPeriodoReajuste.ToString().Trim();
                        _interno.descripcion = _modelo.Descripcion.ToString().Trim();
                        _JsonLista.Add(_interno);
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return _JsonLista;
        }
        
        #region Consulta de Datos de la solicitud

        /// <summary>
        /// Builds the whole request view in one context, and the order matters. The request is
        /// loaded first because the applicant and quote queries key off it, and lookups are
        /// attached before the rate descriptions are read from them.
        /// </summary>
        [System.Web.Http.HttpGet]
        public JsonSolicitud getDataModel(Int32 _IdSolicitud, String etapa)
        {
            // A fresh response object is created up front, so partially filled data is still
            // returned with an ERROR code if a later step throws.
            JsonSolicitud resp = new JsonSolicitud();
            CotizacionAPIController _CotizacionAPIController = new CotizacionAPIController();
            try
            {
                using (var db = new PrendarioContext())
                {
                    // If no request has this id, resp.Solicitud is null, the applicant query
                    // throws on it, and the method ends in the ERROR branch.
                    resp.Solicitud = db.Solicitud.Include(e => e.Garantia)
                                        .Where(s => s.IdSolicitud == _IdSolicitud).FirstOrDefault();
                    resp.Solicitante = db.Solicitante.Include(e => e.Cliente)
                                    .Include(e => e.TipoSolicitante)
                        .Where(sl => sl.IdSolicitud == resp.Solicitud.IdSolicitud).ToList();

                    // Only the stored description is trimmed before the equality test, so etapa
                    // must arrive without padding. If no stage matches, reading IdEtapa throws and
                    // the response becomes ERROR.
                    int IdEtapa = db.Etapas.Where(x => x.DescripcionEtapa.Trim() == etapa).FirstOrDefault().IdEtapa;

                    List<HistorialDecision> _lHistorialDecision = db.HistorialDecision.Include(x => x.Decision).Include(x => x.Motivo).Where(hd => hd.IdSolicitud == _IdSolicitud && hd.IdEtapa == IdEtapa).ToList();

                    // The latest decision for this stage is the row with the highest
                    // IdHistorialDecision. For rows 12, 15 and 14 it picks 15. With no rows,
                    // HistorialDecision is left unset.
                    if (_lHistorialDecision.FirstOrDefault() != null)
                    {
                        int IdHistorial = _lHistorialDecision.Max(q => q.IdHistorialDecision);
                        resp.HistorialDecision = _lHistorialDecision.Where(hd => hd.IdHistorialDecision == IdHistorial).FirstOrDefault();
                    }

                    // The quote is projected into JsonDatosCotizacion with each related entity
                    // plus its id and description flattened alongside it. The result is a list
                    // even though it filters on a single IdCotizacion.
                    resp.DatosCotizacion = (db.Cotizacion.Include(e => e.Campanna)
                                    .Include(e => e.ProgramaCrediticio)
                                    .Include(e => e.AnnoVehiculo)
                                    .Include(e => e.Moneda)
                                    .Include(e => e.TipoVehiculo)
                                    .Include(e => e.CondicionesTasaCotizacion)
                                    .Include(e => e.AgenciaVehiculo)
                                    .Include(e => e.SubAgenciaVehiculo)
                                    .Include(e => e.MarcaVehiculo)
                                    .Include(e => e.EstiloVehiculo)
                                    .Include(e => e.TipoFuenteIngreso)
                                    .Include(e => e.UsoVehiculo)
                                    .Include(e => e.SegurosCotizacion)
                                    .Include(e => e.EjecutivoCotizacion)
                                    .Where(c => c.IdCotizacion == resp.Solicitud.IdCotizacion))
                                    .Select(c => new JsonDatosCotizacion()
                                    {
                                        IdCotizacion = c.IdCotizacion,
                                        Campanna = c.Campanna,
                                        IdCampanna = c.Campanna.IdCampanna,
                                        DescripcionCampanna = c.Campanna.Descripcion,
                                        ProgramaCrediticio = c.ProgramaCrediticio,
                                        IdProgramaCrediticio = c.ProgramaCrediticio.IdProgramaCrediticio,
                                        DescripcionProgramaCrediticio = c.ProgramaCrediticio.Descripcion,
                                        AnnoVehiculo = c.AnnoVehiculo,
                                        IdAnnoVehiculo = c.AnnoVehiculo.IdAnnoVehiculo,
                                        DescripcionAnnoVehiculo = c.AnnoVehiculo.Descripcion,
                                        Moneda = c.Moneda,
                                        IdMoneda = c.Moneda.IdMoneda,
                                        DescripcionMoneda = c.Moneda.Descripcion,
                                        TipoVehiculo = c.TipoVehiculo,
                                        IdTipoVehiculo = c.TipoVehiculo.IdTipoVehiculo,
                                        DescripcionTipoVehiculo = c.TipoVehiculo.Descripcion,
                                        CondicionesTasaCotizacion = c.CondicionesTasaCotizacion,
                                        AgenciaVehiculo = c.AgenciaVehiculo,
                                        IdAgenciaVehiculo = c.AgenciaVehiculo.IdAgenciaVehiculo,
                                        DescripcionAgenciaVehiculo = c.AgenciaVehiculo.Descripcion,
                                        SubAgenciaVehiculo = c.SubAgenciaVehiculo,
                                        IdSubAgenciaVehiculo = c.SubAgenciaVehiculo.IdSubAgenciaVehiculo,
                                        DescripcionSubAgenciaVehiculo = c.SubAgenciaVehiculo.Descripcion,
                                        MarcaVehiculo = c.MarcaVehiculo,
                                        IdMarcaVehiculo = c.MarcaVehiculo.IdMarcaVehiculo,
                                        DescripcionMarcaVehiculo = c.MarcaVehiculo.Descripcion,
                                        EstiloVehiculo = c.EstiloVehiculo,
                                        IdEstiloVehiculo = c.EstiloVehiculo.IdEstiloVehiculo,
                                        DescripcionEstiloVehiculo = c.EstiloVehiculo.Descripcion,
                                        TipoFuenteIngreso = c.TipoFuenteIngreso,
                                        IdFuenteIngreso = c.TipoFuenteIngreso.IdFuenteIngreso,
                                        DescripcionTipoFuenteIngreso = c.TipoFuenteIngreso.Descripcion,
                                        UsoVehiculo = c.UsoVehiculo,
                                        IdUsoVehiculo = c.UsoVehiculo.IdUsoVehiculo,
                                        DescripcionUsoVehiculo = c.UsoVehiculo.Descripcion,
                                        EsColaborador = c.EsColaborador,
                                        PorcComision = c.PorcComision,
                                        PorcPrimaMinima = c.PorcPrimaMinima,
                                        PeriodoMesesCredito = c.PeriodoMesesCredito,
                                        PeriodoMesesGracia = c.PeriodoMesesGracia,
                                        ValorVehiculo = c.ValorVehiculo,
                                        TipoCambio = c.TipoCambio,
                                        PorcPrima = c.PorcPrima,
                                        MontoPrima = c.MontoPrima,
                                        MontoComision = c.MontoComision,
                                        PorcIngresoMinReq = c.PorcIngresoMinReq,
                                        IngresoMinReqCol = c.IngresoMinReqCol,
                                        IngresoMInReqDol = c.IngresoMInReqDol,
                                        MontoPrestamo = c.MontoPrestamo,
                                        MontoDesembolso = c.MontoDesembolso,
                                        FeCotiza = c.FeCotiza,
                                        TipoIdentificacion = c.TipoIdentificacion,
                                        IdTipoIdentificacion = c.TipoIdentificacion.IdTipoIdentificacion,
                                        DescripcionTipoIdentificacion = c.TipoIdentificacion.Descripcion,
                                        Identificacion = c.Identificacion,
                                        PrimerNombre = c.PrimerNombre,
                                        SegundoNombre = c.SegundoNombre,
                                        PrimerApellido = c.PrimerApellido,
                                        SegundoApellido = c.SegundoApellido,
                                        Email = c.Email,
                                        EstadoCotiza = c.EstadoCotiza,
                                        SegurosCotizacion = c.SegurosCotizacion,
                                        EjecutivoCotizacion = c.EjecutivoCotizacion,
                                        AplicaPolizaVehiculoGratis = c.AplicaPolizaVehiculoGratis,
                                    }).ToList();
                    // Each applicant's client is re-read with gender, identification type,
                    // profession and nationality. The home address and home phone (type "DM") and
                    // the email of type 1 are then appended to its collections. A missing address,
                    // phone or email adds a null entry.
                    foreach (Solicitante _Solicitante in resp.Solicitante)
                    {
                        // If the applicant's IdCliente matches no client, Cliente is null and the
                        // following Add calls throw, which turns the whole response into ERROR.
                        _Solicitante.Cliente = db.Cliente.Include(e => e.Genero)
                                    .Include(e => e.TipoIdentificacion)
                                    .Include(e => e.Profesion)
                                    .Include(e => e.Nacionalidad)
                                    .Where(s => s.IdCliente == _Solicitante.IdCliente).FirstOrDefault();
                        /////////////////Agregar direccion domicilio al cliente
                        _Solicitante.Cliente.DireccionCliente.Add(db.DireccionCliente.Include(e => e.Provincia)
                            .Include(e => e.Distrito)
                            .Include(e => e.Distrito.Canton)   
                            .Where(s => s.IdCliente == _Solicitante.IdCliente && s.IdTipoDireccion.Trim().Equals("DM")).FirstOrDefault());

                        /////////////////Agregar telefono domicilio al cliente
                        _Solicitante.Cliente.TelefonoCliente.Add(db.TelefonoCliente
                            .Where(s => s.IdCliente == _Solicitante.IdCliente && s.IdTipoTelefono.Trim().Equals("DM")).FirstOrDefault());

                        /////////////////Agregar email al cliente
                        _Solicitante.Cliente.EmailCliente.Add(db.EmailCliente
                            .Where(s => s.IdCliente == _Solicitante.IdCliente && s.IdTipoEmail == 1).FirstOrDefault());
                    }
                    ///////////////////Lista Tipo de Combustible
                    foreach (Garantia _Garantia in resp.Solicitud.Garantia)
                    {
                        // Each guarantee gets its fuel, traction, transmission, category and body
                        // lookups by foreign key. A key with no match leaves that property null
                        // rather than failing.
                        _Garantia.TipoCombustible = db.TipoCombustible.Where(e => e.IdTipoCombustible == _Garantia.IdTipoCombustible).FirstOrDefault();
                        _Garantia.TipoTraccion = db.TipoTraccion.Where(e => e.IdTipoTraccion == _Garantia.IdTipoTraccion).FirstOrDefault();
                        _Garantia.TipoTransmision = db.TipoTransmision.Where(e => e.IdTipoTransmision == _Garantia.IdTipoTransmision).FirstOrDefault();
                        _Garantia.CategoriaVehiculo = db.CategoriaVehiculo.Where(e => e.IdCategoriaVehiculo == _Garantia.IdCategoriaVehiculo).FirstOrDefault();
                        _Garantia.CarroceriaVehiculo = db.CarroceriaVehiculo.Where(e => e.IdCarroceriaVehiculo == _Garantia.IdCarroceriaVehiculo).FirstOrDefault();
                    }
                    // Insurance rows and rate conditions of every quote row are completed here.
                    // The rate descriptions built below read TipoTasa, TipoTasaReferencia and
                    // PeriodoReajuste, so this loop must run first.
                    foreach (JsonDatosCotizacion obj in resp.DatosCotizacion)
                    {
                        foreach (SegurosCotizacion item in obj.SegurosCotizacion)
                        {
                            item.RubroSeguro = db.RubroSeguro.Where(e => e.IdRubroSeguro == item.IdRubroSeguro).FirstOrDefault();
                            // Reads item.RubroSeguro right after loading it. An insurance row
                            // whose IdRubroSeguro matches nothing throws here and ends in the
                            // ERROR branch.
                            item.RubroSeguro.Aseguradora = db.Aseguradora.Where(e => e.IdAseguradora == item.RubroSeguro.IdAseguradora).FirstOrDefault();
                            item.RubroSeguro.TipoRubroSeguro = db.TipoRubroSeguro.Where(e => e.IdTipoRubroSeguro == item.RubroSeguro.IdTipoRubroSeguro).FirstOrDefault();
                            item.AgenteSeguro = db.AgenteSeguro.Where(e => e.IdAgenteSeguro == item.IdAgenteSeguro).FirstOrDefault();
                        }
                        foreach (CondicionesTasaCotizacion item in obj.CondicionesTasaCotizacion)
                        {
                            item.TipoTasa = db.TipoTasa.Where(e => e.IdTipoTasa == item.IdTipoTasa).FirstOrDefault();
                            item.TipoTasaReferencia = db.TipoTasaReferencia.Where(e => e.IdTipoTasaReferencia == item.IdTipoTasaReferencia).FirstOrDefault();
                            item.PeriodoReajuste = db.PeriodoReajuste.Where(e => e.IdPeriodoReajuste == item.IdPeriodoReajuste).FirstOrDefault();
                        }
                        

                        // Builds the client-facing rate rows with descriptions and a final rate.
                        // The final rate is TasaReferencia plus Spread, so 5.25 and 3.5 give 8.75.
                        // A condition whose type, reference or period lookup is null throws on its
                        // Descripcion.
                        obj.CondicionesTasaCotizacionAdapted = obj.CondicionesTasaCotizacion.Select(p => new JsonCondicionesTasaCotizacion()
                        {
                            DescripcionTipoTasa = p.TipoTasa.Descripcion,
                            DescripcionTipoTasaReferencia = p.TipoTasaReferencia.Descripcion,
                            DescripcionPeriodoReajuste = p.PeriodoReajuste.Descripcion,

                            IdPeriodoReajuste = p.IdPeriodoReajuste,
                            IdTipoTasa = p.IdTipoTasa,
                            IdTipoTasaReferencia = p.IdTipoTasaReferencia,
                            Periodo = p.Periodo,
                            PeriodoReajuste = p.PeriodoReajuste,
                            PlazoMeses = p.PlazoMeses,
                            Spread = p.Spread,
                            TasaMinima = p.TasaMinima,
                            TasaReferencia = p.TasaReferencia,
                            TipoTasa = p.TipoTasa,
                            TipoTasaReferencia = p.TipoTasaReferencia,
                            TasaInteresFinal = (p.TasaReferencia) + (p.Spread)
                        }).ToList();

                        // The adapted conditions are copied field by field into
                        // JsonProgramaCrediticioCondicionesTasa and passed to
                        // GetEnunciadoCondiciones. The term comes from the first quote row, not
                        // from obj, and .Value throws if that term is null.
                        obj.EnunciadoCondiciones = _CotizacionAPIController.GetEnunciadoCondiciones(
                            obj.CondicionesTasaCotizacionAdapted.Select(j => new JsonProgramaCrediticioCondicionesTasa()
                            {
                                DescripcionPeriodoReajuste = j.DescripcionPeriodoReajuste,
                                DescripcionTipoTasa = j.DescripcionTipoTasa,
                                DescripcionTipoTasaReferencia = j.DescripcionTipoTasaReferencia,
                                IdPeriodoReajuste = j.IdPeriodoReajuste,
                                IdTipoTasa = j.IdTipoTasa,
                                IdTipoTasaReferencia = j.IdTipoTasaReferencia,
                                Periodo = j.Periodo,
                                PeriodoReajuste = j.PeriodoReajuste,
                                PlazoMeses = j.PlazoMeses,
                                Spread = j.Spread,
                                TasaInteresFinal = j.TasaInteresFinal,
                                TasaMinima = j.TasaMinima,
                                TasaReferencia = j.TasaReferencia,
                                TipoTasa = j.TipoTasa,
                                TipoTasaReferencia = j.TipoTasaReferencia
                            }).ToList()
                            , resp.DatosCotizacion.First().PeriodoMesesCredito.Value);
                    }

                }
                // Success is set only after the context block completes. Any exception above skips
                // it, and the catch records ERROR with the exception message.
                resp.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resp.DescripcionRespuesta = ex.Message;
            }
            return resp;
        }
        #endregion
        #region Guardar Datos adicionales
        /// <summary>
        /// Runs as one database transaction. Existing insurance rows for the quote are deleted and
        /// saved first, the posted rows are queued as new, and the guarantee and quote are updated.
        /// A final SaveChanges and Commit then persist everything. An exception before Commit
        /// disposes the transaction uncommitted, so the deletion is rolled back too.
        /// </summary>
        [System.Web.Http.HttpPost]
        public JsonResponseBase GuardarDatos([FromBody] JsonSolicitud Model)
        {
            JsonResponseBase resp = new JsonResponseBase();
            try
            {
                using (var db = new PrendarioContext())
                using (var _Transaccion = db.Database.BeginTransaction())
                {
                    Garantia _Garantia = null;
                    // The quote id comes from the top-level Model.IdCotizacion, while the amounts
                    // further down are read from Model.Solicitud.Cotizacion.
                    List<SegurosCotizacion> _lSegurosCotizacion = db.SegurosCotizacion.Where(q => q.IdCotizacion == Model.IdCotizacion).ToList();
                    db.SegurosCotizacion.RemoveRange(_lSegurosCotizacion);
                    // Saving the deletions before queuing the replacements keeps the removed and
                    // added rows for the same quote from being handled in the same change set.
                    db.SaveChanges();
                    AgregarSegurosCotizacion(db, Model.IdCotizacion, Model.SegurosCotizacion);
                    // Only the first stored guarantee of the request is updated, from the first
                    // posted guarantee. If the request has none stored, this step is skipped. If
                    // one is stored but the model posts no guarantee, First() throws and
                    // everything rolls back.
                    _Garantia = db.Garantia.Where(s => s.IdSolicitud == Model.Solicitud.IdSolicitud).FirstOrDefault();
                    if (_Garantia != null)
                    {

                        _Garantia.Chasis = Model.Solicitud.Garantia.First().Chasis;
                        _Garantia.Motor = Model.Solicitud.Garantia.First().Motor;
                        _Garantia.Placa = Model.Solicitud.Garantia.First().Placa;
                        _Garantia.Color = Model.Solicitud.Garantia.First().Color;
                        _Garantia.IdTipoTraccion = Model.Solicitud.Garantia.First().IdTipoTraccion;
                        _Garantia.PesoNeto = Model.Solicitud.Garantia.First().PesoNeto;
                        _Garantia.IdTipoTransmision = Model.Solicitud.Garantia.First().IdTipoTransmision;
                        _Garantia.Cilindrada = Model.Solicitud.Garantia.First().Cilindrada;
                        _Garantia.NumCilindros = Model.Solicitud.Garantia.First().NumCilindros;
                        _Garantia.IdTipoCombustible = Model.Solicitud.Garantia.First().IdTipoCombustible;
                        _Garantia.Capacidad = Model.Solicitud.Garantia.First().Capacidad;
                        _Garantia.InscritoANombre = Model.Solicitud.Garantia.First().InscritoANombre;
                        _Garantia.IdCategoriaVehiculo = Model.Solicitud.Garantia.First().IdCategoriaVehiculo;
                        _Garantia.IdCarroceriaVehiculo = Model.Solicitud.Garantia.First().IdCarroceriaVehiculo;
                        // A posted identification type of 0 means no habitual driver, so the
                        // driver's type, identification and name are all cleared to null. Any
                        // other value copies all three from the model.
                        if (Model.Solicitud.Garantia.First().ConductorHabitual_IdTipoIdentificacion == 0)
                        {
                            _Garantia.ConductorHabitual_IdTipoIdentificacion = null;
                            _Garantia.ConductorHabitual_Identificacion = null;
                            _Garantia.ConductorHabitual_Nombre = null;
                        }
                        else
                        {
                            _Garantia.ConductorHabitual_IdTipoIdentificacion = Model.Solicitud.Garantia.First().ConductorHabitual_IdTipoIdentificacion;
                            _Garantia.ConductorHabitual_Identificacion = Model.Solicitud.Garantia.First().ConductorHabitual_Identificacion;
                            _Garantia.ConductorHabitual_Nombre = Model.Solicitud.Garantia.First().ConductorHabitual_Nombre;
                        }
                        _Garantia.FechaVehSaleAgencia = Model.Solicitud.Garantia.First().FechaVehSaleAgencia;
                        // Marking the entry Modified writes every column of the guarantee, not
                        // only the fields assigned above.
                        db.Entry(_Garantia).State = EntityState.Modified;
                    }

                    // Only eight amount and exchange-rate fields of the quote are copied. If the
                    // quote is missing, nothing is updated, yet the insurance rows queued above
                    // for that id are still saved.
                    Cotizacion _Cotizacion = db.Cotizacion.Where(q => q.IdCotizacion == Model.IdCotizacion).FirstOrDefault();
                    if (_Cotizacion != null)
                    {
                        _Cotizacion.IngresoMinReqCol = Model.Solicitud.Cotizacion.IngresoMinReqCol;
                        _Cotizacion.IngresoMInReqDol = Model.Solicitud.Cotizacion.IngresoMInReqDol;
                        _Cotizacion.MontoComision = Model.Solicitud.Cotizacion.MontoComision;
                        _Cotizacion.MontoConstitucionPrenda = Model.Solicitud.Cotizacion.MontoConstitucionPrenda;
                        _Cotizacion.MontoPrestamo = Model.Solicitud.Cotizacion.MontoPrestamo;
                        _Cotizacion.MontoDesembolso = Model.Solicitud.Cotizacion.MontoDesembolso;
                        _Cotizacion.MontoTraspaso = Model.Solicitud.Cotizacion.MontoTraspaso;
                        _Cotizacion.TipoCambio = Model.Solicitud.Cotizacion.TipoCambio;
                        db.Entry(_Cotizacion).State = EntityState.Modified;
                    }

                    // This save writes the new insurance rows together with the guarantee and
                    // quote changes. Commit makes them permanent along with the earlier deletion.
                    db.SaveChanges();
                    _Transaccion.Commit();
                    resp.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // All validation messages across entities are flattened into one list. Two errors
                // "A" and "B" produce "... The validation errors are: A; B". The text goes to the
                // Ultimus logger, the response description and the log file.
                var sbRespStatusCode = dbEx.EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage);
                var fullErrorMessage = string.Join("; ", sbRespStatusCode);
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);
                Ultimus.Utilitarios.UltimusLogs.logger.Error(exceptionMessage);

                resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resp.DescripcionRespuesta = exceptionMessage;

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                // The general catch logs the full exception text plus the inner exception when
                // present. DescripcionRespuesta is left unset here, so the client only receives
                // the ERROR code.
                var messageDetails = ex.ToString();
                if (ex.InnerException != null)
                    messageDetails += Environment.NewLine + ex.InnerException.ToString();
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", messageDetails);
                resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }
            return resp;
        }

        /// <summary>
        /// Queues a new SegurosCotizacion for each posted item. Only IdRubroSeguro, Monto and
        /// IdAgenteSeguro are copied, and IdCotizacion is forced to the argument, so ids or links
        /// sent by the client are ignored. Nothing is saved here; the caller's SaveChanges persists
        /// the rows. A null collection throws and aborts the caller's transaction.
        /// </summary>
        private void AgregarSegurosCotizacion(PrendarioContext db, int IdCotizacion, ICollection<SegurosCotizacion> SegurosCotizacion)
        {
            foreach (SegurosCotizacion item in SegurosCotizacion)
            {
                SegurosCotizacion _SegurosCotizacion = new SegurosCotizacion();
                _SegurosCotizacion.IdCotizacion = IdCotizacion;
                _SegurosCotizacion.IdRubroSeguro = item.IdRubroSeguro;
                _SegurosCotizacion.Monto = item.Monto;
                _SegurosCotizacion.IdAgenteSeguro = item.IdAgenteSeguro;
                db.SegurosCotizacion.Add(_SegurosCotizacion);
            }
        }    
        #endregion
    }
}
