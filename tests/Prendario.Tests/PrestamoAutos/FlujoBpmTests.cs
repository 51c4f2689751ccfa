using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Ultimus.Interfaces.UltimusForm;
using Ultimus.StandIn;
using Ultimus.Utilitarios;
using UltimusIncident = Ultimus.Interfaces.UltimusRules.UltimusIncident;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using ZENVEFEN.Zenrolix.PrestamoAutos.Controllers;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>
    /// Entering from a BPM task, working the incident through the BPM, and the core-banking queries and
    /// postings; then the routing by decision, the decisions by group, the exchange rate without the services and an
    /// unknown task.
    /// </summary>
    [Collection("db")]
    public class FlujoBpmTests
    {
        /// <summary>
        /// The BPM process name every task and comment in these tests uses.
        /// </summary>
        private const string Proceso = "PrestamoPrendario";
        /// <summary>
        /// The sales executive's login; several tests check it against the task user and the user
        /// signed into the history.
        /// </summary>
        private const string Ejecutivo = "PRENDARIO/ejecutivo";
        /// <summary>
        /// The shared database fixture; its Folder holds the data directory and the rewritten
        /// configuration file.
        /// </summary>
        private readonly Database database;

        public FlujoBpmTests(Database database)
        {
            this.database = database;
        }

        [Fact]
        public void HomeOpensTheStepFormWithTheApplicationOfTheIncidentAndThePageGetsTheTaskData()
        {
            Solicitud(40101);
            // A task of an incident whose application is 40101, as the BPM hands it over after the quote was sent.
            UltimusIncident tarea = UltimusStore.Use(UltimusStore.Folder, true, d => UltimusStore.NewTask(d, 40101, Proceso, "AU_Aprobacion_1", Ejecutivo));
            using (var db = new PrendarioContext())
            {
                // Ties application 40101 to incident 40101; the form URL asserted below carries
                // sol_co_solicitud=40101 for that incident.
                db.Solicitud.Single(s => s.IdSolicitud == 40101).Incidente = 40101;
                db.SaveChanges();
            }

            EnDominioPropio(null, sitio =>
            {
                // Abrir returns the redirect target that Home/Index chose from the UserID and
                // TaskID cookies.
                string url = sitio.Abrir(tarea.User, tarea.TaskId);
                Assert.StartsWith("~/Aprobacion/Index?UserID=", url);
                Assert.EndsWith("&sol_co_solicitud=40101&sol_co_cotizacion=40101", url);
                // Splits the query into name/value pairs; Step and Incident stay encrypted and are
                // decrypted next.
                var query = url.Split('?')[1].Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
                Assert.Equal("AU_Aprobacion_1", new Crypt().DecryptString(query["Step"]));
                Assert.Equal("40101", new Crypt().DecryptString(query["Incident"]));

                // Passes only the query part, as the form page would receive it.
                Dictionary<string, string> pagina = sitio.DatosGenerales(url.Split('?')[1]);
                Assert.Equal(Ejecutivo, pagina["UserID"]);
                Assert.Equal("Ejecutivo de Ventas", pagina["UserFullName"]);
                Assert.Equal("AU_Aprobacion_1", pagina["Step"]);
                Assert.Equal("40101", pagina["Incident"]);
                Assert.Equal("40101", pagina["sol_co_cotizacion"]);
                // The page's rate is core banking's sale rate, the 537.25 that the core-banking
                // test below also asserts.
                Assert.Equal("537.25", pagina["tasa_cambio"]);
                // An absent error value reads as "", because Convert.ToString turns null into an
                // empty string.
                Assert.Equal("", pagina["error_tasa_cambio"]);
                Assert.NotEmpty(pagina["DefaultIdRubroAuto"]);
                // The menu lists the step's forms, in order, joined by "|".
                Assert.Equal("Aprobación|Decisión", pagina["Menu"]);
                // The encrypted query repeats the encrypted UserID as it stands, followed by the
                // task.
                Assert.StartsWith("?UserID=" + query["UserID"] + "&TaskID=", pagina["QueryEncripted"]);
                // Round trip: what HomeController.Encrypt produces decrypts with Crypt back to the
                // same number.
                Assert.Equal("7", new Crypt().DecryptString(sitio.Encrypt(7)));
            });
        }

        [Fact]
        public void AnUnknownTaskEndsOnTheErrorPage()
        {
            // An unknown TaskId makes Home/Index redirect to Error, and Abrir returns the message
            // kept in session.
            EnDominioPropio(null, sitio => Assert.Equal("Error: Tarea no encontrada", sitio.Abrir(Ejecutivo, "no-existe")));
        }

        [Fact]
        public void SendingTheQuoteMovesTheIncidentOnAndKeepsItsNumberOnTheApplication()
        {
            Solicitud(40201);
            var api = new GlobalAPIController();
            // Begin opens a fresh incident whose first task is at AU_Cotiza.
            UltimusIncident tarea = UltimusStore.Begin(UltimusStore.Folder, Proceso, "AU_Cotiza", Ejecutivo);

            // Decision 12 sends the quote to the first approval.
            JsonResponseBase envio = api.Enviar(Envio(tarea, "12", 40201));

            Assert.Equal("EXITOSO", envio.CodigoRespuesta);
            Assert.Equal("AU_Aprobacion_1", Activa(envio.Incidente).Step);
            using (var db = new PrendarioContext())
            {
                // The incident number the BPM assigned is written back onto the application.
                Assert.Equal(envio.Incidente, db.Solicitud.Single(s => s.IdSolicitud == 40201).Incidente);
                // EstadoCotiza 1 marks the quote as sent.
                Assert.Equal(1, db.Cotizacion.Single(c => c.IdCotizacion == 40201).EstadoCotiza);
                // Stage 1 is the quote's row in the decision history, signed by the executive who
                // sent it.
                Assert.Contains(db.HistorialDecision.Where(h => h.IdSolicitud == 40201).ToList(), h => h.IdEtapa == 1 && h.UsuarioFirma == Ejecutivo);
            }

            var comentario = new BitacoraComentarios { Incidente = envio.Incidente, Proceso = Proceso, Etapa = "AU_Cotiza", Usuario = Ejecutivo, Comentario = "Enviada a aprobación" };
            Assert.Equal("EXITOSO", api.GuardarComentarioProceso(comentario));
            // Comments are read back per incident and process, so the only comment on this new
            // incident is the one just saved.
            Assert.Equal("Enviada a aprobación", api.ObtenerBitacoraComentarios(new BitacoraComentarios { Incidente = envio.Incidente, Proceso = Proceso }).Single().Comentario);

            AutenticacionUltimus sesion = api.UserAutenticate(new CredencialesUsuario { Usuario = "PRENDARIO/aprobador1", Contrasena = "aprobador1" });
            Assert.True(sesion.Autenticado);
            // The signature image path is built from the login after the "PRENDARIO/" prefix.
            Assert.Equal("http://127.0.0.1:8083/Firmas/aprobador1.png", sesion.RutaFirma);
            Assert.Equal("Aprobacion", api.GetControlsSettings("filtro", "Aprobacion").KeyFormulario);
            // A connection is saved and read back under a user name no other test uses.
            Assert.Equal("EXITOSO", api.GuardarConexion(new JsonConexion { RolUsuario = new RolUsuario { Usuario = "PRENDARIO/u40201" } }).CodigoRespuesta);
            Assert.NotNull(api.ObtenerConexion(new JsonConexion { RolUsuario = new RolUsuario { Usuario = "PRENDARIO/u40201" } }).RolUsuario);
        }

        [Fact]
        public void CoreBankingAnswersTheQueriesAndKeepsTheOperationPosted()
        {
            Solicitud(40301);
            Operacion(40301);
            var api = new GlobalAPIController();

            JsonConsultarTipoCambio tasa = api.ConsultarTasaCambio(new JsonConsultarTipoCambio { Usuario = "ejecutivo" });
            Assert.Equal(537.25m, tasa.TipoCambioVenta);
            Assert.Equal(530.50m, tasa.TipoCambioCompra);
            // The core-banking process date is expected as today's date in dd/MM/yyyy.
            Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), api.ObtenerFechaProcesoCobis(new JsonRegistrarTasaEscalonadaRequest { UserId = "ejecutivo" }).FechaProceso);
            Assert.Equal("MARIA ROJAS VARGAS", api.ConsultarOficialNombre(1, "maria", Proceso, "ejecutivo").oficiales.Single().descripcion);
            // The instalment over the net income of the application's debtor: 180000 / 1085725.
            Assert.Equal(0.165788m, api.ObtenerCalculoCuotaIngreso(40301, 40301, 0, 537.25m).CuotaIngreso);

            // Creating the operation reads the seeds from Operacion and needs the XML templates,
            // so it runs under ConPlantillasXml.
            JsonCrearOperacionResponse operacion = ConPlantillasXml(() => api.CrearOperacion(new JsonCrearOperacionRequest { IdSolicitud = 40301, UserId = Ejecutivo }));
            Assert.Equal("EXITOSO", operacion.CodigoRespuesta);
            // 60 instalments is the seeded quote's 60-month term, which is also the two rate
            // periods together (12 + 48).
            Assert.Equal(60, operacion.NumCuotas);
            using (var db = new PrendarioContext())
                Assert.Equal(operacion.NoOperacion, db.DataFaseII.Single(d => d.IdSolicitud == 40301).NoOperacion);
            // One request, carrying the new operation number and first capital payment date,
            // serves the co-debtor, stepped-rate and insurance postings.
            var registro = new JsonRegistrarTasaEscalonadaRequest { IdSolicitud = 40301, UserId = Ejecutivo, NoOperacion = operacion.NoOperacion, FechaPrimerPago = operacion.FechaPrimerPagoCapital };
            Assert.Equal("EXITOSO", ConPlantillasXml(() => api.RegistrarCodeudor(registro)).CodigoRespuesta);
            Assert.Equal("EXITOSO", ConPlantillasXml(() => api.RegistrarTasascalonada(registro)).CodigoRespuesta);
            Assert.Equal("EXITOSO", ConPlantillasXml(() => api.ActualizarOperacion(new JsonActualizarOperacionRequest { IdSolicitud = 40301, TaskStatus = 1, UserId = Ejecutivo })).CodigoRespuesta);
            Assert.Equal("EXITOSO", ConPlantillasXml(() => api.RegistrarSeguro(registro)).CodigoRespuesta);
            Assert.Equal("EXITOSO", ConPlantillasXml(() => api.LiquidarOperacion(new JsonLiquidarOperacionRequest { IdSolicitud = 40301, UserId = Ejecutivo })).CodigoRespuesta);
        }

        [Fact]
        public void TheNextStageFollowsTheDecision()
        {
            Solicitud(40401);
            var api = new GlobalAPIController();
            // Decision 12 starts the flow from a fresh AU_Cotiza task, which gives this test an
            // incident of its own.
            int incidente = api.Enviar(Envio(UltimusStore.Begin(UltimusStore.Folder, Proceso, "AU_Cotiza", Ejecutivo), "12", 40401)).Incidente;

            Assert.Equal("AU_Aprobacion_1", Activa(incidente).Step);
            // Decision 13 at the first approval escalates to the second approval.
            api.Enviar(Envio(Activa(incidente), "13", 40401));
            Assert.Equal("AU_Aprobacion_2", Activa(incidente).Step);
            // Decision 14 returns the application to the quote stage.
            api.Enviar(Envio(Activa(incidente), "14", 40401));
            Assert.Equal("AU_Cotiza", Activa(incidente).Step);
            // Back from the quote, the application goes to the approval stage that returned it, whatever was chosen.
            api.Enviar(Envio(Activa(incidente), "12", 40401));
            Assert.Equal("AU_Aprobacion_2", Activa(incidente).Step);
            // Rejected: the incident ends, with no task left.
            api.Enviar(Envio(Activa(incidente), "2", 40401));
            Assert.Null(Activa(incidente));
        }

        [Theory]
        [InlineData("PRENDARIO/aprobador1", "1,2,13,14")]
        [InlineData("PRENDARIO/aprobador2", "1,2,14")]
        [InlineData("PRENDARIO/analista", "3,4,14")]
        [InlineData("PRENDARIO/ejecutivo", "14")]
        public void TheDecisionsOfAStageDependOnTheUsersGroups(string usuario, string decisiones)
        {
            Solicitud(40501);
            // The decisions offered at AU_Aprobacion_1 depend on the groups of the user asking;
            // the codes come back in the order shown in each case.
            List<JsonCatalogos> lista = new GlobalAPIController().ObtenerDecision(null, Proceso, "AU_Aprobacion_1", usuario, "40501");
            Assert.Equal(decisiones, string.Join(",", lista.Select(d => d.codigo)));
        }

        [Fact]
        public void WithoutTheCoreBankingServicesThePageShowsTheExchangeRateError()
        {
            // Copies the running configuration with only the ConsultaGeneral service moved to port
            // 1, so the exchange-rate query fails while everything else stays configured.
            string config = File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("127.0.0.1:" + ServiciosHost.Port + "/ConsultaGeneral.svc", "127.0.0.1:1/ConsultaGeneral.svc");
            // The altered file goes in the database folder, next to the test data.
            string archivo = Path.Combine(database.Folder, "sin-servicios.config");
            File.WriteAllText(archivo, config);

            EnDominioPropio(archivo, sitio =>
            {
                Dictionary<string, string> pagina = sitio.DatosGenerales("");
                // On failure the page shows a rate of "0" and a non-empty error, instead of
                // throwing.
                Assert.Equal("0", pagina["tasa_cambio"]);
                Assert.NotEmpty(pagina["error_tasa_cambio"]);
            });
        }

        // An application (40xxx) with its quote, executive, debtor (core banking's client 5001), job and income.
        private static void Solicitud(int id)
        {
            using (var db = new PrendarioContext())
            {
                // Seeding is idempotent: an application already present is left as it is, so a
                // second call adds no duplicate rows.
                if (db.Solicitud.Any(s => s.IdSolicitud == id)) return;
                // Loan of 8,000,000 with a 180,000 instalment over 60 months, in currency 0.
                db.Cotizacion.Add(new Cotizacion { IdCotizacion = id, IdAgenciaVehiculo = 1, IdUsoVehiculo = 1, IdMoneda = 0, FeCotiza = DateTime.Today, MontoPrestamo = 8000000, CuotaPrestamo = 180000, PorcComision = 1.5m, PeriodoMesesCredito = 60 });
                db.EjecutivoCotizacion.Add(new EjecutivoCotizacion { IdCotizacion = id, NombreEjecutivo = "Ejecutivo de Ventas", CodOficial = "101", LoginEjecutivo = "ejecutivo" });
                // Ente 5001 is the debtor's client number in core banking.
                db.Cliente.Add(new Cliente { IdCliente = id, Ente = "5001", Identificacion = "0101110222", IdTipoIdentificacion = 1, PrimerNombre = "ANA", PrimerApellido = "CASTRO" });
                // AplicaIntegracionConCartera is set to true on every seeded application.
                db.Solicitud.Add(new Solicitud { IdSolicitud = id, IdCotizacion = id, IdSucursal = 1, AplicaIntegracionConCartera = true });
                db.Solicitante.Add(new Solicitante { IdSolicitud = id, IdCliente = id, IdTipoSolicitante = 1, EsPrincipal = true });
                db.InformacionLaboralCliente.Add(new InformacionLaboralCliente { IdInfoLaboral = id, IdCliente = id, IdTipoEmpleador = 1, EsEmpleoActual = true, Valido = true });
                // Only the colón net salary (1,085,725) is non-zero; it is the divisor in the
                // instalment-over-income check.
                db.InformacionIngresosCliente.Add(new InformacionIngresosCliente { IdCliente = id, SalarioBrutoCol = 1250000, SalarioNetoCol = 1085725, SalarioBrutoDol = 0, SalarioNetoDol = 0, VariableNetoCol = 0, VariableNetoDol = 0, OffShoreNetoCol = 0, OffShoreNetoDol = 0, OtrosNetoCol = 0, OtrosNetoDol = 0 });
                db.SaveChanges();
            }
        }

        // What creating the operation reads besides the application: its purpose, the debtor's address, the operation data,
        // the rate periods, the insurances and a co-debtor (core banking's client 5002).
        private static void Operacion(int id)
        {
            using (var db = new PrendarioContext())
            {
                db.PropositoCredito.Add(new PropositoCredito { IdPropositoCredito = id, Descripcion = "COMPRA DE VEHICULO", IdActividadEconomica = "9001", IdDestino = "12", IdNaturalezaGasto = "1", IdOrigenRecursos = "1" });
                // Links the application to the purpose added just above.
                db.Solicitud.Single(s => s.IdSolicitud == id).IdPropositoCredito = id;
                db.DireccionCliente.Add(new DireccionCliente { IdDireccion = 1, IdCliente = id, IdTipoDireccion = "DM", IdCanton = 101 });
                // The row that receives the operation number once the operation is created.
                db.DataFaseII.Add(new DataFaseII { IdDataFaseII = id, IdSolicitud = id, IdTipoCuenta = 1, TipoOperacion = "PRENDA", FechaInicio = DateTime.Today, NumeroGarantia = "gar", PolizaAuto = "pol", ConsecutivoBien = "1" });
                // Two rate periods, 12 then 48 months, make up the quote's 60-month term.
                db.CondicionesTasaCotizacion.Add(new CondicionesTasaCotizacion { IdCondicionesTasaCotizacion = id, IdCotizacion = id, Periodo = 1, IdTipoTasa = 1, IdTipoTasaReferencia = 1, TasaReferencia = 6, Spread = 4.5m, TasaMinima = 9, PlazoMeses = 12, IdPeriodoReajuste = "A" });
                db.CondicionesTasaCotizacion.Add(new CondicionesTasaCotizacion { IdCondicionesTasaCotizacion = id + 1, IdCotizacion = id, Periodo = 2, IdTipoTasa = 2, IdTipoTasaReferencia = 1, TasaReferencia = 6, Spread = 5, TasaMinima = 9.5m, PlazoMeses = 48, IdPeriodoReajuste = "S" });
                db.RubroSeguro.Add(new RubroSeguro { IdRubroSeguro = id, IdAseguradora = 2, IdTipoRubroSeguro = 3, Rubro = "AUTO", Descripcion = "AUTO 40301", Default = false, Estado = true });
                db.SegurosCotizacion.Add(new SegurosCotizacion { IdCotizacion = id, IdRubroSeguro = id, Monto = 25000 });
                // The co-debtor's client row uses id + 1, so it does not clash with the debtor row
                // under id.
                db.Cliente.Add(new Cliente { IdCliente = id + 1, Ente = "5002", Identificacion = "0203330444", IdTipoIdentificacion = 1, PrimerNombre = "LUIS", PrimerApellido = "SOTO" });
                // Type 2 and EsPrincipal false mark this applicant as the co-debtor.
                db.Solicitante.Add(new Solicitante { IdSolicitud = id, IdCliente = id + 1, IdTipoSolicitante = 2, EsPrincipal = false });
                db.SaveChanges();
            }
        }

        private static JsonEnviarCotizacion Envio(UltimusIncident tarea, string decision, int solicitud)
        {
            // Copies user, task, process, step and incident from the BPM task, so the message
            // answers that exact task.
            return new JsonEnviarCotizacion
            {
                UserId = tarea.User, TaskId = tarea.TaskId, Process = tarea.Process, Step = tarea.Step, Incident = tarea.Incident,
                IdDecision = decision, IdSolicitud = solicitud, IdCotizacion = solicitud
            };
        }

        // The incident's open task in the BPM stand-in, or null.
        private static UltimusIncident Activa(int incidente)
        {
            // Takes the last active task of the incident, which is the most recent one; it returns
            // null once the incident has ended.
            return UltimusStore.Tasks(UltimusStore.Folder).LastOrDefault(t => t.Incident == incidente && t.Status == UltimusStore.Active);
        }

        // The app reads its core-banking request templates (003's App_Data/Xml) as "{XmlPath}\Name.xml" from the working
        // folder; without MONO_IOMAP that is a file of that very name, with MONO_IOMAP one in App_Data/Xml.
        private static T ConPlantillasXml<T>(Func<T> trabajo)
        {
            // The repository root is five folders above the test binaries.
            string raiz = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            // A unique folder per call, so concurrent or repeated calls never share templates.
            string carpeta = Path.Combine(Path.GetTempPath(), "prendario-xml-" + Guid.NewGuid().ToString("N"));
            string xmlPath = ConfigurationManager.AppSettings["XmlPath"];
            // Creates XmlPath as nested folders, with the backslashes turned into '/'.
            Directory.CreateDirectory(Path.Combine(carpeta, xmlPath.Replace('\\', '/')));
            foreach (string plantilla in Directory.GetFiles(Path.Combine(raiz, "003_ZENVEFENZenrolixPrestamoAutos/App_Data/Xml")))
            {
                // This copy keeps the backslash inside the file name, which gives the single file
                // the app opens without MONO_IOMAP.
                File.Copy(plantilla, Path.Combine(carpeta, xmlPath + "\\" + Path.GetFileName(plantilla)), true);
                // This copy goes inside the nested folders, for the lookup with MONO_IOMAP.
                File.Copy(plantilla, Path.Combine(carpeta, xmlPath.Replace('\\', '/'), Path.GetFileName(plantilla)), true);
            }
            string antes = Environment.CurrentDirectory;
            // The working directory is process-wide, so it is changed only for the call and put
            // back.
            Environment.CurrentDirectory = carpeta;
            try { return trabajo(); }
            finally
            {
                // Restored before the folder is deleted, even when the work throws.
                Environment.CurrentDirectory = antes;
                Directory.Delete(carpeta, true);
            }
        }

        // The site's MVC side works on System.Web's cookies and query strings, so it runs in an AppDomain of its own
        // (with the test configuration, or the configuration file given).
        private void EnDominioPropio(string configuracion, Action<Sitio> trabajo)
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            // With a file given, the new domain loads that configuration in place of the test one.
            if (configuracion != null) setup.ConfigurationFile = configuracion;
            AppDomain domain = AppDomain.CreateDomain("sitio", null, setup);
            try
            {
                // Sitio is a MarshalByRefObject, so this returns a proxy and every call runs
                // inside the new domain.
                var sitio = (Sitio)domain.CreateInstanceAndUnwrap(typeof(Sitio).Assembly.FullName, typeof(Sitio).FullName);
                // Must run before any page call, to set the data directory and keep the domain's
                // configuration.
                sitio.Preparar(database.Folder);
                trabajo(sitio);
            }
            finally { AppDomain.Unload(domain); }
        }

        /// <summary>Home/Index and a page's common data (Home/DatosGenerales) on a request, response and session of their own.</summary>
        public class Sitio : MarshalByRefObject
        {
            /// <summary>
            /// Under Mono the first System.Web cookie of an AppDomain hands the domain's configuration over to System.Web,
            /// which reads no appSettings, connection strings or WCF clients here: the domain's own is put back.
            /// </summary>
            public void Preparar(string carpetaDatos)
            {
                // Sets DataDirectory, which connection strings in the configuration can refer to
                // as |DataDirectory|.
                AppDomain.CurrentDomain.SetData("DataDirectory", carpetaDatos);
                FieldInfo sistema = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
                // The domain's own configuration system has to be read before the first cookie is
                // created.
                object propio = sistema.GetValue(null);
                // Creating this cookie is the step that hands the configuration over to
                // System.Web.
                new HttpCookie("inicio");
                // Puts back the configuration system saved before the cookie.
                sistema.SetValue(null, propio);
            }

            /// <summary>Where Home/Index sends the task's cookies: the form's URL, or "Error: " and the error it keeps.</summary>
            public string Abrir(string usuario, string taskId)
            {
                // A request and response with an empty query; only the two cookies below matter to
                // Home/Index.
                var http = new Http(new NameValueCollection());
                http.Request.Cookies.Add(new HttpCookie("UserID", usuario));
                http.Request.Cookies.Add(new HttpCookie("TaskID", taskId));
                var home = new HomeController();
                home.ControllerContext = new ControllerContext(http, new RouteData(), home);
                ActionResult resultado = home.Index();
                var error = resultado as RedirectToRouteResult;
                // A plain redirect means Index found the task; the cast fails for any other kind
                // of result.
                if (error == null) return ((RedirectResult)resultado).Url;
                Assert.Equal("Error", error.RouteValues["action"]);
                Assert.IsType<ViewResult>(home.Error());
                // The error text is whatever Index left in session under ErrorGenerico.
                return "Error: " + http.Session["ErrorGenerico"];
            }

            public string Encrypt(int id)
            {
                // Runs in this domain, so the test can check the encryption the site uses against
                // Crypt.
                return new HomeController().Encrypt(id);
            }

            /// <summary>The common data (ViewBag) Home/DatosGenerales gets with the query string given.</summary>
            public Dictionary<string, string> DatosGenerales(string query)
            {
                // The query given becomes the request's query string, and DatosGenerales reads its
                // values from there.
                var valores = HttpUtility.ParseQueryString(query);
                var home = new HomeController();
                home.ControllerContext = new ControllerContext(new Http(valores), new RouteData(), home);
                Assert.IsType<ViewResult>(home.DatosGenerales());
                var pagina = new Dictionary<string, string>();
                // Only these keys are copied out as strings, since ViewData cannot cross the
                // domain boundary.
                foreach (string clave in new[] { "UserID", "UserFullName", "Step", "Incident", "sol_co_cotizacion", "tasa_cambio", "error_tasa_cambio", "DefaultIdRubroAuto", "QueryEncripted" })
                    pagina[clave] = Convert.ToString(home.ViewData[clave]);
                // The menu is reduced to its form names, joined by "|".
                pagina["Menu"] = string.Join("|", ((IEnumerable<StepFormsList>)home.ViewBag.Menu).Select(f => f.FormName));
                return pagina;
            }
        }
    }
}
