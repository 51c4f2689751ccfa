/*
 * Tests of the documents controller. Expediente.Crear writes one application, numbered by the id
 * it is given, plus its quote (id + 5000) and all the rows the documents read. The catalogue rows
 * are written on the first call only. Expediente.Documentos returns a controller whose request
 * points at a local HTTP server started on the first call over the site folder. Each test prints
 * or attaches documents and reads the generated HTML from the returned path, looking for expected
 * fragments. Attachments are checked through AttachmentServiceClient. Crear inserts fixed keys, so
 * each test uses its own application ids, and the theory creates an application only when it is
 * absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Web.Http;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFAttachmentService;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>The documents of an application, generated through the document stand-in and attached to it.</summary>
    [Collection("db")]
    public class DocumentosTests
    {
        /// <summary>
        /// Process name the attachments are filed under. The lists read below are looked up by it
        /// and the application id.
        /// </summary>
        private const string Proceso = "PruebasDocumentos";

        [Fact]
        public void EveryDocumentOfTheApplicationIsGeneratedWithItsData()
        {
            Expediente.Crear(80100, 0, new[] { 80001, 80002, 80004 }, Expediente.Fija(8.5m));
            var api = Expediente.Documentos();
            // This template is filled by hand, not read from the database, with one payment row
            // whose amount is expected in the output.
            var cotizacion = new PlantillaCotizacionAutoNuevo { nombre_cliente = "ANA CASTRO VEGA", monto_credito = "12,000,000.00" };
            cotizacion.tabla_pagos.Add(new PlantillaCotizacionAutoNuevoTablaPagos { Periodo = "1", SaldoInicial = "12,000,000.00", Mensualidad = "246,199.04", SaldoFinal = "11,838,800.96" });

            // The approval letter is not among them: it makes its URL from the web request (HttpContext), which a test can't
            // have under Mono; its refusal when the analyst did not approve is below.
            var documentos = new[]
            {
                Tuple.Create("<h1>Cotizador Auto Nuevo</h1>", api.ImprimirCotizacion(85100, 0, 1)),
                Tuple.Create("<td>246,199.04</td>", api.ImprimirCotizacionAutoNuevo(cotizacion)),
                Tuple.Create("DOCE MILLONES COLONES", api.ImprimirDocumentoPrendaDinamico(85100, 0)),
                Tuple.Create("<td>12,000,000.00 ¢</td>", api.ImprimirDocumentoPrenda(85100, 0)),
                Tuple.Create("SUCURSAL DE PRUEBA", api.ImprimirCaratulaCredito(80100, 530.5m)),
                Tuple.Create("<td>JUAN PEREZ SOLIS</td>", api.ImprimirSolicitudDS(80100)),
                Tuple.Create("JT1234", api.ImprimirAutorizacionExclusionFlotillaINS(80100)),
                Tuple.Create("ABC123", api.ImprimirSolicitudINS(80100)),
                Tuple.Create("ANA LUCIA CASTRO VEGA", api.ImprimirDeberInformacionINS(85100)),
                Tuple.Create("Seguro de Vida y Seguro Desempleo", api.ImprimirComprobanteEntregaDocumentosINS(85100)),
                Tuple.Create("010111080100", api.ImprimirCartaDescriptivaPolizaINS(85100)),
                Tuple.Create("POL-CRC-0001", api.ImprimirSolicitudMAPFRE(80100, 530.5m)),
                Tuple.Create("2ZR99", api.ImprimirCartaExclusionFlotillaMAPFRE(80100)),
                Tuple.Create("POL-CRC-0001", api.ImprimirCartaDescriptivaPolizaMAPFRE(85100)),
            };

            // Each pair holds an expected fragment and the response, and the fragment is put in
            // the failure message to name the document.
            foreach (var d in documentos)
            {
                Assert.True(d.Item2.CodigoRespuesta == "EXITOSO", d.Item1 + ": " + d.Item2.DescripcionRespuesta);
                // url is relative to the site. path is the file on disk that the fragment is read
                // from.
                Assert.StartsWith("Documentos/Generados/", d.Item2.url);
                Assert.Contains(d.Item1, File.ReadAllText(d.Item2.path));
            }
            // The INS request gives the vehicle's year and its model (the quote's style).
            Assert.Contains("<tr><th>siModelo</th><td>COROLLA</td>", File.ReadAllText(documentos[7].Item2.path));
        }

        [Fact]
        public void EachInsurerHasItsOwnForms()
        {
            // Three applications: 80110 in colones with the life line of aseguradora 1 only, 80111
            // in dollars (1) with the auto line of aseguradora 2, and 80112 in colones with both
            // lines of aseguradora 4.
            Expediente.Crear(80110, 0, new[] { 80001 }, Expediente.Fija(8.5m));
            Expediente.Crear(80111, 1, new[] { 80004 }, Expediente.Fija(8.5m));
            Expediente.Crear(80112, 0, new[] { 80005, 80006 }, Expediente.Fija(8.5m));
            using (var db = new PrendarioContext())
            {
                db.BeneficiarioSeguro.Add(new BeneficiarioSeguro { IdBeneficiarioSeguro = 80112, IdSolicitud = 80112, IdRubroSeguro = 80005, IdTipoIdentificacion = 1, Identificacion = "0202220333", NombreCompleto = "LUIS CASTRO VEGA", Porcentaje = 100, Parentesco = "HERMANO" });
                db.SaveChanges();
            }
            var api = Expediente.Documentos();

            // INS: the delivery receipt names the quote's INS lines (life only here), the duty-to-inform letter its agent.
            Assert.Contains("<td>Seguro de Vida</td>", File.ReadAllText(api.ImprimirComprobanteEntregaDocumentosINS(85110).path));
            // The expected agent is queried rather than fixed: the lowest-id agent of that
            // insurer, so seed agents with lower ids than 80001 would decide it.
            string agente;
            using (var db = new PrendarioContext())
                agente = db.AgenteSeguro.Where(a => a.IdAseguradora == EnumAseguradora.INS).OrderBy(a => a.IdAgenteSeguro).First().NombreCompleto;
            Assert.Contains(agente, File.ReadAllText(api.ImprimirDeberInformacionINS(85110).path));

            // MAPFRE: the premium of each auto coverage and the policy of the quote's currency (dollars).
            string mapfre = File.ReadAllText(api.ImprimirSolicitudMAPFRE(80111, 530.5m).path);
            // 16,875.00 is 15,000,000 × 1.5 % = 225,000 a year, less 10 % = 202,500, over 12
            // months.
            Assert.Contains("<th>PrimaRC</th><td>16,875.00</td>", mapfre);
            // Application 80111 is in currency 1, so the policy of that currency is expected.
            Assert.Contains("<td>POL-USD-0001</td>", mapfre);

            // DS: its life and unemployment products are ticked in the quote's currency, and the life beneficiaries listed.
            string ds = File.ReadAllText(api.ImprimirSolicitudDS(80112).path);
            // Each product is shown by one of two images. The pattern accepts any path before the
            // image name.
            Assert.Matches("Producto_VidaColones</th><td><img src=\"[^\"]*check_si.png\"", ds);
            Assert.Matches("Producto_VidaDolares</th><td><img src=\"[^\"]*check_no.png\"", ds);
            Assert.Matches("Producto_DesempleoColones</th><td><img src=\"[^\"]*check_si.png\"", ds);
            // The beneficiary added above is listed.
            Assert.Contains("<td>LUIS CASTRO VEGA</td>", ds);
        }

        [Theory]
        [InlineData(80120, "fija pactada y aceptada entre Deudor y Acreedor equivalente a OCHO PUNTO CINCO por ciento anual")]
        [InlineData(80121, "semestralmente equivalente a la Tasa Libor a tres meses vigente en la fecha del cálculo, más TRES PUNTO VEINTICINCO puntos porcentuales")]
        [InlineData(80122, "más DOS PUNTO CINCO puntos porcentuales anuales, esta tasa nunca podrá ser inferior a SIETE por ciento. A partir de la cuota TRECE")]
        [InlineData(80122, "más CUATRO puntos porcentuales anuales y esta tasa nunca podrá ser inferior a OCHO por ciento anual")]
        // The review at the end of the fixed period is stated only where there is a fixed period.
        [InlineData(80121, "<th>REVISION_TASA_FIJA</th><td></td>")]
        [InlineData(80123, "<th>REVISION_TASA_FIJA</th><td>La revisión de la tasa del crédito será realizada una vez concluido el plazo durante el cual se ha otorgado una tasa fija.</td>")]
        public void TheContractStatesFixedVariableAndSteppedRates(int id, string texto)
        {
            // Rate periods for each application. 80121 has one variable period of 60 months on
            // reference type 2. 80122 has two variable periods of 12 and 48 months. 80123 has 12
            // fixed months, then 48 variable ones.
            var tasas = new Dictionary<int, CondicionesTasaCotizacion[]>
            {
                { 80120, new[] { Expediente.Fija(8.5m) } },
                { 80121, new[] { Expediente.Variable(5.3m, 3.25m, 6m, 60, 2) } },
                { 80122, new[] { Expediente.Variable(6m, 2.5m, 7m, 12, 2), Expediente.Variable(6m, 4m, 8m, 48, 2) } },
                { 80123, new[] { Expediente.Fija(8.5m, 12), Expediente.Variable(6m, 4m, 8m, 48, 2) } },
            };
            // Ids 80121 and 80122 appear in more than one data row. Crear's fixed keys would
            // collide on the second run, so the application is written only when absent; all are
            // in dollars with no insurance lines.
            using (var db = new PrendarioContext())
                if (!db.Solicitud.Any(s => s.IdSolicitud == id))
                    Expediente.Crear(id, 1, new int[0], tasas[id]);

            // The contract is printed for the quote, id + 5000.
            var contrato = Expediente.Documentos().ImprimirDocumentoPrendaDinamico(id + 5000, 0);

            Assert.Equal("EXITOSO", contrato.CodigoRespuesta);
            Assert.Contains(texto, File.ReadAllText(contrato.path));
        }

        [Fact]
        public void TheContractWritesTheAmountsInWordsInTheLoanCurrency()
        {
            // Same amounts as every Crear application, one in colones (0) and one in dollars (1).
            Expediente.Crear(80130, 0, new int[0], Expediente.Fija(8.5m));
            Expediente.Crear(80131, 1, new int[0], Expediente.Fija(8.5m));
            var api = Expediente.Documentos();

            // Quotes 85130 and 85131.
            string colones = File.ReadAllText(api.ImprimirDocumentoPrendaDinamico(85130, 0).path);
            string dolares = File.ReadAllText(api.ImprimirDocumentoPrendaDinamico(85131, 0).path);

            // The 12,000,000 loan and the 15,000,000 value in words in the loan's currency, and
            // the 60 monthly payments.
            Assert.Contains("<th>monto_prestamo2</th><td>DOCE MILLONES COLONES CON 00/100</td>", colones);
            Assert.Contains("<th>valor_vehiculo</th><td>QUINCE MILLONES COLONES CON 00/100</td>", colones);
            Assert.Contains("<th>cuotas_mensuales</th><td>SESENTA</td>", colones);
            Assert.Contains("<th>monto_prestamo2</th><td>DOCE MILLONES DÓLARES CON 00/100</td>", dolares);
            Assert.Contains("moneda de curso legal de los Estados Unidos", dolares);
        }

        [Fact]
        public void AttachedDocumentsAreListedWithTheApplication()
        {
            Expediente.Crear(80140, 0, new[] { 80001 }, Expediente.Fija(8.5m));
            var api = Expediente.Documentos();

            // Arguments are application id, quote id, process and exchange rate.
            var autorizacion = api.AdjuntarAutorizacionConsultaExpedienteINS(80140, 85140, Proceso, 530.5m);
            var prenda = api.AdjuntarPrenda(80140, 85140, Proceso, 530.5m);

            Assert.True(autorizacion.CodigoRespuesta == "EXITOSO", autorizacion.DescripcionRespuesta);
            Assert.True(prenda.CodigoRespuesta == "EXITOSO", prenda.DescripcionRespuesta);
            // Reads back from the attachment service by process and application id, passed as a
            // string.
            using (var adjuntos = new AttachmentServiceClient())
            {
                // Both generated file names must be in the application's list.
                var lista = adjuntos.GetFileList(Proceso, "80140");
                Assert.Contains(Path.GetFileName(autorizacion.path), lista);
                Assert.Contains(Path.GetFileName(prenda.path), lista);
                // The stored bytes, decoded as UTF-8, hold the identification that Crear builds as
                // "0101110" + id.
                Assert.Contains("010111080140", System.Text.Encoding.UTF8.GetString(adjuntos.GetFile(Proceso, "80140", Path.GetFileName(autorizacion.path))));
            }
        }

        [Fact]
        public void NothingIsAttachedWhenTheDocumentCannotBeMade()
        {
            Expediente.Crear(80150, 0, new[] { 80001 }, Expediente.Fija(8.5m));
            using (var db = new PrendarioContext())
            {
                // Crear writes decision 1. Setting 2 makes the approval letter refuse to be made.
                // Find looks it up by IdDatosAprobacion, which Crear sets to the application id.
                db.DatosAprobacion.Find(80150).IdDecision = 2;
                db.SaveChanges();
            }

            // The refusal comes back as a warning, and the application's attachment list stays
            // empty.
            var respuesta = Expediente.Documentos().AdjuntarCartaAprobacion(80150, 85150, Proceso, 530.5m);

            Assert.Equal("ADVERTENCIA", respuesta.CodigoRespuesta);
            using (var adjuntos = new AttachmentServiceClient())
                Assert.Empty(adjuntos.GetFileList(Proceso, "80150"));
        }
    }

    /// <summary>
    /// One application (id) with its quote (id + 5000) and everything their documents read: applicant (also insured),
    /// address, phones, e-mail, job, income, vehicle, operation data, approval, rate periods and insurance lines. The
    /// catalogue rows they point to are made once: id 80000, insurance lines 80001-80006 (INS life, unemployment, auto;
    /// MAPFRE auto; DS life, unemployment) with agents 80001, 80002 and 80004.
    /// </summary>
    internal static class Expediente
    {
        /// <summary>The site root the documents API is called on: a small server of the site folder (on a free port), as the site serves it.</summary>
        private static string raiz;
        /// <summary>
        /// A single lock guards both one-time setups, Catalogos and Sitio, so their check and set
        /// cannot interleave between threads.
        /// </summary>
        private static readonly object candado = new object();
        /// <summary>
        /// Set only after the catalogue rows are saved, so a failed save leaves it false.
        /// </summary>
        private static bool catalogos;
        /// <summary>
        /// Null until the first Sitio call; once set, later calls return at once.
        /// </summary>
        private static HttpListener sitio;

        /// <summary>
        /// Fixed rate: reference equals minimum and spread is zero. The default 60 months matches
        /// the quote's term. Crear fills in the ids and Periodo.
        /// </summary>
        public static CondicionesTasaCotizacion Fija(decimal tasa, int meses = 60)
        {
            return new CondicionesTasaCotizacion { IdTipoTasa = 1, IdTipoTasaReferencia = 1, TasaReferencia = tasa, Spread = 0, TasaMinima = tasa, PlazoMeses = meses, IdPeriodoReajuste = "A" };
        }

        /// <summary>
        /// Variable rate reviewed semiannually ("S"); the fixed one uses "A".
        /// </summary>
        public static CondicionesTasaCotizacion Variable(decimal referencia, decimal spread, decimal minima, int meses, int tipoReferencia)
        {
            return new CondicionesTasaCotizacion { IdTipoTasa = 2, IdTipoTasaReferencia = tipoReferencia, TasaReferencia = referencia, Spread = spread, TasaMinima = minima, PlazoMeses = meses, IdPeriodoReajuste = "S" };
        }

        /// <summary>The documents API as a request to the site makes it (its URL helper reads the request).</summary>
        public static DocumentosAPIController Documentos()
        {
            // Sitio must run first because raiz is only set there.
            Sitio();
            // The request has the local server's absolute URL, so links the controller builds from
            // it point at that server.
            return new DocumentosAPIController { Request = new HttpRequestMessage(HttpMethod.Get, raiz + "api/DocumentosAPI"), Configuration = new HttpConfiguration() };
        }

        public static void Crear(int id, int moneda, int[] rubros, params CondicionesTasaCotizacion[] tasas)
        {
            // Catalogue rows first, since every row below points at id 80000 values.
            Catalogos();
            // Quote ids are the application id plus 5000, e.g. 80100 gives 85100.
            int cot = id + 5000;
            using (var db = new PrendarioContext())
            {
                // The amounts agree with each other: 15,000,000 value, 3,000,000 down (20 %),
                // 12,000,000 loan, 240,000 commission (2 %), 11,760,000 disbursed, 60 months.
                db.Cotizacion.Add(new Cotizacion
                {
                    IdCotizacion = cot, IdAgenciaVehiculo = 80000, IdSubAgenciaVehiculo = 80000, IdMarcaVehiculo = 80000, IdEstiloVehiculo = 80000,
                    IdAnnoVehiculo = 80000, IdUsoVehiculo = 80000, IdTipoVehiculo = 1, IdMoneda = moneda, IdCampanna = 1, IdProgramaCrediticio = 80000,
                    IdTipoGracia = 0, IdTipoIdentificacion = 1, IdFuenteIngreso = "AEPR", Identificacion = "0101110" + id, PrimerNombre = "ANA",
                    SegundoNombre = "LUCIA", PrimerApellido = "CASTRO", SegundoApellido = "VEGA", Email = "ana@example.com", FeCotiza = DateTime.Today,
                    EstadoCotiza = 1, EsColaborador = false, ValorVehiculo = 15000000m, MontoPrima = 3000000m, PorcPrima = 20, PorcPrimaMinima = 10,
                    PorcIngresoMinReq = 30, PorcComision = 2, MontoComision = 240000m, MontoPrestamo = 12000000m, MontoDesembolso = 11760000m,
                    CuotaPrestamo = 300000m, TipoCambio = 530.5m, PeriodoMesesCredito = 60, PeriodoMesesGracia = 0, IngresoMinReqCol = 900000m,
                    IngresoMInReqDol = 1700m, AplicaCompraTasa = false, Promocion = ""
                });
                db.EjecutivoCotizacion.Add(new EjecutivoCotizacion { IdCotizacion = cot, NombreEjecutivo = "JUAN PEREZ SOLIS", CodOficial = "101", LoginEjecutivo = "jperez", Telefono = "2222-0000", Email = "jperez@example.com" });
                // Incidente is the same number as the application id.
                db.Solicitud.Add(new Solicitud { IdSolicitud = id, Incidente = id, Proceso = "PrestamoPrendario", IdCotizacion = cot, ConCodeudor = false, ConFiador = false, IdSucursal = 80000 });
                db.Cliente.Add(new Cliente
                {
                    IdCliente = id, Identificacion = "0101110" + id, IdTipoIdentificacion = 1, PrimerNombre = "ANA", SegundoNombre = "LUCIA", PrimerApellido = "CASTRO",
                    SegundoApellido = "VEGA", IdGenero = "F", IdEstadoCivil = "C", IdNacionalidad = 1, FeNacimiento = new DateTime(1985, 3, 15), IdProfesion = "4",
                    IdNivelEducacion = 5, TipoCliente = "Nuevo", NumerosVecesEstadoCivil = 1
                });
                // The same client is added twice, as principal applicant type 1 and as type 5.
                db.Solicitante.Add(new Solicitante { IdSolicitud = id, IdCliente = id, IdTipoSolicitante = 1, EsPrincipal = true });
                db.Solicitante.Add(new Solicitante { IdSolicitud = id, IdCliente = id, IdTipoSolicitante = 5, EsPrincipal = false });
                db.DireccionCliente.Add(new DireccionCliente { IdDireccion = id, IdCliente = id, IdTipoDireccion = "DM", IdProvincia = 1, IdCanton = 102, IdDistrito = 1, DirExacta = "DEL PARQUE 100 METROS NORTE", ApartadoPostal = "123", CodigoPostal = "10201", ZonaPostal = "10201", NumCasaApto = "12" });
                db.TelefonoCliente.Add(new TelefonoCliente { IdTelefono = id, IdCliente = id, IdTipoTelefono = "DM", Telefono = "2288-0000" });
                db.TelefonoCliente.Add(new TelefonoCliente { IdTelefono = id + 1, IdCliente = id, IdTipoTelefono = "DMM", Telefono = "8888-0000" });
                db.EmailCliente.Add(new EmailCliente { IdEmail = id, IdCliente = id, IdTipoEmail = 1, Email = "ana@example.com" });
                db.InformacionLaboralCliente.Add(new InformacionLaboralCliente { IdInfoLaboral = id, IdCliente = id, IdFuenteIngreso = "AEPR", IdTipoEmpleador = 2, IdPuestoActual = "3", NombreEmpresa = "SOFTWARE SA", ActividadEmpresa = "TECNOLOGIA", FeIngreso = new DateTime(2015, 1, 5), EsEmpleoActual = true });
                db.InformacionIngresosCliente.Add(new InformacionIngresosCliente { IdCliente = id, SalarioBrutoCol = 1400000m, SalarioNetoCol = 1200000m, SalarioBrutoDol = 0, SalarioNetoDol = 0 });
                db.Garantia.Add(new Garantia { IdGarantia = id, IdSolicitud = id, IdCarroceriaVehiculo = 80000, IdCategoriaVehiculo = 80000, IdTipoCombustible = 80000, IdTipoTraccion = 80000, IdTipoTransmision = 80000, Placa = "ABC123", Chasis = "JT1234", Motor = "2ZR99", Color = "GRIS", Capacidad = 5, Cilindrada = 1800, NumCilindros = "4", PesoNeto = 1300, Kilometraje = "0", InscritoANombre = "ANA CASTRO VEGA" });
                db.DataFaseII.Add(new DataFaseII { IdDataFaseII = id, IdSolicitud = id, IdTipoCuenta = 1, NoOperacion = "10500001", FechaInicio = new DateTime(2026, 1, 15), FechaFin = new DateTime(2031, 1, 15), FechaPrimerPagoCapital = new DateTime(2026, 2, 15), FechaPrimerPagoInteres = new DateTime(2026, 2, 15) });
                // Decision 1 with two signing users. NothingIsAttachedWhenTheDocumentCannotBeMade
                // changes the decision to 2.
                db.DatosAprobacion.Add(new DatosAprobacion { IdDatosAprobacion = id, IdSolicitud = id, IdDecision = 1, TipoAprobacionCaso = 1, TieneExcepciones = false, ConclusionRecomendacion = "SE RECOMIENDA", UsuarioFirma1 = "PRENDARIO/analista", UsuarioFirma2 = "PRENDARIO/aprobador" });
                db.AnalisisEstabilidad.Add(new AnalisisEstabilidad { IdSolicitud = id, IdCliente = id, TipoCliente = "AEPR" });
                // Periods are numbered 1, 2 and so on in the order given. Their ids are quote × 10
                // + period, e.g. 85120 gives 851201.
                int periodo = 0;
                foreach (var tasa in tasas)
                {
                    periodo++;
                    // Writes into the objects passed in, so each object can go to one Crear call
                    // only.
                    tasa.IdCondicionesTasaCotizacion = cot * 10 + periodo;
                    tasa.IdCotizacion = cot;
                    tasa.Periodo = periodo;
                    db.CondicionesTasaCotizacion.Add(tasa);
                }
                // Agent by line: 80004 gets 80002, 80005 and 80006 get 80004, and the rest get
                // 80001. Amounts are 10,000 plus the last digit × 1,000, e.g. 80004 gives 14,000.
                foreach (int rubro in rubros)
                    db.SegurosCotizacion.Add(new SegurosCotizacion { IdCotizacion = cot, IdRubroSeguro = rubro, IdAgenteSeguro = rubro == 80004 ? 80002 : rubro > 80004 ? 80004 : 80001, Monto = 10000m + rubro % 10 * 1000m });
                // One SaveChanges writes all the application's rows together.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Writes the id 80000 catalogue rows, the six insurance lines with their parameters, and
        /// one agent for each insurer.
        /// </summary>
        private static void Catalogos()
        {
            lock (candado)
            {
                // Checked inside the lock, so a second caller waits for the first and then
                // returns.
                if (catalogos)
                    return;
                using (var db = new PrendarioContext())
                {
                    db.AgenciaVehiculo.Add(new AgenciaVehiculo { IdAgenciaVehiculo = 80000, Descripcion = "AUTOS DE PRUEBA", Estado = true });
                    db.SubAgenciaVehiculo.Add(new SubAgenciaVehiculo { IdSubAgenciaVehiculo = 80000, IdAgenciaVehiculo = 80000, Descripcion = "AUTOS DE PRUEBA CENTRO", Estado = true });
                    db.MarcaVehiculo.Add(new MarcaVehiculo { IdMarcaVehiculo = 80000, IdAgenciaVehiculo = 80000, Descripcion = "TOYOTA", Estado = true });
                    db.EstiloVehiculo.Add(new EstiloVehiculo { IdEstiloVehiculo = 80000, Descripcion = "COROLLA", Estado = true });
                    db.AnnoVehiculo.Add(new AnnoVehiculo { IdAnnoVehiculo = 80000, Descripcion = "2024", Estado = true });
                    db.UsoVehiculo.Add(new UsoVehiculo { IdUsoVehiculo = 80000, Descripcion = "PARTICULAR", Estado = true });
                    db.ProgramaCrediticio.Add(new ProgramaCrediticio { IdProgramaCrediticio = 80000, Descripcion = "PROGRAMA DE PRUEBA", Estado = true });
                    db.CarroceriaVehiculo.Add(new CarroceriaVehiculo { IdCarroceriaVehiculo = 80000, Descripcion = "SEDAN", Estado = true });
                    db.CategoriaVehiculo.Add(new CategoriaVehiculo { IdCategoriaVehiculo = 80000, Descripcion = "AUTOMOVIL", Estado = true });
                    db.TipoCombustible.Add(new TipoCombustible { IdTipoCombustible = 80000, Descripcion = "GASOLINA", Estado = true });
                    db.TipoTraccion.Add(new TipoTraccion { IdTipoTraccion = 80000, Descripcion = "4X2", Estado = true });
                    db.TipoTransmision.Add(new TipoTransmision { IdTipoTransmision = 80000, Descripcion = "AUTOMATICA", Estado = true });
                    db.Sucursal.Add(new Sucursal { IdSucursal = 80000, Descripcion = "SUCURSAL DE PRUEBA", Estado = true });
                    // The income requirement is keyed by program 80000 and source "AEPR", which
                    // Crear's quote uses.
                    db.IngresoRequerido.Add(new IngresoRequerido { IdProgramaCrediticio = 80000, IdProgramaCrediticioCondiciones = 80000, IdMoneda = 0, IdFuenteIngreso = "AEPR", IngresoMinColones = 300000m, PorcMultiplicadorCol = 2.5m, PorcMultiplicadorDol = 2.5m, Estado = true });
                    // Lines of aseguradora 1, 2 and 4, in the order Crear's agent rule assumes.
                    db.RubroSeguro.Add(new RubroSeguro { IdRubroSeguro = 80001, IdAseguradora = 1, IdTipoRubroSeguro = 1, Rubro = "VIDA", Descripcion = "VIDA INS", Estado = true });
                    db.RubroSeguro.Add(new RubroSeguro { IdRubroSeguro = 80002, IdAseguradora = 1, IdTipoRubroSeguro = 2, Rubro = "DESEMPLEO", Descripcion = "DESEMPLEO INS", Estado = true });
                    db.RubroSeguro.Add(new RubroSeguro { IdRubroSeguro = 80003, IdAseguradora = 1, IdTipoRubroSeguro = 3, Rubro = "AUTO", Descripcion = "AUTO INS", Estado = true });
                    db.RubroSeguro.Add(new RubroSeguro { IdRubroSeguro = 80004, IdAseguradora = 2, IdTipoRubroSeguro = 3, Rubro = "AUTO", Descripcion = "AUTO MAPFRE", Estado = true });
                    db.RubroSeguro.Add(new RubroSeguro { IdRubroSeguro = 80005, IdAseguradora = 4, IdTipoRubroSeguro = 1, Rubro = "VIDA", Descripcion = "VIDA DS", Estado = true });
                    db.RubroSeguro.Add(new RubroSeguro { IdRubroSeguro = 80006, IdAseguradora = 4, IdTipoRubroSeguro = 2, Rubro = "DESEMPLEO", Descripcion = "DESEMPLEO DS", Estado = true });
                    // The MAPFRE auto premium: 1.5% of the vehicle value a year for each coverage, less 10%, plus 5% and 13% VAT.
                    foreach (int moneda in new[] { 0, 1 })
                        foreach (var cobertura in new[] { "RC", "E", "F", "G", "Y" })
                            db.ParamCalculoSeguro.Add(new ParamCalculoSeguro { IdAseguradora = 2, IdMoneda = moneda, IdRubroSeguro = 80004, IdCarroceriaVehiculo = 80000, IdSubRubroSeguro = cobertura, ModoCalculo = 2, PorcSeguro = 1.5, PorcDescuento = 10, PorcIVA = 13, PorcRecFraccionado = 5, Estado = true });
                    // Life: 0.05% of the credit a month; unemployment: 3% of the payment it covers; in either currency.
                    foreach (int rubro in new[] { 80001, 80005 })
                        db.ParamCalculoSeguro.Add(new ParamCalculoSeguro { IdAseguradora = rubro == 80001 ? 1 : 4, IdRubroSeguro = rubro, PorcSeguro = 0.05, Estado = true });
                    foreach (int rubro in new[] { 80002, 80006 })
                        db.ParamCalculoSeguro.Add(new ParamCalculoSeguro { IdAseguradora = rubro == 80002 ? 1 : 4, IdRubroSeguro = rubro, PorcSeguro = 3, Estado = true });
                    // One agent for each insurer, with the ids Crear assigns to the lines.
                    db.AgenteSeguro.Add(new AgenteSeguro { IdAgenteSeguro = 80001, IdAseguradora = 1, NombreCompleto = "MARIO SOTO INS", NumLicencia = "LIC-80001", Estado = true });
                    db.AgenteSeguro.Add(new AgenteSeguro { IdAgenteSeguro = 80002, IdAseguradora = 2, NombreCompleto = "LAURA MORA MAPFRE", NumLicencia = "LIC-80002", Estado = true });
                    db.AgenteSeguro.Add(new AgenteSeguro { IdAgenteSeguro = 80004, IdAseguradora = 4, NombreCompleto = "PEDRO ROJAS DS", NumLicencia = "LIC-80004", Estado = true });
                    db.SaveChanges();
                }
                // Set last, after SaveChanges.
                catalogos = true;
            }
        }

        /// <summary>Serves the site's folder (the generated documents) at <see cref="raiz"/>, for the attachments to fetch.</summary>
        private static void Sitio()
        {
            // Under the same lock as Catalogos.
            lock (candado)
            {
                if (sitio != null)
                    return;
                // The site folder, reached by a fixed relative path five levels up from the test
                // binaries.
                string carpeta = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../003_ZENVEFENZenrolixPrestamoAutos"));
                // Binding port 0 on loopback makes the system pick a free port. It is read and
                // released, then used for the listener.
                var libre = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                libre.Start();
                raiz = "http://127.0.0.1:" + ((IPEndPoint)libre.LocalEndpoint).Port + "/";
                libre.Stop();
                // The listener answers at raiz, the prefix built from that port.
                sitio = new HttpListener();
                sitio.Prefixes.Add(raiz);
                sitio.Start();
                // A background thread, so it does not keep the test process alive.
                new Thread(() =>
                {
                    // GetContext blocks until a request arrives. An HttpListenerException ends the
                    // loop.
                    while (sitio.IsListening)
                    {
                        HttpListenerContext http;
                        try { http = sitio.GetContext(); }
                        catch (HttpListenerException) { return; }
                        // The unescaped URL path, less its leading slash, is resolved inside the
                        // site folder.
                        string archivo = Path.Combine(carpeta, Uri.UnescapeDataString(http.Request.Url.AbsolutePath).TrimStart('/'));
                        // Existing files are sent as raw bytes. Anything else gets 404.
                        if (File.Exists(archivo))
                        {
                            byte[] datos = File.ReadAllBytes(archivo);
                            http.Response.OutputStream.Write(datos, 0, datos.Length);
                        }
                        else
                            http.Response.StatusCode = 404;
                        // Close ends the response and sends it.
                        http.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }
        }
    }
}
