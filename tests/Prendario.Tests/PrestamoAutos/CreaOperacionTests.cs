/*
 * Tests the operation-creation step: balancing the disbursement forms against the loan, saving the
 * operation data and opening the account, and Enviar, which creates the operation in core banking
 * and moves the incident on to document signing. ExpedienteOperacion seeds each application with
 * parameterised SQL straight into the SQLite file. It also saves the page's operation data, begins
 * tasks and builds Enviar payloads. The test class derives from EnSitio, so each test runs with
 * the site folder as the working directory and gets its previous folder back on dispose. SmtpSink
 * listens on a background thread and records RCPT TO recipients, so a test can check who was
 * mailed.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ultimus.Interfaces.UltimusRules;
using Ultimus.StandIn;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>Creating the operation: the disbursement forms and their balance, the operation data and the
    /// account, and Enviar creating the operation in core banking (with or without co-debtor and stepped rates).</summary>
    [Collection("db")]
    public class CreaOperacionTests : ExpedienteOperacion.EnSitio
    {
        /// <summary>
        /// Works through the disbursement catalogues, the pre-filled insurance form, and the
        /// balance check as forms are added and removed.
        /// </summary>
        [Fact]
        public void FormasDeDesembolso_CuadranContraElPrestamo()
        {
            // A fixed-rate application without a co-debtor; the disbursement figures depend only
            // on the quote and its insurances.
            ExpedienteOperacion.Crear(90100, codeudor: false, escalonada: false);
            var api = new CreaOperacionAPIController();

            Assert.Contains(api.ObtenerSucursalDesembolso(), s => s.descripcion == "ESCAZU");
            Assert.Equal(new[] { "TRDOL", "CKDOL" }, api.ObtenerTipoFormaDesembolso(1).Select(t => t.codigo));
            Assert.Equal("100-02-002-000006", api.ObtenerCuentaDesembolso(1, "CKDOL", 1).Single().numcuenta);

            // The auto insurance is paid to the dollar vehicle-policy account; the rest of the loan, less fees and the
            // other insurances (20000 - 100 - 200 - 10 - 6), is to be disbursed.
            JsonFormaDesembolso formas = api.ObtenerFormaDesembolso(90100);
            // Only the auto insurance form exists before any is added: record type A, amount 80,
            // agency account 4.
            var auto = formas.FormaDesembolsoList.Single();
            Assert.Equal(new object[] { "A", 80m, 4 }, new object[] { auto.TipoRegistro.Trim(), auto.Monto, auto.IdCuentaAgencia });
            // Worked: 20000 − 100 − 200 − 10 − 6 = 19684 to disburse. The 80 already assigned to
            // auto insurance leaves 19684 − 80 = 19604 pending.
            Assert.Equal(new[] { 19684m, 19604m }, new[] { formas.MontoDesembolso, formas.MontoPendiente });

            // The balance check needs only the application id; each form is saved to branch 2 on
            // account 6 with the given amount.
            Func<string> cuadre = () => api.ValidarCuadreFormasDesembolso(new FormaDesembolso { IdSolicitud = 90100 }).CodigoRespuesta;
            Func<decimal, JsonResponseBase> forma = monto => api.GuardarFormaDesembolso(new FormaDesembolso
            { IdSolicitud = 90100, IdSucursal = 2, FormaDesembolso1 = "CKDOL", IdCuentaAgencia = 6, Beneficiario = "AUTOS DEL CENTRO", Monto = monto });

            // With nothing added yet, 19604 is still pending, so the check warns.
            Assert.Equal("ADVERTENCIA", cuadre());                      // short
            Assert.Equal("EXITOSO", forma(19000m).CodigoRespuesta);
            // 19000 + 604 = 19604 covers the pending amount exactly.
            Assert.Equal("EXITOSO", forma(604m).CodigoRespuesta);
            Assert.Equal("EXITOSO", cuadre());                          // equal
            Assert.Equal("EXITOSO", forma(1m).CodigoRespuesta);
            // The extra 1 pushes the total over the loan, which also returns a warning.
            Assert.Equal("ADVERTENCIA", cuadre());                      // over
            // The 1 form is the only one with that amount, so its id identifies it for deletion.
            int sobra = api.ObtenerFormaDesembolso(90100).FormaDesembolsoList.Single(f => f.Monto == 1m).IdFormaDesembolso;
            Assert.Equal("EXITOSO", api.EliminarFormaDesembolso(90100, sobra).CodigoRespuesta);
            Assert.Equal("EXITOSO", cuadre());
        }

        [Fact]
        public void DatosDeLaOperacion_YCuentaEnElCoreBancario()
        {
            ExpedienteOperacion.Crear(90200, codeudor: false, escalonada: false);
            ExpedienteOperacion.Datos(90200);
            var api = new CreaOperacionAPIController();

            // Given the step name, the model carries the operation type and credit line that Datos
            // saved, together with the guarantee number.
            JsonCrearOperacion modelo = api.getDataModel(90200, "AU_Crear_Oper");
            Assert.Equal(new[] { "PRENDA", "PRENDARIO" }, new[] { modelo.TipoOperacion, modelo.LineaCredito });
            // Datos saved the guarantee number as "G-" followed by the id.
            Assert.Equal("G-90200", modelo.Solicitud.DataFaseII.Single().NumeroGarantia);

            // The account request uses the same process name the application was seeded with.
            var cuenta = new JsonCrearCuenta { IdSolicitud = 90200, envioEstadoCuenta = "ER", usuario = "admin", proceso = ExpedienteOperacion.Proceso, tipoCuenta = "2" };
            Assert.Equal("EXITOSO", api.CrearCuenta(cuenta).CodigoRespuesta);
            Assert.Equal("EXITOSO", api.CrearCuenta(cuenta).CodigoRespuesta);   // the account exists: none is opened again
            using (var db = new PrendarioContext())
                Assert.Matches("^[0-9]+$", db.CuentasInternas.Single(c => c.IdSolicitud == 90200 && c.CuentaNueva).Ncuenta);
            // The account listed for the application is in colones.
            Assert.Equal("COLONES", new GlobalAPIController().ObtenerCuenta(90200).Single().Moneda);
        }

        /// <summary>
        /// 90300 has a co-debtor and two stepped rate periods; 90400 has neither.
        /// </summary>
        [Theory]
        [InlineData(90300, true, true)]
        [InlineData(90400, false, false)]
        public void Enviar_CreaLaOperacionYPasaAFirma(int id, bool codeudor, bool escalonada)
        {
            ExpedienteOperacion.Crear(id, codeudor, escalonada);
            ExpedienteOperacion.Datos(id);
            // The task is begun before Enviar, and the payload below passes incident 0 for a new
            // incident.
            string tarea = ExpedienteOperacion.Tarea("AU_Crear_Oper");
            // The document e-mail goes to one typed address plus the agency list.
            var prenda = new JsonEnviarEmailRequest { IdCotizacion = id, IsEmailInputList = true, EmailsInputList = new List<string> { "ana@example.com" }, IsEmailAgenciaList = true };

            // correo is null when the port is already taken. The recipient check is then skipped,
            // but Enviar is still tested.
            using (var correo = SmtpSink.Abrir())
            {
                // The last argument fills DocumentoPrenda, which exists only on the derived
                // payload type.
                JsonResponseBase r = new CreaOperacionAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarCreaOperacion>(id, id, tarea, "AU_Crear_Oper", 0, "1", e => e.DocumentoPrenda = prenda));
                Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
                // The incident number comes from the response, and its single active task must now
                // be at the signing step.
                Assert.Equal("AU_Firma_Doc", ExpedienteOperacion.Activa(r.Incidente).Step);
                if (correo != null)
                    Assert.Contains("<ana@example.com>", correo.Destinatarios(2));
            }
            DataFaseII datos = ExpedienteOperacion.DatosFaseII(id);
            Assert.Matches("^[0-9]{8}$", datos.NoOperacion);
            // 60 instalments, matching the 60-month term seeded on the quote.
            Assert.Equal(60, datos.NumCuotas);
            Assert.NotNull(datos.FechaPrimerPagoCapital);
        }

        [Fact]
        public void Enviar_ConCodeudorQueElBancoNoConoce_NoPasaDeEtapa()
        {
            ExpedienteOperacion.Crear(90500, codeudor: true, escalonada: true);
            // The co-debtor is client id + 1, so 90501. Giving it an Ente and identification that
            // core banking does not know should make the operation fail.
            ExpedienteOperacion.Sql("UPDATE Cliente SET Ente = '999', Identificacion = '0999999999' WHERE IdCliente = @p0", 90501);
            ExpedienteOperacion.Datos(90500);
            string tarea = ExpedienteOperacion.Tarea("AU_Crear_Oper");

            JsonResponseBase r = new CreaOperacionAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarCreaOperacion>(90500, 90500, tarea, "AU_Crear_Oper", 0, "1"));

            Assert.Equal("ERROR", r.CodigoRespuesta);
            // After the error, the task begun for the step is still active, so the incident stays
            // where it was.
            Assert.Equal(UltimusStore.Active, UltimusStore.Tasks(UltimusStore.Folder).Single(t => t.TaskId == tarea).Status);
        }
    }

    /// <summary>
    /// Applications ready for the operation steps, with ids in 90000-99999: a 20 000 dollar loan over 60 months for
    /// core banking's client 5001 (and co-debtor 5002), with its quote, executive, rates (two variable periods, or one
    /// fixed), insurances, guarantee and the debtor's address, e-mail, income and job; the catalogue rows it points to are
    /// made once with ids 90000-90003.
    /// </summary>
    public static class ExpedienteOperacion
    {
        public const string Usuario = "PRENDARIO/admin";
        public const string Proceso = "PrestamoPrendario";
        /// <summary>
        /// Climbs five folders up from the test binaries to the site project, whose folder becomes
        /// the working directory in EnSitio.
        /// </summary>
        public static readonly string Sitio = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../003_ZENVEFENZenrolixPrestamoAutos"));
        /// <summary>
        /// Static, so the catalogue rows with fixed ids 90000 to 90003 are inserted once per
        /// AppDomain rather than once per application.
        /// </summary>
        private static bool catalogos;

        /// <summary>
        /// Runs a test from the site's folder, as the site runs: 003 reads its core-banking XML templates as
        /// {XmlPath}\Name.xml (App_Data\Xml) from the working folder, which under Mono needs MONO_IOMAP=all.
        /// </summary>
        public abstract class EnSitio : IDisposable
        {
            /// <summary>
            /// Field initialisers run before the constructor body, so this records the folder that
            /// was current before the switch to the site.
            /// </summary>
            private readonly string anterior = Environment.CurrentDirectory;

            protected EnSitio()
            {
                // The check only tests that the variable exists, not what value it has.
                if (Environment.GetEnvironmentVariable("MONO_IOMAP") == null)
                    throw new InvalidOperationException("Run the tests with MONO_IOMAP=all: 003 reads {XmlPath}\\Name.xml (App_Data\\Xml) as the site does.");
                // Changing the current directory affects the whole process; Dispose puts the
                // recorded folder back.
                Environment.CurrentDirectory = Sitio;
            }

            public void Dispose()
            {
                Environment.CurrentDirectory = anterior;
            }
        }

        public static void Sql(string sql, params object[] valores)
        {
            // Opens a new connection for each statement, on Prendario.db in the AppDomain's
            // DataDirectory.
            using (var cn = new SQLiteConnection("Data Source=" + Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "Prendario.db")))
            using (var cmd = new SQLiteCommand(sql, cn))
            {
                // Values bind by position as @p0, @p1 and so on; one name can appear several times
                // in a statement, as @p0 does in Crear.
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                cn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The vehicle make and style and the insurance lines (life, unemployment, auto) the applications use.</summary>
        public static void Catalogos()
        {
            // Inserts with fixed ids, so running it twice in one AppDomain would insert the same
            // keys again; the flag stops that.
            if (!catalogos)
            {
                Sql("INSERT INTO MarcaVehiculo (IdMarcaVehiculo, IdAgenciaVehiculo, Descripcion, Estado) VALUES (90000, 1, 'TOYOTA', 1)");
                Sql("INSERT INTO EstiloVehiculo (IdEstiloVehiculo, Descripcion, Estado) VALUES (90000, 'COROLLA', 1)");
                Sql("INSERT INTO RubroSeguro (IdRubroSeguro, IdAseguradora, IdTipoRubroSeguro, Rubro, Descripcion, [Default], Estado) VALUES " +
                    "(90001, 1, 1, 'VIDA', 'VIDA DEUDOR', 0, 1), (90002, 1, 2, 'DESEMPLEO', 'DESEMPLEO', 0, 1), (90003, 2, 3, 'AUTO', 'AUTO', 0, 1)");
                catalogos = true;
            }
        }

        public static void Crear(int id, bool codeudor, bool escalonada)
        {
            Catalogos();
            // The debtor is core banking's client 5001, stored under the application's own id.
            Cliente(id, "5001", "0101110222", "ANA", "CASTRO");
            Sql("INSERT INTO DireccionCliente (IdDireccion, IdCliente, IdTipoDireccion, IdProvincia, IdCanton, IdDistrito, DirExacta, Secuencial) VALUES (@p0, @p0, 'DM', 1, 1, 1, 'SAN JOSE', 1)", id);
            Sql("INSERT INTO EmailCliente (IdEmail, IdCliente, IdTipoEmail, Email, Secuencial) VALUES (@p0, @p0, 1, 'ana@example.com', 1)", id);
            Sql("INSERT INTO InformacionIngresosCliente (IdCliente, SalarioBrutoCol, SalarioNetoCol) VALUES (@p0, 1250000, 1100000)", id);
            Sql("INSERT INTO InformacionLaboralCliente (IdInfoLaboral, IdCliente, IdTipoEmpleador, EsEmpleoActual, Valido) VALUES (@p0, @p0, 2, 1, 1)", id);
            // Vehicle 24000, down payment 4000, commission 200, pledge fee 100, loan 20000,
            // instalment 430, over 60 months. The 100 and 200 appear in the disbursement
            // arithmetic.
            Sql("INSERT INTO Cotizacion (IdCotizacion, IdAgenciaVehiculo, IdSubAgenciaVehiculo, IdMarcaVehiculo, IdEstiloVehiculo, IdUsoVehiculo, IdTipoVehiculo, " +
                "IdAnnoVehiculo, IdMoneda, IdCampanna, IdTipoGracia, FeCotiza, EstadoCotiza, EsColaborador, ValorVehiculo, MontoPrima, PorcComision, MontoComision, " +
                "MontoTraspaso, MontoConstitucionPrenda, MontoPrestamo, CuotaPrestamo, PeriodoMesesCredito, PeriodoMesesGracia, IngresoMinReqCol, IngresoMInReqDol, " +
                "AplicaCompraTasa, EsSeguroVidaManual, EsSeguroDesempleoManual, EsSeguroAutoManual, Identificacion, PrimerNombre, PrimerApellido) VALUES " +
                "(@p0, 1, 1, 90000, 90000, 1, 1, 1, 1, 1, 0, @p1, 1, 0, 24000, 4000, 1, 200, 0, 100, 20000, 430, 60, 0, 0, 0, 0, 0, 0, 0, '0101110222', 'ANA', 'CASTRO')",
                id, new DateTime(2025, 1, 10));
            Sql("INSERT INTO EjecutivoCotizacion (IdCotizacion, NombreEjecutivo, CodOficial, LoginEjecutivo, Email) VALUES (@p0, 'JUAN PEREZ SOLIS', '101', 'ejecutivo', 'ejecutivo@example.com')", id);
            // The stepped case has two periods of 24 and 36 months, totalling the 60-month term;
            // the other case has one period covering all 60 months.
            if (escalonada)
                Sql("INSERT INTO CondicionesTasaCotizacion (IdCondicionesTasaCotizacion, IdCotizacion, Periodo, IdTipoTasa, IdTipoTasaReferencia, TasaReferencia, PlazoMeses, Spread, TasaMinima, IdPeriodoReajuste) " +
                    "VALUES (@p0, @p0, 1, 2, 1, 6, 24, 4, 8, 'S'), (@p1, @p0, 2, 2, 1, 6, 36, 5, 9, 'S')", id, id + 1);
            else
                Sql("INSERT INTO CondicionesTasaCotizacion (IdCondicionesTasaCotizacion, IdCotizacion, Periodo, IdTipoTasa, IdTipoTasaReferencia, TasaReferencia, PlazoMeses, Spread, TasaMinima, IdPeriodoReajuste) " +
                    "VALUES (@p0, @p0, 1, 1, 1, 9.5, 60, 0, 9.5, 'A')", id);
            // Insurance amounts of 10, 6 and 80; the 80 on the auto line becomes the pre-filled
            // disbursement form.
            Sql("INSERT INTO SegurosCotizacion (IdCotizacion, IdRubroSeguro, Monto) VALUES (@p0, 90001, 10), (@p0, 90002, 6), (@p0, 90003, 80)", id);
            // The co-debtor flag is bound as @p2 so the application records whether a second
            // applicant follows.
            Sql("INSERT INTO Solicitud (IdSolicitud, Proceso, IdCotizacion, ConCodeudor, IdSucursal, IdPropositoCredito, AplicaIntegracionConCartera) VALUES (@p0, @p1, @p0, @p2, 1, 1, 1)", id, Proceso, codeudor);
            Sql("INSERT INTO Solicitante (IdSolicitud, IdCliente, IdTipoSolicitante, EsPrincipal) VALUES (@p0, @p0, 1, 1)", id);
            Sql("INSERT INTO Garantia (IdGarantia, IdSolicitud, Placa, Chasis, Motor, Color, Capacidad, Cilindrada) VALUES (@p0, @p0, 'ABC123', 'CH123', 'MO123', 'BLANCO', 5, 1600)", id);
            // The co-debtor is client id + 1, core banking's client 5002, added as solicitor type
            // 2 and not principal.
            if (codeudor)
            {
                Cliente(id + 1, "5002", "0203330444", "LUIS", "SOTO");
                Sql("INSERT INTO Solicitante (IdSolicitud, IdCliente, IdTipoSolicitante, EsPrincipal) VALUES (@p0, @p1, 2, 0)", id, id + 1);
            }
        }

        private static void Cliente(int id, string ente, string identificacion, string nombre, string apellido)
        {
            // Only identity fields are written; everything else on the client keeps the table's
            // defaults.
            Sql("INSERT INTO Cliente (IdCliente, Ente, Identificacion, IdTipoIdentificacion, PrimerNombre, PrimerApellido) VALUES (@p0, @p1, @p2, 1, @p3, @p4)",
                id, ente, identificacion, nombre, apellido);
        }

        /// <summary>The operation data as the page saves it (CreaOperacionAPI.GuardarDatos).</summary>
        public static void Datos(int id)
        {
            // The Assert inside the helper fails the calling test if the save is not EXITOSO.
            JsonResponseBase r = new CreaOperacionAPIController().GuardarDatos(new DataFaseII
            {
                IdSolicitud = id, TipoOperacion = "PRENDA", NLinea = "PRENDARIO", ProgCrediticio = "AUTOS NUEVOS", Clasificacion = "CONSUMO",
                NumeroGarantia = "G-" + id, ConsecutivoBien = "B-" + id, PolizaAuto = "P-" + id, FechaInicio = new DateTime(2025, 2, 1),
                InstruccionesEspeciales = "Entregar al cliente", CrearCuenta = "S", IdTipoCuenta = 2, IdTipoEnvioCuenta = "ER", IdFormaPago = 2,
                Solicitud = new Solicitud { IdSolicitud = id, IdPropositoCredito = 1 }
            });
            Assert.Equal("EXITOSO", r.CodigoRespuesta);
        }

        public static DataFaseII DatosFaseII(int id)
        {
            using (var db = new PrendarioContext())
                return db.DataFaseII.Single(d => d.IdSolicitud == id);
        }

        /// <summary>A first task of a new incident at <paramref name="step"/>, as a person begins it.</summary>
        public static string Tarea(string step)
        {
            // Starts a new incident in the process folder and returns its first task's id.
            return UltimusStore.Begin(UltimusStore.Folder, Proceso, step, Usuario).TaskId;
        }

        /// <summary>The active task of the incident.</summary>
        public static UltimusIncident Activa(int incidente)
        {
            // SingleOrDefault gives null once the incident has no active task, and throws if it
            // has more than one.
            return UltimusStore.Tasks(UltimusStore.Folder).SingleOrDefault(t => t.Incident == incidente && t.Status == UltimusStore.Active);
        }

        /// <summary>What a step page sends to its Enviar.</summary>
        public static T Envio<T>(int solicitud, int cotizacion, string tarea, string step, int incidente, string decision, Action<T> mas = null) where T : JsonEnviarCotizacion, new()
        {
            // IdSolicitud is assigned through a cast to the base type after the initialiser; the
            // optional action can then set fields that only T has.
            var e = new T { UserId = Usuario, TaskId = tarea, Process = Proceso, Step = step, Incident = incidente, IdDecision = decision, IdCotizacion = cotizacion };
            ((JsonEnviarCotizacion)e).IdSolicitud = solicitud;
            mas?.Invoke(e);
            return e;
        }
    }

    /// <summary>
    /// A minimal SMTP server on 127.0.0.1:2525 (the test configuration's SMTP.SmtpPort) that keeps the recipients it is
    /// given. Abrir gives null when the port is taken: a sink is already running there (scripts/start-003.sh).
    /// </summary>
    internal sealed class SmtpSink : IDisposable
    {
        /// <summary>
        /// Bound to loopback only, on the port the test configuration sends mail to.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 2525);
        /// <summary>
        /// Written by the listener thread and read by the test thread, so both lock on this list.
        /// </summary>
        private readonly List<string> destinatarios = new List<string>();
        /// <summary>
        /// A background thread does not keep the process alive when the tests end.
        /// </summary>
        private readonly Thread hilo;

        private SmtpSink()
        {
            // Start throws SocketException if the port is in use, which Abrir turns into null.
            listener.Start();
            hilo = new Thread(Atender) { IsBackground = true };
            hilo.Start();
        }

        public static SmtpSink Abrir()
        {
            try { return new SmtpSink(); }
            catch (SocketException) { return null; }
        }

        /// <summary>The recipients received, waiting up to a few seconds for at least <paramref name="cuantos"/>.</summary>
        public List<string> Destinatarios(int cuantos)
        {
            // 50 tries at 100 ms each wait about five seconds, and each return is a copy taken
            // under the lock.
            for (int i = 0; i < 50; i++)
            {
                lock (destinatarios)
                    if (destinatarios.Count >= cuantos)
                        return destinatarios.ToList();
                Thread.Sleep(100);
            }
            // Once the wait runs out, whatever has arrived is returned, even if fewer than asked
            // for.
            lock (destinatarios)
                return destinatarios.ToList();
        }

        private void Atender()
        {
            try
            {
                // Serves one connection at a time until the listener stops; each connection begins
                // with a 220 greeting.
                while (true)
                    using (TcpClient cliente = listener.AcceptTcpClient())
                    using (var lector = new StreamReader(cliente.GetStream()))
                    using (var escritor = new StreamWriter(cliente.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        escritor.WriteLine("220 sink");
                        string linea;
                        while ((linea = lector.ReadLine()) != null)
                        {
                            string orden = linea.ToUpperInvariant();
                            // The command is matched in upper case, but Substring(8) cuts the
                            // eight characters of "RCPT TO:" from the original line, so the
                            // address keeps its case; "RCPT TO:<x>" is stored as "<x>".
                            if (orden.StartsWith("RCPT TO:"))
                                lock (destinatarios) destinatarios.Add(linea.Substring(8).Trim());
                            if (orden == "DATA")
                            {
                                escritor.WriteLine("354 go on");
                                // Discards the message body up to the lone "." line, then falls
                                // through to send 250 for the message.
                                while ((linea = lector.ReadLine()) != null && linea != ".") { }
                            }
                            else if (orden == "QUIT")
                            {
                                // After 221 the loop ends and the using blocks close that
                                // connection before the next accept.
                                escritor.WriteLine("221 bye");
                                break;
                            }
                            // Any other command, such as EHLO or MAIL FROM, gets a plain 250.
                            escritor.WriteLine("250 ok");
                        }
                    }
            }
            catch (Exception) { }   // the listener was stopped
        }

        public void Dispose()
        {
            // Stopping the listener makes the pending AcceptTcpClient throw, which ends the
            // background thread through the catch.
            listener.Stop();
        }
    }
}
