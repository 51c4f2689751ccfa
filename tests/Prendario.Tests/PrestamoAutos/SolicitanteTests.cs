/*
 * These tests drive the applicant and catalogue controllers against a shared database and check
 * both their answers and the rows they write. Solicitud6 seeds a quote and an application under
 * one id, plus bare client rows, before each test calls the controllers. Clients and jobs that the
 * app creates are removed again in finally blocks. The first test takes one application through
 * its whole path: reading the debtor from the quote, saving it, reading a bank client, fetching
 * and saving a co-debtor, then listing and deleting. The last test checks that a second save
 * updates the same rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>The applicant and co-applicants of an application: filled from the quote and from the bank, saved,
    /// listed and deleted, with the person catalogues of their form.</summary>
    [Collection("db")]
    public class SolicitanteTests
    {
        [Fact]
        public void Solicitantes_SeLlenanDeLaCotizacionYDelBancoSeGuardanListanYEliminan()
        {
            // Crear gives the quote and the application the same id, so 60101 serves both as the
            // quote id read here and as idSolicitud below.
            Solicitud6.Crear(60101, "0106660101");
            // Both clients are seeded with no identification and no application link, so that the
            // saves and lookups below reuse these ids.
            Solicitud6.Cliente(60101, null);
            Solicitud6.Cliente(60102, null);
            var api = new SolicitanteAPIController();
            try
            {
                // The debtor, as the quote names it.
                JsonInfoClienteCotizacion cot = api.ObtenerInfoClienteCotizacion(60101);
                // Comparing object arrays checks the five fields in one assertion, and the failure
                // message shows every value at once.
                Assert.Equal(new object[] { 1, "0106660101", "ROSA", "VARGAS", "rosa@example.com" },
                    new object[] { cot.TipoIdentificacion, cot.Identificacion, cot.PrimerNombre, cot.PrimerApellido, cot.Email });
                // idCliente points at the row seeded above; the listing later reports this client
                // as the principal DEUDOR.
                JsonGuardarParticipanteResponse deudor = api.GuardarParticipante(new JsonParticipante
                {
                    idSolicitud = 60101, idCliente = 60101, TipoParticipante = 0, TipoPersona = 1, idTipoIdentificacion = cot.TipoIdentificacion,
                    identificacion = cot.Identificacion, primerNombre = cot.PrimerNombre, segundoNombre = cot.SegundoNombre,
                    primerApellido = cot.PrimerApellido, segundoApellido = cot.SegundoApellido, correoElectronico = cot.Email,
                    idProvincia = 1, idCanton = 101, idDistrito = 1, telefonoCelular = "8888-0101"
                });
                // The echoed IdCliente is the one sent, so the seeded client row was reused and no
                // new one was made.
                Assert.Equal(new object[] { "EXITOSO", 60101 }, new object[] { deudor.CodigoRespuesta, deudor.IdCliente });

                // A client the bank knows, by its identification.
                JsonInformacionCliente banco = api.ObtenerInformacionCliente("1", "0101110222", 1);
                // Gender and marital status come back as nested objects whose ids are the same
                // codes that the catalogue test reads (F, C).
                Assert.Equal(new object[] { "EXITOSO", "ANA", "CASTRO", "F", "C" },
                    new object[] { banco.CodigoRespuesta, banco.PrimerNombre, banco.PrimerApellido, banco.genero.IdGenero, banco.estadoCivil.IdEstadoCivil });

                // A co-debtor read from core banking (MIS) is saved with its data from there.
                JsonParticipante codeudor = api.ObtenerInfoParticipanteCobis(60102, 60101, "0203330444", "1", Solicitud6.Proceso, "PRENDARIO/ejecutivo", Solicitud6.TipoCambio, 1, 1);
                // DescripcionRespuesta is passed as the message, so a failed lookup shows the
                // service's reason.
                Assert.True(codeudor.CodigoRespuesta == "EXITOSO", codeudor.DescripcionRespuesta);
                Assert.Equal(new object[] { 60102, "LUIS", "SOTO", "M", "Actual" },
                    new object[] { codeudor.idCliente, codeudor.primerNombre, codeudor.primerApellido, codeudor.idSexo, codeudor.tipoCliente });

                // The applicants come back with full names from the saved data, not only from the
                // quote.
                List<JsonSolicitante> lista = api.ObtenerSolicitantes(60101);
                // The rows are sorted by client because the order of the list is not part of the
                // check. The bool prints as True or False.
                Assert.Equal(new[] { "60101 ROSA MARIA VARGAS SOLIS DEUDOR True", "60102 LUIS ANDRES SOTO ARIAS CODEUDOR False" },
                    lista.OrderBy(s => s.idCliente).Select(s => s.idCliente + " " + s.nombreCliente + " " + s.tipoSolicitante + " " + s.solicitantePrincipal));

                // Deleting the co-debtor must report success and leave the debtor as the
                // application's only applicant.
                Assert.True(api.EliminarSolicitante(60101, 60102));
                Assert.Equal(new[] { 60101 }, api.ObtenerSolicitantes(60101).Select(s => s.idCliente));
            }
            finally { Solicitud6.QuitarEmpleos(60102); }
        }

        [Fact]
        public void CatalogosDePersona_DanLasFilasSembradas()
        {
            var api = new GlobalAPIController();
            // Single fails when a code is missing or repeated, so each line also proves the code
            // appears exactly once.
            Func<List<JsonCatalogos>, string, string> desc = (l, codigo) => l.Single(c => c.codigo == codigo).descripcion;

            Assert.Equal("SAN JOSE", desc(api.ObtenerProvincia(), "1"));
            // The cantons are sorted before comparing, so only the set of codes under province 1
            // matters.
            Assert.Equal(new[] { "101", "102", "103" }, api.ObtenerCanton(null, "1").Select(c => c.codigo).OrderBy(c => c));
            // Districts are looked up under canton 101 and picked by their own code.
            Assert.Equal("MERCED", desc(api.ObtenerDistrito(null, "101"), "2"));
            Assert.Equal("COSTA RICA", desc(api.ObtenerPais(), "1"));
            Assert.Equal("COSTARRICENSE", desc(api.ObtenerNacionalidad(), "1"));
            Assert.Equal("FEMENINO", desc(api.ObtenerGenero(), "F"));
            Assert.Equal("ADMINISTRADOR", desc(api.ObtenerProfesion(), "2"));
            Assert.Equal("UNIVERSITARIA COMPLETA", desc(api.ObtenerNivelEducacion(), "5"));
            Assert.Equal("CASADO(A)", desc(api.ObtenerEstadoCivil(), "C"));
            Assert.Equal("PROPIA", desc(api.ObtenerCondicionVivienda(), "1"));
        }

        [Fact]
        public void GuardarParticipante_GuardadoDosVecesActualizaSinDuplicar()
        {
            // No client is seeded, so the first save has to create the client itself.
            Solicitud6.Crear(60111, "0106660111");
            var api = new SolicitanteAPIController();
            var p = new JsonParticipante
            {
                idSolicitud = 60111, TipoParticipante = 0, TipoPersona = 1, idTipoIdentificacion = 1, identificacion = "0106660111",
                primerNombre = "rosa", primerApellido = "vargas", idProvincia = 1, idCanton = 101, idDistrito = 1, direccionExacta = "del parque 100 m sur",
                telefonoResidencial = "2200-0111", telefonoCelular = "8800-0111", correoElectronico = "Rosa@Example.com"
            };
            // id starts at 0 so that finally can still call QuitarCliente if the first save
            // throws.
            int id = 0;
            try
            {
                // A new participant (as the page sends it, with no client yet), then saved again with the client it got.
                id = api.GuardarParticipante(p).IdCliente;
                Assert.NotEqual(0, id);
                // Setting idCliente to the returned id is what turns the second save into an
                // update of the same client.
                p.idCliente = id;
                p.primerNombre = "rosa maria";
                p.idCanton = 102;
                p.telefonoCelular = "8800-0112";
                JsonGuardarParticipanteResponse r = api.GuardarParticipante(p);

                Assert.Equal(new object[] { "EXITOSO", id }, new object[] { r.CodigoRespuesta, r.IdCliente });
                using (var db = new PrendarioContext())
                {
                    // Only one client holds the identification, so the second save did not insert
                    // another one.
                    Assert.Equal(new[] { id }, db.Cliente.Where(c => c.Identificacion == "0106660111").Select(c => c.IdCliente));
                    // The name is sent in lower case and stored in upper case.
                    Assert.Equal("ROSA MARIA", db.Cliente.Find(id).PrimerNombre);
                    // The application keeps a single link to the client after two saves.
                    Assert.Equal(1, db.Solicitante.Count(s => s.IdSolicitud == 60111 && s.IdCliente == id));
                    // The address row is updated in place: one row, now with canton 102.
                    Assert.Equal(new int?[] { 102 }, db.DireccionCliente.Where(d => d.IdCliente == id).Select(d => d.IdCanton));
                    // Phones are read into memory before the type codes are trimmed, and they are
                    // sorted for a stable order. A type that was sent no number still keeps a row
                    // with an empty number.
                    Assert.Equal(new[] { "DM 2200-0111", "DMF ", "DMM 8800-0112" },
                        db.TelefonoCliente.Where(t => t.IdCliente == id).ToList().Select(t => t.IdTipoTelefono.Trim() + " " + t.Telefono).OrderBy(t => t));
                    // The email is stored in lower case.
                    Assert.Equal(new[] { "rosa@example.com" }, db.EmailCliente.Where(e => e.IdCliente == id).Select(e => e.Email));
                    // The debtor's names go to the quote too.
                    Assert.Equal("ROSA MARIA", db.Cotizacion.Find(60111).PrimerNombre);
                }
            }
            finally { Solicitud6.QuitarCliente(id); }
        }
    }

    /// <summary>The rows the applicant, employment and debt-reference tests start from, with ids of their own (60000-69999).</summary>
    internal static class Solicitud6
    {
        public const string Proceso = "PrestamoPrendario";
        /// <summary>
        /// Passed as the exchange rate to the co-debtor lookup.
        /// </summary>
        public const decimal TipoCambio = 537.25m;

        /// <summary>An application and its quote (in colones, or in the currency given) for ROSA MARIA VARGAS SOLIS.</summary>
        public static void Crear(int id, string identificacion, int moneda = 0)
        {
            using (var db = new PrendarioContext())
            {
                // The quote holds the debtor's names and identification, which
                // ObtenerInfoClienteCotizacion returns.
                db.Cotizacion.Add(new Cotizacion
                {
                    IdCotizacion = id, IdAgenciaVehiculo = 1, IdUsoVehiculo = 1, IdTipoGracia = 0, IdMoneda = moneda, IdTipoIdentificacion = 1,
                    Identificacion = identificacion, PrimerNombre = "ROSA", SegundoNombre = "MARIA", PrimerApellido = "VARGAS", SegundoApellido = "SOLIS",
                    Email = "rosa@example.com", FeCotiza = DateTime.Today, EstadoCotiza = 1
                });
                // The application refers to the quote with the same id.
                db.Solicitud.Add(new Solicitud { IdSolicitud = id, Proceso = Proceso, IdCotizacion = id });
                db.SaveChanges();
            }
        }

        /// <summary>A client with its identification alone and, when an application is given, its debtor (1) or co-debtor (2).</summary>
        public static void Cliente(int id, string identificacion, int? solicitud = null, int tipo = 1)
        {
            using (var db = new PrendarioContext())
            {
                db.Cliente.Add(new Cliente { IdCliente = id, Identificacion = identificacion, IdTipoIdentificacion = 1 });
                // Only tipo 1 is marked as the principal applicant.
                if (solicitud.HasValue)
                    db.Solicitante.Add(new Solicitante { IdSolicitud = solicitud.Value, IdCliente = id, IdTipoSolicitante = tipo, EsPrincipal = tipo == 1 });
                db.SaveChanges();
            }
        }

        // Clients and jobs the app adds get the highest id + 1 over all of them; the tests that make them take them away
        // again, so that they meet no id another test gives its own rows later.
        public static void QuitarEmpleos(params int[] clientes)
        {
            using (var db = new PrendarioContext())
            {
                // Employment rows of every client given are removed in one save.
                db.InformacionLaboralCliente.RemoveRange(db.InformacionLaboralCliente.Where(i => clientes.Contains(i.IdCliente)));
                db.SaveChanges();
            }
        }

        public static void QuitarCliente(int id)
        {
            using (var db = new PrendarioContext())
            {
                // All rows that hold the client id are removed, then the client itself, all in one
                // SaveChanges. An id with no rows removes nothing.
                db.Solicitante.RemoveRange(db.Solicitante.Where(s => s.IdCliente == id));
                db.DireccionCliente.RemoveRange(db.DireccionCliente.Where(d => d.IdCliente == id));
                db.TelefonoCliente.RemoveRange(db.TelefonoCliente.Where(t => t.IdCliente == id));
                db.EmailCliente.RemoveRange(db.EmailCliente.Where(e => e.IdCliente == id));
                db.Cliente.RemoveRange(db.Cliente.Where(c => c.IdCliente == id));
                db.SaveChanges();
            }
        }
    }
}
