/*
 * Saves a car-loan quote posted as JSON, either inserting a new quote with its related rows or
 * updating an existing one, all inside one database transaction. The public action looks up the
 * posted quote id to choose the path. On insert it chains the private helpers to add the
 * executive, rate conditions, insurance items, a request and optionally the collateral, handing
 * them the new quote id and the request id they produce. On update it overwrites the quote's
 * fields, replaces rate conditions and insurance rows by delete-then-recreate, reuses or creates
 * the request, and merges collateral fields. Both paths end with an age check on the main
 * applicant, a final save, the commit and a response carrying both ids, while exceptions become an
 * error code in the response.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{ 
    using System;
    using System.Data;
    using System.Data.Entity;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Collections.Generic; 
    using System.Web.Http;
    using System.Net.Http;

    using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
    using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
    using System.Configuration;
    using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;

    public partial class CotizacionAPIController : ApiController
    {
        /// <summary>
        /// Guarda los datos de la cotización
        /// </summary>
        /// <param name="Model">Datos de la cotización</param>
        /// <returns></returns>
        [System.Web.Http.HttpPost]
        public JsonResponseBase GuardarDatosCotizacion([FromBody]JsonDatosCotizacion Model)
        {
            // Created before the try so either catch block can set the error code and the same
            // object is still returned; callers get a response body rather than an exception from
            // this action.
            JsonResponseBase response = new JsonResponseBase();                

            try
            {
                // Declared outside the branches because the applicant lookup and the response
                // after the if/else both need the request id, which each path sets either by
                // creating a request or by reading an existing one.
                int IdSolicitud = 0;

                // Both objects are disposed when the block ends. If an exception leaves it before
                // Commit, the uncommitted transaction is rolled back, including the intermediate
                // SaveChanges calls made on the update path and inside AgregarSegurosCotizacion.
                using (var db = new PrendarioContext())
                using (var transaccion = db.Database.BeginTransaction())
                {                
                    // A posted id of 0, or one not found, yields null and sends the request down
                    // the insert path; the posted id is then ignored and a new one is assigned.
                    Cotizacion cotizacion = db.Cotizacion.Where(q => q.IdCotizacion == Model.IdCotizacion).FirstOrDefault();

                    if (cotizacion == null)
                    {
                        // The new key is the current maximum plus one, starting at 1 for an empty
                        // table: stored ids 1, 2 and 7 give 8. The Count check avoids calling Max
                        // over an empty set, which cannot be turned into a non-nullable int.
                        int c = 1;

                        if (db.Cotizacion.Count() > 0)
                            c = db.Cotizacion.Max(q => q.IdCotizacion) + 1;

                        //cotizacion NO existe, se inserta
                        cotizacion = new Cotizacion();

                        #region Propiedades de Cotizacion
                        
                        // The key is assigned here rather than by the database, so the same value
                        // c can be handed to every helper below and their child rows point at this
                        // quote before anything is saved.
                        cotizacion.IdCotizacion = c;
                        cotizacion.IdCampanna = Model.IdCampanna;
                        cotizacion.IdProgramaCrediticio = Model.IdProgramaCrediticio;
                        cotizacion.IdAgenciaVehiculo = Model.IdAgenciaVehiculo;
                        cotizacion.IdSubAgenciaVehiculo = Model.IdSubAgenciaVehiculo;
                        cotizacion.IdMarcaVehiculo = Model.IdMarcaVehiculo;
                        cotizacion.IdEstiloVehiculo = Model.IdEstiloVehiculo;
                        cotizacion.IdUsoVehiculo = Model.IdUsoVehiculo;
                        cotizacion.IdMoneda = Model.IdMoneda;
                        cotizacion.IdTipoVehiculo = Model.IdTipoVehiculo;
                        cotizacion.EsColaborador = Model.EsColaborador;
                        cotizacion.PorcComision = Model.PorcComision;
                        cotizacion.PorcPrimaMinima = Model.PorcPrimaMinima;
                        cotizacion.PeriodoMesesCredito = Model.PeriodoMesesCredito;
                        cotizacion.PeriodoMesesGracia = Model.PeriodoMesesGracia;
                        cotizacion.IdAnnoVehiculo = Model.IdAnnoVehiculo;
                        cotizacion.ValorVehiculo = Model.ValorVehiculo;
                        cotizacion.TipoCambio = Model.TipoCambio;
                        cotizacion.PorcPrima = Model.PorcPrima;
                        cotizacion.MontoPrima = Model.MontoPrima;
                        cotizacion.MontoComision = Model.MontoComision;
                        cotizacion.PorcIngresoMinReq = Model.PorcIngresoMinReq;
                        cotizacion.IngresoMinReqCol = Model.IngresoMinReqCol;
                        cotizacion.IngresoMInReqDol = Model.IngresoMInReqDol;
                        cotizacion.MontoPrestamo = Model.MontoPrestamo;
                        cotizacion.MontoDesembolso = Model.MontoDesembolso;
                        // Server local time, set only on insert; the update path leaves the
                        // original quote date unchanged.
                        cotizacion.FeCotiza = DateTime.Now;
                        cotizacion.Identificacion = Model.Identificacion;

                        // Copied only when nonzero, so a missing type keeps the entity's default;
                        // the update path copies it even when it is 0.
                        if (Model.IdTipoIdentificacion != 0)
                            cotizacion.IdTipoIdentificacion = Model.IdTipoIdentificacion;

                        cotizacion.PrimerNombre = Model.PrimerNombre;
                        cotizacion.SegundoNombre = Model.SegundoNombre;
                        cotizacion.PrimerApellido = Model.PrimerApellido;
                        cotizacion.SegundoApellido = Model.SegundoApellido;
                        cotizacion.IdFuenteIngreso = Model.IdFuenteIngreso;
                        cotizacion.Email = Model.Email;

                        //Periodo 1 (dolares)
                        cotizacion.CuotaPrestamo = Model.CuotaPrestamo;
                        cotizacion.CuotaSinSeguroPeriodo1 = Model.CuotaSinSeguroPeriodo1;                        

                        //Periodo 2 (dolares)
                        cotizacion.CuotaSinSeguroPeriodo2 = Model.CuotaSinSeguroPeriodo2;

                        //Gastos de Inscripcion
                        cotizacion.CuotaSinSeguroPeriodo3 = Model.CuotaSinSeguroPeriodo3;
                        cotizacion.MontoTraspaso = Model.MontoTraspaso;
                        cotizacion.MontoConstitucionPrenda = Model.MontoConstitucionPrenda;                        
                        cotizacion.IngresoRequeridoColones = Model.IngresoRequeridoColones;
                        cotizacion.IngresoRequeridoDolares = Model.IngresoRequeridoDolares;
                        cotizacion.EsSeguroAutoManual = Model.EsSeguroAutoManual;
                        cotizacion.EsSeguroVidaManual = Model.EsSeguroVidaManual;
                        cotizacion.EsSeguroDesempleoManual = Model.EsSeguroDesempleoManual;
                        cotizacion.AplicaCompraTasa = Model.AplicaCompraTasa;
                        cotizacion.PorcCompraTasa = Model.PorcCompraTasa;
                        cotizacion.IdTipoGracia = Model.IdTipoGracia;
                        cotizacion.AplicaPolizaVehiculoGratis = Model.AplicaPolizaVehiculoGratis;
                        cotizacion.Promocion = Model.Promocion;

                        #endregion

                        // Add only marks the quote for insert. The helpers below add their rows to
                        // the same context with the key c; insurance gets an empty previous list
                        // because a new quote has no earlier amounts to carry into MontoAnterior.
                        db.Cotizacion.Add(cotizacion);                        

                        //InsertarEjecutivoCotizacion
                        AgregarEjecutivo(db, c, Model.EjecutivoCotizacion);

                        //InsertarCondicionesTasaCotizacion
                        AgregarCondicionesTasaCotizacion(db, c, Model.CondicionesTasaCotizacion);

                        //InsertarSegurosCotizacion
                        AgregarSegurosCotizacion(db, c, Model.SegurosCotizacion, new List<SegurosCotizacion>());

                        //InsertarSolicitud
                        IdSolicitud = AgregarSolicitud(db, c, Model.Process, Model.IdSucursal);

                        //InsertarGarantia
                        if (Model.Garantia != null)
                            AgregarGarantia(db, Model.Garantia, IdSolicitud);
                    }

                    else
                    {
                        //Cotizacion SI existe, se actualiza

                        #region Modificaciones a Cotizacion

                        cotizacion.IdCampanna = Model.IdCampanna;
                        // Update path: every field is overwritten from the model, so any property
                        // left out of the JSON is replaced by its default. The key and FeCotiza
                        // are left as stored.
                        cotizacion.IdProgramaCrediticio = Model.IdProgramaCrediticio;
                        cotizacion.IdAgenciaVehiculo = Model.IdAgenciaVehiculo;
                        cotizacion.IdSubAgenciaVehiculo = Model.IdSubAgenciaVehiculo;                        
                        cotizacion.IdMarcaVehiculo = Model.IdMarcaVehiculo;
                        cotizacion.IdEstiloVehiculo = Model.IdEstiloVehiculo;
                        cotizacion.IdUsoVehiculo = Model.IdUsoVehiculo;
                        cotizacion.IdMoneda = Model.IdMoneda;
                        cotizacion.IdTipoVehiculo = Model.IdTipoVehiculo;
                        cotizacion.EsColaborador = Model.EsColaborador;
                        cotizacion.PorcComision = Model.PorcComision;
                        cotizacion.PorcPrimaMinima = Model.PorcPrimaMinima;
                        cotizacion.PeriodoMesesCredito = Model.PeriodoMesesCredito;
                        cotizacion.PeriodoMesesGracia = Model.PeriodoMesesGracia;
                        cotizacion.IdAnnoVehiculo = Model.IdAnnoVehiculo;
                        cotizacion.ValorVehiculo = Model.ValorVehiculo;
                        cotizacion.TipoCambio = Model.TipoCambio;
                        cotizacion.PorcPrima = Model.PorcPrima;
                        cotizacion.MontoPrima = Model.MontoPrima;
                        cotizacion.MontoComision = Model.MontoComision;
                        cotizacion.PorcIngresoMinReq = Model.PorcIngresoMinReq;
                        cotizacion.IngresoMinReqCol = Model.IngresoMinReqCol;
                        cotizacion.IngresoMInReqDol = Model.IngresoMInReqDol;
                        cotizacion.MontoPrestamo = Model.MontoPrestamo;
                        cotizacion.MontoDesembolso = Model.MontoDesembolso;
                        cotizacion.Identificacion = Model.Identificacion;
                        // Unlike the insert path, copied without the zero check.
                        cotizacion.IdTipoIdentificacion = Model.IdTipoIdentificacion;
                        cotizacion.PrimerNombre = Model.PrimerNombre;
                        cotizacion.SegundoNombre = Model.SegundoNombre;
                        cotizacion.PrimerApellido = Model.PrimerApellido;
                        cotizacion.SegundoApellido = Model.SegundoApellido;
                        cotizacion.IdFuenteIngreso = Model.IdFuenteIngreso;
                        cotizacion.Email = Model.Email;

                        //Periodo 1 (dolares)
                        cotizacion.CuotaPrestamo = Model.CuotaPrestamo;
                        cotizacion.CuotaSinSeguroPeriodo1 = Model.CuotaSinSeguroPeriodo1;

                        //Periodo 2 (dolares)
                        cotizacion.CuotaSinSeguroPeriodo2 = Model.CuotaSinSeguroPeriodo2;

                        //Gastos de Inscripcion
                        cotizacion.CuotaSinSeguroPeriodo3 = Model.CuotaSinSeguroPeriodo3;
                        cotizacion.MontoTraspaso = Model.MontoTraspaso;
                        cotizacion.MontoConstitucionPrenda = Model.MontoConstitucionPrenda;
                        cotizacion.IngresoRequeridoColones = Model.IngresoRequeridoColones;
                        cotizacion.IngresoRequeridoDolares = Model.IngresoRequeridoDolares;
                        cotizacion.EsSeguroAutoManual = Model.EsSeguroAutoManual;
                        cotizacion.EsSeguroVidaManual = Model.EsSeguroVidaManual;
                        cotizacion.EsSeguroDesempleoManual = Model.EsSeguroDesempleoManual;
                        cotizacion.AplicaCompraTasa = Model.AplicaCompraTasa;
                        cotizacion.PorcCompraTasa = Model.PorcCompraTasa;

                        cotizacion.IdTipoGracia = Model.IdTipoGracia;
                        cotizacion.AplicaPolizaVehiculoGratis = Model.AplicaPolizaVehiculoGratis;
                        cotizacion.Promocion = Model.Promocion;

                        // The entity is already tracked from its query; marking it Modified makes
                        // the save write every scalar column, not only the ones whose values
                        // changed.
                        db.Entry(cotizacion).State = EntityState.Modified;

                        #endregion

                        //Modificar EjecutivoCotizacion                        
                        EjecutivoCotizacion ejecutivo = db.EjecutivoCotizacion.Where(d => d.IdCotizacion == Model.IdCotizacion).FirstOrDefault();
                        // With no stored executive a new one is added for the posted quote id.
                        // Otherwise the posted object replaces the stored row as a whole.
                        if (ejecutivo == null)
                        {
                            //si no existen los ejecutivos, se crean                            
                            AgregarEjecutivo(db, Model.IdCotizacion, Model.EjecutivoCotizacion);
                        }
                        else
                        {
                            // The loaded instance must be detached first because the context
                            // cannot track two instances with the same key; attaching the posted
                            // one while the loaded one is tracked would throw.
                            db.Entry(ejecutivo).State = EntityState.Detached;
                            // Attach plus Modified writes every column of the posted executive as
                            // sent, so its key fields must match the stored row for the update to
                            // hit it.
                            db.EjecutivoCotizacion.Attach(Model.EjecutivoCotizacion);
                            db.Entry(Model.EjecutivoCotizacion).State = EntityState.Modified;
                        }

                        //Eliminar CondicionesTasaCotizacion
                        List<CondicionesTasaCotizacion> condicionTasas = db.CondicionesTasaCotizacion.Where(q => q.IdCotizacion == Model.IdCotizacion).ToList();
                        // Existing rate conditions are removed and the delete is flushed at once,
                        // still inside the open transaction, so the recreated rows are added after
                        // the old ones are gone.
                        db.CondicionesTasaCotizacion.RemoveRange(condicionTasas);
                        db.SaveChanges();

                        //Vuelve a crear
                        AgregarCondicionesTasaCotizacion(db, Model.IdCotizacion, Model.CondicionesTasaCotizacion);

                        //Eliminar SegurosCotizacion
                        List<SegurosCotizacion> seguros = db.SegurosCotizacion.Where(q => q.IdCotizacion == Model.IdCotizacion).ToList();
                        // Same delete-and-flush as the rate conditions; the removed instances stay
                        // in memory with their amounts.
                        db.SegurosCotizacion.RemoveRange(seguros);
                        db.SaveChanges();

                        //Vuelve a crear
                        AgregarSegurosCotizacion(db, Model.IdCotizacion, Model.SegurosCotizacion, seguros);
                        
                        //Modificar Solicitud                        
                        Solicitud solicitud = db.Solicitud.Where(q => q.IdCotizacion == Model.IdCotizacion).FirstOrDefault();

                        // A request is created only when the quote has none; either way the
                        // resulting id drives the collateral lookup and the applicant query below.
                        if (solicitud == null)
                        {
                            IdSolicitud = AgregarSolicitud(db, Model.IdCotizacion, Model.Process, Model.IdSucursal);
                        }
                        else
                        {
                            IdSolicitud = solicitud.IdSolicitud;
                        }
                        
                        //Modificar Garantia
                        if (Model.Garantia != null)
                        {
                            // Collateral is keyed by request id, not quote id, so this lookup
                            // depends on the id set just above.
                            Garantia garantia = db.Garantia.Where(q => q.IdSolicitud == IdSolicitud).FirstOrDefault();
                            
                            if (garantia == null)                                
                                AgregarGarantia(db, Model.Garantia, IdSolicitud);                            
                            else
                            {
                                // Merge rule: a null or empty incoming value keeps the stored one,
                                // so a field cannot be cleared by sending it blank. For example,
                                // Placa "" keeps the stored plate while Placa "ABC123" replaces
                                // it. The collateral entity is tracked from its query, so these
                                // changes are written by the final save.
                                garantia.Capacidad = ((Model.Garantia.Capacidad == null) ? garantia.Capacidad : Model.Garantia.Capacidad);
                                garantia.Chasis = ((string.IsNullOrEmpty(Model.Garantia.Chasis)) ? garantia.Chasis : Model.Garantia.Chasis);
                                garantia.Cilindrada = ((Model.Garantia.Cilindrada == null) ? garantia.Cilindrada : Model.Garantia.Cilindrada);
                                garantia.Color = ((string.IsNullOrEmpty(Model.Garantia.Color)) ? garantia.Color : Model.Garantia.Color);
                                garantia.IdCarroceriaVehiculo = ((Model.Garantia.IdCarroceriaVehiculo == null) ? garantia.IdCarroceriaVehiculo : Model.Garantia.IdCarroceriaVehiculo);
                                garantia.IdCategoriaVehiculo = ((Model.Garantia.IdCategoriaVehiculo == null) ? garantia.IdCategoriaVehiculo : Model.Garantia.IdCategoriaVehiculo);
                                garantia.IdTipoCombustible = ((Model.Garantia.IdTipoCombustible == null) ? garantia.IdTipoCombustible : Model.Garantia.IdTipoCombustible);
                                garantia.IdTipoTraccion = ((Model.Garantia.IdTipoTraccion == null) ? garantia.IdTipoTraccion : Model.Garantia.IdTipoTraccion);
                                garantia.IdTipoTransmision = ((Model.Garantia.IdTipoTransmision == null) ? garantia.IdTipoTransmision : Model.Garantia.IdTipoTransmision);
                                garantia.InscritoANombre = ((string.IsNullOrEmpty(Model.Garantia.InscritoANombre)) ? garantia.InscritoANombre : Model.Garantia.InscritoANombre);
                                garantia.Motor = ((string.IsNullOrEmpty(Model.Garantia.Motor)) ? garantia.Motor : Model.Garantia.Motor);
                                garantia.NumCilindros = ((Model.Garantia.NumCilindros == null) ? garantia.NumCilindros : Model.Garantia.NumCilindros);
                                garantia.PesoNeto = ((Model.Garantia.PesoNeto == null) ? garantia.PesoNeto : Model.Garantia.PesoNeto);
                                garantia.Placa = ((string.IsNullOrEmpty(Model.Garantia.Placa)) ? garantia.Placa : Model.Garantia.Placa);
                                db.Entry(cotizacion).State = EntityState.Modified;
                            }
                        }
                    }                    

                    // Runs on both paths and loads the principal applicant of the request together
                    // with its client. No applicant is added in this method, so one is found only
                    // for a request stored earlier.
                    Solicitante solicitante = db.Solicitante.Include(q => q.Cliente).Where(q => q.IdSolicitud == IdSolicitud && q.EsPrincipal == true).FirstOrDefault();

                    if(solicitante != null)
                    {          
                        if(solicitante.Cliente != null)
                        {
                            if (solicitante.Cliente.FeNacimiento.HasValue)
                            {
                                // Convert.ToInt32 turns a missing key (null) into 0, which makes
                                // every client older than 0 trigger the alert. The comparison is
                                // strict: with a limit of 65, age 66 adds the alert and age 65
                                // does not.
                                int Seguro_DefaultLimiteEdad = Convert.ToInt32(ConfigurationManager.AppSettings["Seguro.DefaultLimiteEdad"]);

                                int EdadCliente = Utilities.GetEdad(solicitante.Cliente.FeNacimiento.Value);

                                if (EdadCliente > Seguro_DefaultLimiteEdad)
                                    response.Alertas.Add("Cliente deberá realizarse exámenes médicos");
                            }
                        }
                    }

                    // Writes all pending inserts and updates. Commit then makes them permanent
                    // together with the earlier intermediate saves; if either call throws, the
                    // catch runs and disposal rolls everything back.
                    db.SaveChanges();                    

                    transaccion.Commit();

                    // Holds the computed key on insert or the existing key on update.
                    response.IdCotizacion = cotizacion.IdCotizacion;
                    response.IdSolicitud = IdSolicitud;
                    response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                }

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx) 
            {
                // Flattens the validation messages of every failing entity into one string: two
                // errors "A is required" and "B is too long" give "<exception message> The
                // validation errors are: A is required; B is too long". Unlike the general catch,
                // this text is also returned to the caller in DescripcionRespuesta.
                var errorMessages = dbEx.EntityValidationErrors
                    .SelectMany(x => x.ValidationErrors)
                    .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);
                
                Ultimus.Utilitarios.UltimusLogs.logger.Error(exceptionMessage);

                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = exceptionMessage;

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                // For any other failure the full exception text, stack included, goes only to the
                // log file; the caller receives the error code with no description.
                string cadenaErrores = ex.ToString();
                if (ex.InnerException != null)
                    cadenaErrores += System.Environment.NewLine + ex.InnerException.ToString();

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", cadenaErrores);
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }            

            return response;
        }        

        #region Funciones Privadas

        /// <summary>
        /// Crea una solicitud nueva
        /// </summary>
        /// <param name="db">Contexto de base de datos en linq using se envía</param>
        /// <param name="IdCotizacion">Id de la cotización</param>
        /// <param name="Process">Dato "Proceso" de la solicitud</param>
        /// <param name="IdSucursal">Id de la sucursal que se envía creada en Ultimus</param>        
        /// <returns></returns>
        private int AgregarSolicitud(PrendarioContext db, int IdCotizacion, string Process, int? IdSucursal)
        {
            // Uses the same maximum-plus-one key scheme as the quote. The returned id is used as a
            // foreign key, for collateral and the applicant lookup, before any save has happened.
            Solicitud solicitud = new Solicitud();
            int s = 1;

            if (db.Solicitud.Count() > 0)
                s = db.Solicitud.Max(q => q.IdSolicitud) + 1;

            // A new request starts with no co-debtor or guarantor, incident 0 and empty branch
            // phone and fax.
            solicitud.ConCodeudor = false;
            solicitud.ConFiador = false;
            solicitud.FaxSucursal = string.Empty;
            solicitud.IdCotizacion = IdCotizacion;
            solicitud.IdSolicitud = s;
            solicitud.IdSucursal = IdSucursal;

            solicitud.Incidente = 0;
            solicitud.Proceso = Process;
            solicitud.TelSucursal = string.Empty;

            // bool.Parse accepts only "True" or "False" in any letter case; any other text throws
            // FormatException and null throws ArgumentNullException, ending the save in the
            // general catch with an error code.
            solicitud.AplicaIntegracionConCartera = bool.Parse(new Ultimus.Utilitarios.ObtieneParametros().GetValueKeyRegedit("AplicaIntegracionConCartera", false));

            db.Solicitud.Add(solicitud);

            return s;
        }

        /// <summary>
        /// Agrega la garantía a la solicitud
        /// </summary>
        /// <param name="db">Contexto de base de datos en linq using se envía</param>
        /// <param name="model">El model Garantia</param>
        /// <param name="IdSolicitud">El id de la solicitud</param>
        private void AgregarGarantia(PrendarioContext db, Garantia model, int IdSolicitud)
        {
            // Called on insert, and on update only when the request has no collateral yet; unlike
            // the update merge, every field is copied from the model as sent.
            Garantia garantia = new Garantia();

            // Same maximum-plus-one key scheme as the quote and the request.
            int c = 1;

            if (db.Garantia.Count() > 0)
                c = db.Garantia.Max(q => q.IdGarantia) + 1;

            #region Garantia Propiedades

            garantia.Capacidad = model.Capacidad;
            garantia.Chasis = model.Chasis;
            garantia.Cilindrada = model.Cilindrada;
            garantia.Color = model.Color;
            garantia.IdCarroceriaVehiculo = model.IdCarroceriaVehiculo;
            garantia.IdCategoriaVehiculo = model.IdCategoriaVehiculo;
            // The new key and the request link are set here, so any IdGarantia or IdSolicitud
            // carried by the posted model is ignored.
            garantia.IdGarantia = c;
            garantia.IdSolicitud = IdSolicitud;
            garantia.IdTipoCombustible = model.IdTipoCombustible;
            garantia.IdTipoTraccion = model.IdTipoTraccion;
            garantia.IdTipoTransmision = model.IdTipoTransmision;
            garantia.InscritoANombre = model.InscritoANombre;
            garantia.Motor = model.Motor;
            garantia.NumCilindros = model.NumCilindros;
            garantia.PesoNeto = model.PesoNeto;
            garantia.Placa = model.Placa;

            #endregion

            db.Garantia.Add(garantia);
        }

        /// <summary>
        /// Works in two passes: first it sets MontoAnterior on the posted items from the previous
        /// rows, then it adds a fresh row for each posted item together with its breakdown rows.
        /// The first pass changes the posted objects themselves.
        /// </summary>
        private void AgregarSegurosCotizacion(PrendarioContext db, int IdCotizacion, ICollection<SegurosCotizacion> SegurosCotizacion, List<SegurosCotizacion> segurosCotizacionAnt)
        {
            //Calcula los montos anteriores para las comparaciones
            foreach (SegurosCotizacion entity in SegurosCotizacion)
            {
                // Every previous row is checked against each posted item, so when several previous
                // rows share a rubro the last match wins.
                foreach (SegurosCotizacion scAnt in segurosCotizacionAnt)
                {
                    // Matching is by IdRubroSeguro. Previous row rubro 3 with Monto 100 and
                    // MontoAnterior 80, posted rubro 3 with Monto 120: MontoAnterior becomes 100.
                    // If the previous MontoAnterior equals the posted Monto, the posted
                    // MontoAnterior is kept as sent.
                    if (scAnt.MontoAnterior != entity.Monto && scAnt.IdRubroSeguro == entity.IdRubroSeguro)
                    {
                        entity.MontoAnterior = scAnt.Monto;
                    }
                }
            }

            foreach (SegurosCotizacion seguroCotizacion in SegurosCotizacion)
            {
                // A new entity is built instead of adding the posted one, so only the listed
                // scalar values are inserted and the posted RubroSeguro graph is not added to the
                // context.
                SegurosCotizacion sc = new SegurosCotizacion();

                sc.IdCotizacion = IdCotizacion;
                sc.IdRubroSeguro = seguroCotizacion.IdRubroSeguro;
                sc.Monto = seguroCotizacion.Monto;
                sc.MontoAnterior = seguroCotizacion.MontoAnterior;
                db.SegurosCotizacion.Add(sc);

                // RubroSeguro on the posted item must not be null here, or a
                // NullReferenceException sends the save to the general catch; the breakdown list
                // is read from it, not from the quote item.
                if (seguroCotizacion.RubroSeguro.SegurosCotizacionDesglose != null)
                {
                    if (seguroCotizacion.RubroSeguro.SegurosCotizacionDesglose.Count > 0)
                    {
                        // Existing breakdown rows for this quote whose rubro has the same rubro
                        // type are deleted before re-adding.
                        List<SegurosCotizacionDesglose> segurosDesglose = db.SegurosCotizacionDesglose.Include(q => q.RubroSeguro).Where(q => q.IdCotizacion == IdCotizacion && q.RubroSeguro.IdTipoRubroSeguro == seguroCotizacion.RubroSeguro.IdTipoRubroSeguro).ToList();
                        db.SegurosCotizacionDesglose.RemoveRange(segurosDesglose);
                        // This save flushes every pending change in the context, including a new
                        // quote and the rows added before it on the insert path; the transaction
                        // still holds them until commit.
                        db.SaveChanges();

                        foreach (SegurosCotizacionDesglose desgloseCotizacion in seguroCotizacion.RubroSeguro.SegurosCotizacionDesglose)
                        {
                            SegurosCotizacionDesglose scd = new SegurosCotizacionDesglose();
                            scd.IdCotizacion = IdCotizacion;
                            // Each breakdown row takes the rubro id of the outer insurance item
                            // and only its subrubro and amounts from the posted breakdown.
                            scd.IdRubroSeguro = seguroCotizacion.IdRubroSeguro;
                            scd.IdSubRubroSeguro = desgloseCotizacion.IdSubRubroSeguro;
                            scd.MontoDescuentoAnual = desgloseCotizacion.MontoDescuentoAnual;
                            scd.MontoIVAAnual = desgloseCotizacion.MontoIVAAnual;
                            scd.MontoPrimaNetaAnual = desgloseCotizacion.MontoPrimaNetaAnual;
                            scd.MontoPrimaTotalAnual = desgloseCotizacion.MontoPrimaTotalAnual;
                            scd.MontoPrimaTotalMensual = desgloseCotizacion.MontoPrimaTotalMensual;
                            scd.MontoRecargoPagoFraccionado = desgloseCotizacion.MontoRecargoPagoFraccionado;

                            db.SegurosCotizacionDesglose.Add(scd);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
