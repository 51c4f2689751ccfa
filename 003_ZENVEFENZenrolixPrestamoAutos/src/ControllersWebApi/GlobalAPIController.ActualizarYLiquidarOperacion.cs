/*
 * Sends a loan application's operation data to an external service through InterfacesAPIController
 * and stores what comes back, and also reads and writes RolUsuario and HistorialDecision rows.
 * ActualizarOperacion loads the Solicitud with its Cotizacion and DataFaseII. It fills the
 * ActualizarOperacion.xml template with the operation number, process date, term and amount, and
 * sends it. It then parses the XML reply with the String-to-value helpers, saves the results
 * through ActualizarDatosOperacion and calls RegistrarTasascalonada. LiquidarOperacion fills
 * Liquidacion.xml from the stored DataFaseII, including the FechaRegeneracion that
 * ActualizarOperacion saves there.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using NLog;
using Newtonsoft.Json;
using Ultimus.Utilitarios;
using System.ServiceModel;
using System.Globalization;
using Newtonsoft;
using MSXML2;
using System.Configuration;
using System.IO;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisCarteraPrendario;
using System.Data.Entity;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales;


namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class GlobalAPIController : ApiController
    {
        /// <summary>
        /// Turns slashes into dashes, splits on dashes and picks the part order from format: 1 is
        /// day-month-year, 2 is month-day-year and 3 is year-month-day. For example, parts 05, 03
        /// and a four-digit year read with format 1 give day 5 and month 3, while format 2 gives
        /// day 3 and month 5.
        /// </summary>
        public static DateTime? StringToDateTime(string value, int format)
        {
            // Stays null for any format other than 1, 2 or 3, because no case of the switch
            // matches.
            DateTime? result = null;

            try
            {
                // Both separators are accepted, even mixed in one string, because every slash
                // becomes a dash before splitting.
                value = value.Replace('/', '-');
                // Parts after the third are ignored. Text after the year in the same part, such as
                // a time of day, makes int.Parse fail and yields null.
                string[] dataSplit = value.Split(new char[]{ '-'});

                switch (format)
                {
                    case 1:
                        result = new DateTime(int.Parse(dataSplit[2]), int.Parse(dataSplit[1]), int.Parse(dataSplit[0]));
                        break;
                    case 2:
                        result = new DateTime(int.Parse(dataSplit[2]), int.Parse(dataSplit[0]), int.Parse(dataSplit[1]));
                        break;
                    case 3:
                        result = new DateTime(int.Parse(dataSplit[0]), int.Parse(dataSplit[1]), int.Parse(dataSplit[2]));
                        break;
                }
            }
            catch(Exception)
            {
                // A null value, fewer than three parts, non-numeric parts or an impossible date
                // such as day 31 of month 2 all throw and end here, so callers get null instead of
                // an exception.
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Returns null instead of throwing for null, empty, non-numeric or out-of-range text. For
        /// example, "12" gives 12 and "12.5" gives null, because int.Parse accepts no decimal part.
        /// </summary>
        public static int? StringToInteger(string value)
        {
            int? result = null;

            try
            {
                result = int.Parse(value);
            }
            catch(Exception)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// decimal.Parse follows the server's current culture, so how separators in the text are
        /// read depends on that culture. Any failure, including null input, yields null.
        /// </summary>
        public static decimal? StringToDecimal(string value)
        {
            decimal? result = null;

            try
            {
                result = decimal.Parse(value);
            }
            catch(Exception)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Reports whether Double.Parse accepts the text under the current culture. The parsed
        /// value itself is discarded, and null or malformed input gives false.
        /// </summary>
        public static bool IsNumeric(string value)
        {
            double valorConvertido = 0;
            bool resultado = false;

            try
            {
                valorConvertido = Double.Parse(value);
                resultado = true;
            }
            catch (Exception)
            {
                
            }

            return resultado;
        }

        /// <summary>
        /// Replaces the stored DataFaseII row that has the same IdSolicitud with Model. Failures
        /// are logged and rethrown, so the calling action turns them into its own error response.
        /// </summary>
        private void ActualizarDatosOperacion(DataFaseII Model)
        {
            try
            {
                using (PrendarioContext Ctx = new PrendarioContext())
                {
                    // The stored row is loaded and then detached so that the context does not hold
                    // a second tracked instance when Model is attached. If no row matches, Entry
                    // receives null and the resulting exception goes to the general catch.
                    DataFaseII modelToUpdate = Ctx.DataFaseII.Where(x => x.IdSolicitud == Model.IdSolicitud).FirstOrDefault();
                    Ctx.Entry(modelToUpdate).State = System.Data.Entity.EntityState.Detached;
                    Ctx.DataFaseII.Attach(Model);
                    // Marking the whole entity Modified makes SaveChanges write every column from
                    // Model, including properties that Model leaves null.
                    Ctx.Entry(Model).State = System.Data.Entity.EntityState.Modified;
                    Ctx.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Flattens every validation message into one text for the log, then rethrows the
                // same exception object to the caller.
                var errorMessages = dbEx.EntityValidationErrors
            .SelectMany(x => x.ValidationErrors)
            .Select(x => x.ErrorMessage);

                // Join the list to a single string.
                var fullErrorMessage = string.Join("; ", errorMessages);

                // Combine the original exception message with the new one.
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);

                Ultimus.Utilitarios.UltimusLogs.logger.Error(exceptionMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and rethrown, so the caller decides what to report.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Looks up the RolUsuario whose Usuario matches the posted one. A missing user leaves
        /// RolUsuario null, and only a failure sets CodigoRespuesta, to ERROR; success never sets
        /// it.
        /// </summary>
        [HttpPost]
        public JsonConexion ObtenerConexion([FromBody]JsonConexion Conexion)
        {
            JsonConexion response = new JsonConexion();

            try
            {
                using (PrendarioContext Ctx = new PrendarioContext())
                {
                    response.RolUsuario = Ctx.RolUsuario.Where(x => x.Usuario == Conexion.RolUsuario.Usuario).FirstOrDefault();
                }
            }
            catch (System.Exception ex)
            {
                this.log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }

            return response;
        }

        /// <summary>
        /// Inserts or updates a RolUsuario by Usuario: it adds the posted entity when no row
        /// matches, and otherwise replaces the stored row with it.
        /// </summary>
        [HttpPost]
        public JsonResponseBase GuardarConexion([FromBody]JsonConexion Conexion)
        {
            JsonResponseBase response = new JsonResponseBase();
            try
            {
                using (PrendarioContext Ctx = new PrendarioContext())
                {
                    var _Usuario = Ctx.RolUsuario.Where(x => x.Usuario == Conexion.RolUsuario.Usuario).FirstOrDefault();
                    if (_Usuario == null)
                    {
                        Ctx.RolUsuario.Add(Conexion.RolUsuario);

                    }
                    else
                    {
                        // The found row is detached so that the context tracks only the posted
                        // object once it is attached and marked Modified. Every column is then
                        // written from the posted values.
                        Ctx.Entry(_Usuario).State = System.Data.Entity.EntityState.Detached;
                        Ctx.RolUsuario.Attach(Conexion.RolUsuario);
                        Ctx.Entry(Conexion.RolUsuario).State = System.Data.Entity.EntityState.Modified;
                    }
                    Ctx.SaveChanges();

                    response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Unlike the private helpers, this action does not rethrow validation failures. It
                // returns them in DescripcionRespuesta and also logs them.
                var errorMessages = dbEx.EntityValidationErrors
            .SelectMany(x => x.ValidationErrors)
            .Select(x => x.ErrorMessage);

                // Join the list to a single string.
                var fullErrorMessage = string.Join("; ", errorMessages);

                // Combine the original exception message with the new one.
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);

                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = exceptionMessage;

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);

            }
            catch (System.Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return response;
        }

        /// <summary>
        /// Appends one HistorialDecision row for the request's step and decision. Validation and
        /// other failures are logged and rethrown to the caller.
        /// </summary>
        public void GuardarDatosDecision(JsonEnviarCotizacion Model)
        {
            HistorialDecision _History = new HistorialDecision();
            try
            {
                using (PrendarioContext Ctx = new PrendarioContext())
                {
                    // The key is computed here as the current maximum plus one, starting at 1 on
                    // an empty table. For example, with ids 1, 2 and 7 stored, the new row gets 8.
                    int count = 1;
                    if (Ctx.HistorialDecision.Count() > 0)
                        count = Ctx.HistorialDecision.Max(q => q.IdHistorialDecision) + 1;

                    _History.IdHistorialDecision = count;
                    _History.IdSolicitud = Model.IdSolicitud;
                    // Step is compared with the trimmed DescripcionEtapa. With no match,
                    // FirstOrDefault returns null and reading IdEtapa throws into the general
                    // catch.
                    _History.IdEtapa = Ctx.Etapas.Where(x => x.DescripcionEtapa.Trim() == Model.Step).FirstOrDefault().IdEtapa;
                    // IdDecision arrives as text and must parse as an integer; otherwise the
                    // FormatException is logged and rethrown.
                    _History.IdDecision = int.Parse(Model.IdDecision);
                    _History.IdMotivo = Model.IdMotivo;
                    _History.UsuarioFirma = Model.UserId;
                    Ctx.HistorialDecision.Add(_History);
                    Ctx.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var errorMessages = dbEx.EntityValidationErrors
            .SelectMany(x => x.ValidationErrors)
            .Select(x => x.ErrorMessage);

                // Join the list to a single string.
                var fullErrorMessage = string.Join("; ", errorMessages);

                // Combine the original exception message with the new one.
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);

                Ultimus.Utilitarios.UltimusLogs.logger.Error(exceptionMessage);

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);

                throw dbEx;
            }
            catch (System.Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);

                throw ex;
            }
        }

        /// <summary>
        /// Sends the loan's term, amount and a fresh process date to the external service, stores
        /// the dates, counts and amounts it returns in DataFaseII, and then registers the stepped
        /// rates. Any failure becomes an ERROR response that carries the exception message.
        /// </summary>
        [HttpPost]
        public JsonActualizarOperacionResponse ActualizarOperacion(JsonActualizarOperacionRequest req)
        {
            JsonActualizarOperacionResponse response = null;
            InterfacesAPIController servicioCobis = null;
            ActualizarOperacionCompletaResponse resultadoWS = null;
            string _operacion = "";
            DateTime? _fechaProceso = null;
            int? _plazo = 0;
            decimal? _monto = 0;

            try
            {
                response = new JsonActualizarOperacionResponse();
                servicioCobis = new InterfacesAPIController();

                using (PrendarioContext Ctx = new PrendarioContext())
                {
                    // Include loads Cotizacion and DataFaseII in the same query. An unknown
                    // IdSolicitud leaves solicitud null, so the next line throws into the catch.
                    Solicitud solicitud = Ctx.Solicitud.Include(e => e.Cotizacion).Include(e => e.DataFaseII)
                        .Where(e => e.IdSolicitud == req.IdSolicitud).FirstOrDefault();

                    // A null AplicaIntegracionConCartera is treated as false. Only applications
                    // flagged true call the service; the others go straight to success and
                    // RegistrarTasascalonada.
                    solicitud.AplicaIntegracionConCartera = solicitud.AplicaIntegracionConCartera.HasValue ? solicitud.AplicaIntegracionConCartera : false;

                    if (solicitud.AplicaIntegracionConCartera.Value)
                    {
                        // First throws when the application has no DataFaseII row. Only the first
                        // row is read and later saved.
                        DataFaseII faseII = solicitud.DataFaseII.First();
                        Cotizacion cotizacion = solicitud.Cotizacion;

                        _operacion = faseII.NoOperacion.ToString();

                        // The process date returned here becomes the new start date written into
                        // the template.
                        var respFecha = ObtenerFechaProcesoCobis(new JsonRegistrarTasaEscalonadaRequest
                        {
                            UserId = req.UserId
                        });

                        if (respFecha.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                        {
                            throw new Exception(respFecha.DescripcionRespuesta);
                        }

                        try
                        {
                            CultureInfo culture = CultureInfo.InvariantCulture;
                            // The date text must be exactly a two-digit day, two-digit month and
                            // four-digit year joined by slashes. Any other shape is logged with
                            // its raw value and replaced by a clearer message.
                            _fechaProceso = DateTime.ParseExact(respFecha.FechaProceso, "dd/MM/yyyy", culture);
                        }
                        catch (Exception)
                        {
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Fecha Proceso: " + respFecha.FechaProceso);
                            throw new Exception("No fue posible recuperar la fecha de proceso de cobis para ejecutar la regeneración de fechas");
                        }
                        
                        _plazo = cotizacion.PeriodoMesesCredito;
                        _monto = cotizacion.MontoPrestamo;

                        // The template is read from the folder named by the XmlPath app setting on
                        // every call. A missing setting or file throws into the outer catch.
                        String XmlTemplateFilePath = String.Format(@"{0}\ActualizarOperacion.xml", System.Configuration.ConfigurationManager.AppSettings["XmlPath"]);
                        String _templateXML = System.IO.File.ReadAllText(XmlTemplateFilePath);

                        // Each value is inserted only where the template holds that exact empty
                        // element. A placeholder written differently in the file is left
                        // unchanged, and its value is not sent.
                        _templateXML = _templateXML.Replace("<dto:numOperacion></dto:numOperacion>",
                                                            string.Format("<dto:numOperacion>{0}</dto:numOperacion>", _operacion));

                        // The date is formatted as yyyy-MM-dd, and a fixed time-of-day suffix is
                        // appended to it.
                        _templateXML = _templateXML.Replace("<dto:fechaInicio></dto:fechaInicio>",
                                                            String.Format("<dto:fechaInicio>{0}</dto:fechaInicio>", _fechaProceso.Value.ToString("yyyy-MM-dd") + "T06:00:00.0000Z"));

                        // If the Cotizacion leaves the term or amount null, .Value throws. The
                        // amount's ToString uses the current culture, so the decimal separator in
                        // the XML follows the server's culture.
                        _templateXML = _templateXML.Replace("<dto:plazo></dto:plazo>",
                                                            String.Format("<dto:plazo>{0}</dto:plazo>", _plazo.Value.ToString()));

                        _templateXML = _templateXML.Replace("<dto:monto></dto:monto>",
                                                            String.Format("<dto:monto>{0}</dto:monto>", _monto.Value.ToString()));

                        //Formulario OPERACION AUTOS << Envio XML Cobis >>
                        resultadoWS = servicioCobis.ActualizarOperacionCompleta(new ActualizarOperacionCompletaRequest
                        {
                            Proceso = ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario.ToString(),
                            EstadoEtapa = req.TaskStatus,
                            Solicitud = req.IdSolicitud.ToString(),
                            strXML = _templateXML,
                            Usuario = req.UserId //BPM
                        });

                        // The service reports failure either through errCode equal to ERROR or
                        // through an empty resultado. Both cases abort before any parsing or
                        // saving.
                        if (resultadoWS.errCode == TipoCodigoRespuesta.ERROR.ToString())
                        {
                            throw new Exception(resultadoWS.errMessage);
                        }

                        if (string.IsNullOrEmpty(resultadoWS.resultado))
                        {
                            throw new Exception("No se pudo obtener la respuesta de cobis. Por favor comuniquese con el Administrador del Sistema.");
                        }

                        // resolveExternals is turned off so that loading the reply fetches no
                        // external definitions. loadXML signals malformed text by returning false
                        // instead of throwing, so such a reply fails only when nodes are read.
                        MSXML2.DOMDocument xmlActivacion = new MSXML2.DOMDocument();
                        xmlActivacion.resolveExternals = false;
                        xmlActivacion.loadXML(resultadoWS.resultado);

                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 1");

                        // Every field is read from the element three levels below the first child
                        // of the Resultado root. A missing level or element gives a null node and
                        // throws, while text that does not parse becomes a null field through the
                        // String-to helpers.
                        response.NoOperacion = xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("num_operacion").text;
                        response.FechaInicioPrestamo = StringToDateTime(xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("fecha_inicio").text,1);
                        // FechaRegeneracion comes from the same fecha_inicio element as
                        // FechaInicioPrestamo, so the two always match. LiquidarOperacion later
                        // sends this value as the liquidation date.
                        response.FechaRegeneracion = StringToDateTime(xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("fecha_inicio").text, 1);
                        response.FechaFinPrestamo = StringToDateTime(xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("fecha_vencim").text, 1);
                        response.FechaPrimerPagoCapital = StringToDateTime(xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("fe_1_pago_cap").text, 1);
                        response.FechaPrimerPagoInteres = StringToDateTime(xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("fe_1_pago_int").text, 1);
                        response.NumCuotas = StringToInteger(xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("num_cuotas").text);
                        response.PlazoEnDias = StringToInteger(xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("plazo_dias").text);
                        response.NumeroOperacionesVigentes = StringToInteger(xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("nu_ope_vigentes").text);
                        response.MontoDesembolso = StringToDecimal(xmlActivacion.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("monto_desembolso").text);

                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 2");

                        #region Actualizar Tabla Data Fase II

                        // Copies the parsed values onto faseII. A field that failed to parse
                        // overwrites the stored value with null.
                        faseII.FechaInicio = response.FechaInicioPrestamo;
                        faseII.FechaFin = response.FechaFinPrestamo;
                        faseII.FechaPrimerPagoCapital = response.FechaPrimerPagoCapital;
                        faseII.FechaPrimerPagoInteres = response.FechaPrimerPagoInteres;
                        faseII.NumCuotas = response.NumCuotas;
                        faseII.PlazoEnDias = response.PlazoEnDias;
                        faseII.NumOperacionesVigentes = response.NumeroOperacionesVigentes;
                        faseII.MontoDesembolso = response.MontoDesembolso;
                        faseII.FechaRegeneracion = response.FechaRegeneracion;

                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 3");

                        // Saving goes through ActualizarDatosOperacion, which uses its own context
                        // and replaces the stored row by IdSolicitud; the outer Ctx never calls
                        // SaveChanges.
                        ActualizarDatosOperacion(faseII);

                        #endregion Actualizar Tabla Data Fase II
                    }
                }
                    
                // Success is set before the stepped rates are registered. If that registration
                // fails, the exception reaches the catch, which overwrites the code with ERROR,
                // while the DataFaseII update already saved stays in place.
                response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Exitoso la actualizacion de operacion");

                // When integration is off, FechaPrimerPago and NoOperacion are passed as null,
                // because the response was never filled.
                JsonResponseBase resp = RegistrarTasascalonada(new JsonRegistrarTasaEscalonadaRequest
                {
                    FechaPrimerPago = response.FechaPrimerPagoCapital,
                    NoOperacion = response.NoOperacion,
                    IdSolicitud = req.IdSolicitud,
                    ProcessName = req.ProcessName,
                    UserId = req.UserId
                });

                if (resp.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(resp.DescripcionRespuesta);
                }

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Exitoso la creación de los escalonamientos de operacion");
            }
            catch (Exception ex)
            {
                // Fields parsed before the failure stay in the response alongside the ERROR code.
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return response;
        }

        /// <summary>
        /// Requests a liquidation for the stored operation using only data already saved in
        /// DataFaseII. It rejects the reply when it contains an ERROR element or a process state of
        /// N.
        /// </summary>
        [HttpPost]
        public JsonLiquidarOperacionResponse LiquidarOperacion(JsonLiquidarOperacionRequest req)
        {
            JsonLiquidarOperacionResponse response = null;
            InterfacesAPIController servicioCobis = null;
            GenerarLiquidacionCompletaResponse resultadoWS = null;
            string garantia = "";
            string poliza = "";
            string bien = "";
            string operacion = "";

            DateTime? fechaLiquidacion = null;

            try
            {
                response = new JsonLiquidarOperacionResponse();
                servicioCobis = new InterfacesAPIController();

                using (PrendarioContext puntoDeCaptura = new PrendarioContext())
                {
                    // Only DataFaseII is loaded. An unknown IdSolicitud, or an application with no
                    // DataFaseII row, throws into the catch.
                    Solicitud solicitud = puntoDeCaptura.Solicitud.Include(e => e.DataFaseII).Where(e => e.IdSolicitud == req.IdSolicitud).FirstOrDefault();

                    solicitud.AplicaIntegracionConCartera = solicitud.AplicaIntegracionConCartera.HasValue ? solicitud.AplicaIntegracionConCartera : false;

                    if (solicitud.AplicaIntegracionConCartera.Value)
                    {
                        DataFaseII faseII = solicitud.DataFaseII.First();

                        operacion = faseII.NoOperacion.ToString();

                        // The liquidation date is the saved FechaRegeneracion; if it is null,
                        // .Value below throws and the call returns ERROR.
                        fechaLiquidacion = faseII.FechaRegeneracion;

                        // These three values must be non-null, because ToUpper is called on each
                        // when the template is filled. They are sent in upper case.
                        garantia = faseII.NumeroGarantia;
                        poliza = faseII.PolizaAuto;
                        bien = faseII.ConsecutivoBien;

                        // Liquidacion.xml is read from the same XmlPath folder and filled with the
                        // same exact-placeholder replacement as the update request.
                        String XmlTemplateFilePath = String.Format(@"{0}\Liquidacion.xml", System.Configuration.ConfigurationManager.AppSettings["XmlPath"]);
                        String _templateXML = System.IO.File.ReadAllText(XmlTemplateFilePath);

                        _templateXML = _templateXML.Replace("<dto:numOperacion></dto:numOperacion>",
                                                            string.Format("<dto:numOperacion>{0}</dto:numOperacion>", operacion));

                        _templateXML = _templateXML.Replace("<dto:fechaLiquidacion></dto:fechaLiquidacion>",
                                                            String.Format("<dto:fechaLiquidacion>{0}</dto:fechaLiquidacion>", fechaLiquidacion.Value.ToString("yyyy-MM-dd") + "T06:00:00.0000Z"));

                        _templateXML = _templateXML.Replace("<dto:codExterno></dto:codExterno>",
                                                            String.Format("<dto:codExterno>{0}</dto:codExterno>", garantia.ToUpper()));

                        _templateXML = _templateXML.Replace("<dto:poliza></dto:poliza>",
                                                            String.Format("<dto:poliza>{0}</dto:poliza>", poliza.ToUpper()));

                        _templateXML = _templateXML.Replace("<dto:bien></dto:bien>",
                                                            String.Format("<dto:bien>{0}</dto:bien>", bien.ToUpper()));
                        //Formulario LIQUIDACION <<  Envio XML Cobis  >>

                        resultadoWS = servicioCobis.GenerarLiquidacionCompleta(new GenerarLiquidacionCompletaRequest
                        {
                            Proceso = ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario.ToString(),
                            NumOperacion = operacion,
                            Solicitud = req.IdSolicitud.ToString(),
                            strXML = _templateXML, //Se le pasa el XML generado
                            Usuario = req.UserId //Datos del Usuario BPM
                        });

                        // As in ActualizarOperacion, an ERROR errCode or an empty resultado aborts
                        // before the reply is parsed.
                        if (resultadoWS.errCode == TipoCodigoRespuesta.ERROR.ToString())
                        {
                            throw new Exception(resultadoWS.errMessage);
                        }

                        if (string.IsNullOrEmpty(resultadoWS.resultado))
                        {
                            throw new Exception("No se pudo obtener la respuesta de la liquidacion en cobis. Por favor comuniquese con el Administrador del Sistema.");
                        }

                        MSXML2.DOMDocument xmlActivacion = new MSXML2.DOMDocument();
                        xmlActivacion.resolveExternals = false;
                        xmlActivacion.loadXML(resultadoWS.resultado);

                        // This reply is searched from its root element. An ERROR child carries the
                        // service's own failure text, and a reply that failed to load leaves
                        // documentElement null, so this check throws.
                        if (xmlActivacion.documentElement.selectSingleNode("ERROR") != null)
                        {
                            throw new Exception(xmlActivacion.documentElement.selectSingleNode("ERROR").text);
                        }

                        // ESTADOPROCESO is checked only when the DatosLiquidacion path exists.
                        // Only N, in either case, counts as failure, so an absent path or any
                        // other state counts as success. If the path exists but ESTADOPROCESO is
                        // missing, reading text throws.
                        if (xmlActivacion.documentElement.selectSingleNode("DatosGenerarLiquidacionCompleta/DatosRegistrarLiquidacion/DatosLiquidacion") != null)
                        {
                            String estadoProceso = xmlActivacion.documentElement.selectSingleNode("DatosGenerarLiquidacionCompleta/DatosRegistrarLiquidacion/DatosLiquidacion").selectSingleNode("ESTADOPROCESO").text;
                            if (estadoProceso.ToUpper() == "N")
                            {
                                throw new Exception("Estado de la liquidación en cobis es diferente de satisfactorio.");
                            }
                        }
                    }
                }

                // Success is set either after the reply checks pass or directly when integration
                // is off.
                response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                // Besides the code and description, the message is also added to Alertas, so
                // Alertas must already be set on the response for this line to run.
                response.Alertas.Add(ex.Message);
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos",ex);
            }

            return response;
        }
    }
}
