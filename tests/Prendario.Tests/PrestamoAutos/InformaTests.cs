/*
 * Integration tests, run in the shared "db" collection, for the credit report step's controller.
 * saveDataModel stores the guarantee, the applicants and the agency executive. Enviar either
 * registers the debtor in core banking and moves the application to AU_Seguros, or sends it back
 * to AU_Cotiza with its reasons. Envio builds the request the way the page's JSON binds it, and
 * EnElBanco reads the client back from core banking as XML so the tests can check what was
 * recorded there. Each test first creates its own application with Solicitud7.Crear under a number
 * no other test here uses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaCliente;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>The credit report step: the application's data saved, the client updated in core banking and the
    /// step sent on; the return of the application with its reasons; the exchange rate the bank record is made with.</summary>
    [Collection("db")]
    public class InformaTests
    {
        // As the page's JSON binds: only JsonEnviarInforma's own IdSolicitud is set.
        private static JsonEnviarInforma Envio(int id, string decision, decimal tipoCambio)
        {
            // The shared helper builds the request for the AU_Informa step with the given decision
            // code.
            JsonEnviarInforma e = Solicitud7.Envio<JsonEnviarInforma>(id, "AU_Informa", decision);
            ((JsonEnviarCotizacion)e).IdSolicitud = null;
            // The cast on the line before reaches the base class's IdSolicitud, which stays null;
            // only this class's own IdSolicitud carries the number, so the controller must work
            // from that one.
            e.IdSolicitud = id;
            // The rate the bank record is made with; its decimals matter, as the salary-currency
            // test shows.
            e.TipoCambio = tipoCambio;
            return e;
        }

        // The client as core banking keeps it.
        private static XElement EnElBanco(int id)
        {
            // The identification is built from the application number, so 70102 gives
            // "0107770102"; the response's resultado is an XML string, parsed so tests can read
            // elements such as Detalle/co_ente.
            ConsultarSolicitanteResponse r = new InterfacesAPIController().ConsultarSolicitante(new ConsultarSolicitanteRequest { Identificacion = "01077" + id, UserName = Solicitud7.Usuario });
            return XElement.Parse(r.resultado);
        }

        [Fact]
        public void GuardarDatos_GuardaElVehiculoElAseguradoYElEjecutivoDeLaAgencia()
        {
            // Creates application and client 70101, whose client is the one the guarantee's owner
            // name is checked against.
            Solicitud7.Crear(70101);
            string r = new InformaAPIController().saveDataModel(new JsonSolicitud
            {
                Solicitud = new Solicitud
                {
                    IdSolicitud = 70101,
                    Garantia = new List<Garantia> { new Garantia { Placa = "INF-101", Chasis = "CH101", Motor = "MT101", Color = "ROJO", Cilindrada = 1600, Capacidad = 5, IdTipoCombustible = 1 } },
                    Solicitante = new List<Solicitante> { new Solicitante { IdSolicitud = 70101, IdCliente = 70101, IdTipoSolicitante = 5, EsPrincipal = false } }
                },
                EjecutivoCotizacion = new EjecutivoCotizacion { EjecutivoAgenciaNombre = "VENDEDOR AGENCIA", EjecutivoAgenciaEmail = "vendedor@example.com" }
            });

            // saveDataModel answers with a plain string rather than a response object.
            Assert.Equal("EXITOSO", r);
            using (var db = new PrendarioContext())
            {
                // Single also proves exactly one guarantee row was stored for the application;
                // InscritoANombre was not sent and must be filled in by the save.
                Garantia g = db.Garantia.Single(x => x.IdSolicitud == 70101);
                // The vehicle is registered in the name of the insured.
                Assert.Equal(new object[] { "INF-101", "ROJO", 1600, "MARTA ELENA QUIROS MORA" }, new object[] { g.Placa, g.Color, g.Cilindrada, g.InscritoANombre.Trim() });
                // The applicant of type 5 sent with EsPrincipal false is kept as its own row.
                Assert.True(db.Solicitante.Any(s => s.IdSolicitud == 70101 && s.IdCliente == 70101 && s.IdTipoSolicitante == 5));
                // The executive record is found by the application number as its key.
                Assert.Equal("vendedor@example.com", db.EjecutivoCotizacion.Find(70101).EjecutivoAgenciaEmail);
            }
        }

        [Fact]
        public void GuardarDatos_AlAseguradoQueSoloTieneDatosDelTrabajoLeAgregaLosDeSuDomicilio()
        {
            // Application 70106 exists only so its client can be reused as the insured of 70105.
            Solicitud7.Crear(70105);
            Solicitud7.Crear(70106);
            using (var db = new PrendarioContext())
            {
                // The insured is a client of its own whose address, phone and e-mail are all from work.
                db.DireccionCliente.Single(d => d.IdCliente == 70106).IdTipoDireccion = "DC";
                db.TelefonoCliente.Single(t => t.IdCliente == 70106).IdTipoTelefono = "DC";
                db.EmailCliente.Single(e => e.IdCliente == 70106).IdTipoEmail = 2;
                db.SaveChanges();
            }
            // The insured arrives with home data only: address and phone of type DM and an e-mail
            // of type 1.
            var asegurado = new Cliente
            {
                IdCliente = 70106, IdTipoIdentificacion = 1, Identificacion = "0107770106", PrimerNombre = "marta", PrimerApellido = "quiros", IdGenero = "F",
                DireccionCliente = new List<DireccionCliente> { new DireccionCliente { IdTipoDireccion = "DM", IdProvincia = 1, IdCanton = 102, IdDistrito = 1, DirExacta = "FRENTE A LA ESCUELA" } },
                TelefonoCliente = new List<TelefonoCliente> { new TelefonoCliente { IdTipoTelefono = "DM", Telefono = "2222-7106" } },
                EmailCliente = new List<EmailCliente> { new EmailCliente { IdTipoEmail = 1, Email = "casa@example.com" } }
            };
            string r = new InformaAPIController().saveDataModel(new JsonSolicitud
            {
                Solicitud = new Solicitud
                {
                    IdSolicitud = 70105,
                    Garantia = new List<Garantia> { new Garantia { Placa = "INF-105" } },
                    Solicitante = new List<Solicitante> { new Solicitante { IdSolicitud = 70105, IdCliente = 70106, IdTipoSolicitante = 7, EsPrincipal = false, Cliente = asegurado } }
                },
                EjecutivoCotizacion = new EjecutivoCotizacion()
            });

            Assert.Equal("EXITOSO", r);
            using (var db = new PrendarioContext())
            {
                Assert.True(db.Solicitante.Any(s => s.IdSolicitud == 70105 && s.IdCliente == 70106 && s.IdTipoSolicitante == 7));
                // Ordered by IdDireccion, the existing work address stays first and the home one
                // comes after it, so the save adds to the client's data rather than replacing it.
                Assert.Equal(new[] { "DC", "DM" }, db.DireccionCliente.Where(d => d.IdCliente == 70106).OrderBy(d => d.IdDireccion).Select(d => d.IdTipoDireccion).ToArray());
                Assert.Equal("FRENTE A LA ESCUELA", db.DireccionCliente.Single(d => d.IdCliente == 70106 && d.IdTipoDireccion == "DM").DirExacta);
                Assert.Equal("2222-7106", db.TelefonoCliente.Single(t => t.IdCliente == 70106 && t.IdTipoTelefono == "DM").Telefono);
                Assert.Equal("casa@example.com", db.EmailCliente.Single(e => e.IdCliente == 70106 && e.IdTipoEmail == 1).Email);
            }
        }

        [Fact]
        public void Enviar_RegistraAlDeudorEnElBancoYPasaASeguros()
        {
            Solicitud7.Crear(70102);
            // Decision "6" moves the application forward.
            JsonResponseBase r = new InformaAPIController().Enviar(Envio(70102, "6", 541.37m));

            // The response's description is shown as the failure message if the step did not
            // succeed.
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            // The incident returned by Enviar tells which step the application is now in.
            Assert.Equal("AU_Seguros", Solicitud7.Etapa(r.Incidente));
            using (var db = new PrendarioContext())
            {
                // The client number core banking gave, and the numbers of its address, job and e-mail.
                string ente = db.Cliente.Find(70102).Ente;
                // The client number stored locally must equal co_ente as core banking returns it.
                Assert.Equal(ente, (string)EnElBanco(70102).Element("Detalle").Element("co_ente"));
                // Each of the address, job and e-mail rows got sequence number 1 from core
                // banking.
                Assert.Equal(new int?[] { 1, 1, 1 }, new[] { db.DireccionCliente.Single(d => d.IdCliente == 70102).Secuencial,
                    db.InformacionLaboralCliente.Single(d => d.IdCliente == 70102).Secuencial, db.EmailCliente.Single(d => d.IdCliente == 70102).Secuencial });
            }
        }

        [Fact]
        public void Enviar_ElTipoDeCambioConSusDecimalesEligeLaMonedaDelSalario()
        {
            // 541200 colones against 1000 dollars: at 541.37 the dollars weigh more (541370), at 541 the colones would.
            Solicitud7.Crear(70103);
            // The rate 541.37 makes 1000 dollars worth 541370 colones, more than the 541200
            // colones salary.
            Assert.Equal("EXITOSO", new InformaAPIController().Enviar(Envio(70103, "6", 541.37m)).CodigoRespuesta);

            XElement fuente = EnElBanco(70103).Element("FuentesIngresos").Element("FuenteIngreso");
            // The amount is parsed and formatted without decimals so that, for example, "1000.00"
            // compares as "1000".
            Assert.Equal(new[] { "DOL", "1000" }, new[] { (string)fuente.Element("co_moneda"), decimal.Parse((string)fuente.Element("mo_sueldo")).ToString("0") });
        }

        [Fact]
        public void Devolucion_DevuelveLaSolicitudConSusMotivos()
        {
            Solicitud7.Crear(70104);
            var motivos = new MotivosAPIController();
            // The list starts with an empty reason; the insert still answers EXITOSO, and only the
            // two filled reasons show up when the quote step reads them.
            MotivoSolicitud[] lista =
            {
                new MotivoSolicitud(),
                new MotivoSolicitud { IdSolicitud = 70104, IdMotivo = 3, Comentario = "FALTA LA ORDEN PATRONAL", EtapaOrigen = "AU_Informa", EtapaDestino = "AU_Cotiza", UsuarioOrigen = Solicitud7.Usuario, Estado = 3 },
                new MotivoSolicitud { IdSolicitud = 70104, IdMotivo = 4, Comentario = "FALTA LA ORDEN PATRONAL", EtapaOrigen = "AU_Informa", EtapaDestino = "AU_Cotiza", UsuarioOrigen = Solicitud7.Usuario, Estado = 3 }
            };
            Assert.Equal("EXITOSO", motivos.InsertarMotivoSolicitudLista(lista.ToList()));
            // Decision "14" sends the application back, and IdMotivo 3 is the reason recorded with
            // the decision.
            JsonEnviarInforma envio = Envio(70104, "14", 541.37m);
            envio.IdMotivo = 3;
            JsonResponseBase r = new InformaAPIController().Enviar(envio);

            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            // Sending back lands in AU_Cotiza, the EtapaDestino given to the stored reasons.
            Assert.Equal("AU_Cotiza", Solicitud7.Etapa(r.Incidente));
            // The quote step finds the reasons it was sent back with.
            Assert.Equal(new[] { "DOCUMENTACION INCOMPLETA", "DATOS DEL SOLICITANTE POR CORREGIR" },
                motivos.ObtenerMotivoSolicitud(70104, "", 2, null, "DESTINATION").Select(m => m.Motivo.Descripcion));
            // The decision history keeps step 4 with decision 14 and reason 3 for this
            // application.
            using (var db = new PrendarioContext())
                Assert.Contains(db.HistorialDecision.Where(h => h.IdSolicitud == 70104), h => h.IdEtapa == 4 && h.IdDecision == 14 && h.IdMotivo == 3);
        }
    }
}
