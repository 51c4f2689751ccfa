/*
 * Exercises the approval step's API controllers directly against the shared database and the
 * workflow task store. Each test first seeds its own application with Solicitud7.Crear under an id
 * in the 70000 range. It then calls AprobacionAPIController, GlobalAPIController or
 * MotivosAPIController and checks either the response or the rows left behind, read through a
 * fresh PrendarioContext. For Enviar, Solicitud7.Envio begins a new task and builds the payload a
 * step page would post, and Solicitud7.Etapa reports which step the incident's active task is now
 * on. Crear writes every row with keys taken from the id, so each test uses ids of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ultimus.Interfaces.UltimusRules;
using Ultimus.StandIn;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>The approval: its form (catalogues, analysis, vehicle, risk category, debt and instalment-to-income,
    /// formalisation conditions), the decision with the approvers' signatures, Enviar by decision, and the reasons.</summary>
    [Collection("db")]
    public class AprobacionTests
    {
        /// <summary>
        /// Checks that the approval catalogues hold known entries, then saves a full approval form
        /// and verifies where each part landed.
        /// </summary>
        [Fact]
        public void FormularioDeAprobacion_GuardaElAnalisisDelDeudorYElVehiculo()
        {
            // datosAprobacion adds the application's approval row up front, so this save updates
            // an existing row.
            Solicitud7.Crear(70201, datosAprobacion: true);
            var api = new AprobacionAPIController();
            // Codes are trimmed before comparison, so padding in the returned codes does not break
            // the match.
            Assert.Contains(api.ObtenerMorosidad(), m => m.IdMorosidad.Trim() == "mo3");
            Assert.Contains(api.ObtenerCapacidadPago(), m => m.IdCapacidadPago.Trim() == "cp4");
            Assert.Contains(api.ObtenerComportamientoPagoHistorico(), m => m.IdComportamientoPagoHistorico.Trim() == "ph2");
            Assert.Contains(api.ObtenerRecomendacion(), c => c.descripcion == "APROBAR CON CONDICIONES");
            Assert.Contains(api.ObtenerExcepciones(), c => c.descripcion == "PRIMA MENOR A LA MINIMA");
            Assert.Contains(api.ObtenerCondicionesFormalizacion(), c => c.descripcion == "PRESENTAR ORDEN PATRONAL ACTUALIZADA");
            Assert.Contains(api.ObtenerMotivoRechazo(), m => m.descripcion == "CAPACIDAD DE PAGO INSUFICIENTE");

            // One payload carries the client's risk codes, a stability analysis per client, the
            // vehicle, the guarantee and the approval conclusion. GuardarDatos spreads these
            // across several tables.
            var aprobacion = new JsonAprobacion
            {
                IdSolicitud = 70201, IdMarcaVehiculo = 3, IdEstiloVehiculo = 4, IdAnnoVehiculo = 2, IdUsoVehiculo = 1, ValorVehiculo = 31000m,
                IdMorosidad = "mo1", IdComportamientoPagoHistorico = "ph1", IdCapacidadPago = "cp2", IdCategoriaRiesgo = "A2",
                GeneradorMonedaExtranjera = "GENERADOR DE MONEDA EXTRANJERA",
                AnalisisEstabilidad = new List<JsonAnalisisEstabilidad> { new JsonAnalisisEstabilidad { IdCliente = 70201, TipoCliente = "AEPR", AntiguedadLaboral = "10 AÑOS" } },
                Garantia = new Garantia { Placa = "APR-201", Chasis = "CH201", Motor = "MT201", InscritoANombre = "MARTA QUIROS" },
                DatosAprobacion = new DatosAprobacion { ConclusionJustificacion = "BUENA CAPACIDAD DE PAGO" }
            };
            // The response description becomes the failure message, so a failed save shows its
            // reason.
            JsonResponseBase r = api.GuardarDatos(aprobacion);
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);

            // A save that fails on a missing vehicle keeps the analysis already saved.
            aprobacion.AnalisisEstabilidad.First().AntiguedadLaboral = "2 AÑOS";
            // With no guarantee, the second save returns ERROR. The checks below show that the
            // stability analysis keeps the first save's value, not the changed one.
            aprobacion.Garantia = null;
            Assert.Equal("ERROR", api.GuardarDatos(aprobacion).CodigoRespuesta);
            // A new context reads what the database holds after both saves.
            using (var db = new PrendarioContext())
            {
                Cliente c = db.Cliente.Find(70201);
                // The client's four risk fields now hold the codes sent in the first payload.
                Assert.Equal(new[] { "A2", "mo1", "ph1", "cp2" }, new[] { c.IdCategoriaRiesgo, c.IdMorosidad, c.IdComportamientoPagoHistorico, c.IdCapacidadPago });
                Assert.Equal("10 AÑOS", db.AnalisisEstabilidad.Single(a => a.IdSolicitud == 70201).AntiguedadLaboral);
                Assert.Equal("BUENA CAPACIDAD DE PAGO", db.DatosAprobacion.Single(d => d.IdSolicitud == 70201).ConclusionJustificacion);
                Assert.Equal("APR-201", db.Garantia.Single(g => g.IdSolicitud == 70201).Placa);
                Cotizacion q = db.Cotizacion.Find(70201);
                // The first save wrote the vehicle make, style and value onto the quote, replacing
                // the 1, 1 and 30000 that Crear seeded.
                Assert.Equal(new object[] { 3, 4, 31000m }, new object[] { q.IdMarcaVehiculo, q.IdEstiloVehiculo, q.ValorVehiculo });
            }
        }

        [Fact]
        public void CategoriaDeRiesgoEndeudamientoYCuotaIngresoDelDeudor()
        {
            Solicitud7.Crear(70202);
            // The stand-in adds up the levels of arrears, payment history and capacity (1 + 1 + 2 - 3): the second category.
            JsonCategoriaRiesgo categoria = new AprobacionAPIController().ObtenerCategoriaRiesgo("mo1", "ph1", "cp2");
            // Code and category are compared as one array, so a failure shows both values
            // together.
            Assert.Equal(new[] { "EXITOSO", "A2" }, new[] { categoria.CodigoRespuesta, categoria.CategoriaRiesgo });

            // A dollar loan: instalment 520 over the net income in dollars, 1000 + 541200 colones at 541.37.
            var global = new GlobalAPIController();
            // The arguments are the application 70202, its debtor 70202, the value 1 and the
            // exchange rate seeded on the quote. The debt ratio is requested with the same
            // arguments.
            JsonCalculoCuotaIngresoResponse cuota = global.ObtenerCalculoCuotaIngreso(70202, 70202, 1, 541.37m);
            JsonCalculoEndeudamientoResponse endeudamiento = global.ObtenerCalculoEndeudamiento(70202, 70202, 1, 541.37m);
            Assert.True(cuota.CodigoRespuesta == "EXITOSO", cuota.DescripcionRespuesta);
            // Worked: 541200 / 541.37 ≈ 999.686 dollars, plus 1000 gives ≈ 1999.686, and 520
            // divided by that is ≈ 0.26004. The comparison uses 5 decimal places.
            Assert.Equal(520m / (1000m + 541200m / 541.37m), cuota.CuotaIngreso, 5);
            // Without other debts the debt ratio is the instalment-to-income ratio.
            Assert.Equal(new[] { cuota.CuotaIngreso, cuota.CuotaIngreso }, new[] { endeudamiento.Endeudamiento, endeudamiento.CuotaIngreso });
        }

        [Fact]
        public void CondicionesDeFormalizacion_SeGuardanYSeListanDeNuevo()
        {
            Solicitud7.Crear(70203);
            var api = new AprobacionAPIController();
            // Builds the request for a given list of condition ids, each tied to application
            // 70203.
            Func<int[], JsonCondicionesFormalizacion> guardar = ids => api.GuardarCondiciones(new JsonCondicionesFormalizacion
            {
                NoSolicitud = 70203,
                CondicionesFormalizacionSolicitud = ids.Select(i => new JsonCondicionesFormalizacionSolicitud { IdCondicionesFormalizacion = i, IdSolicitud = 70203 }).ToList()
            });

            Assert.Equal("EXITOSO", guardar(new[] { 1, 3 }).CodigoRespuesta);
            // The strings are sorted before comparing, so the order in which the API returns
            // conditions does not matter. Note the API's property is spelled
            // DescripsionCondicionesFormalizacion.
            Assert.Equal(new[] { "1 PRESENTAR ORDEN PATRONAL ACTUALIZADA", "3 PRESENTAR COMPROBANTE DE PAGO DE LA PRIMA" },
                api.ObtenerCondicionesFormalizacionSolicitud(70203).Select(c => c.IdCondicionesFormalizacion + " " + c.DescripsionCondicionesFormalizacion).OrderBy(s => s));

            // Saving again replaces the list.
            Assert.Equal("EXITOSO", guardar(new[] { 2 }).CodigoRespuesta);
            // Only id 2 is listed, so the conditions 1 and 3 from the first save are gone.
            Assert.Equal(new[] { 2 }, api.ObtenerCondicionesFormalizacionSolicitud(70203).Select(c => c.IdCondicionesFormalizacion));
        }

        [Fact]
        public void Decision_SeGuardaConLasFirmasYSeDevuelveConSusDescripciones()
        {
            Solicitud7.Crear(70204, datosAprobacion: true);
            var api = new AprobacionAPIController();
            // Every call sends the same decision data and varies only the first two signing users,
            // so the test can see which stored signatures survive a null.
            Func<string, string, JsonResponseBase> guardar = (firma1, firma2) => api.GuardarDatosDecision(new JsonAprobacion
            {
                IdSolicitud = 70204,
                DatosAprobacion = new DatosAprobacion
                {
                    IdDecision = 1, IdRecomendacion = 2, TieneExcepciones = true, IdExcepcion = 1, Excepcion2 = 2, LimiteRecomendado = 24000m,
                    ConclusionRecomendacion = "SE RECOMIENDA", TipoAprobacionCaso = 2, UsuarioFirma1 = firma1, UsuarioFirma2 = firma2
                }
            });

            Assert.Equal("EXITOSO", guardar("PRENDARIO/analista", null).CodigoRespuesta);
            // A later save without the first signature keeps it.
            Assert.Equal("EXITOSO", guardar(null, "PRENDARIO/aprobador1").CodigoRespuesta);

            // Given a step name, the decision model comes back with catalogue descriptions,
            // signature users and their signature image URLs.
            JsonDecision d = api.getDataModelDecision(70204, "AU_Aprobacion_1");
            Assert.Equal(new object[] { 2, "APROBAR CON CONDICIONES", "PLAZO MAYOR AL DEL PROGRAMA", "PRIMA MENOR A LA MINIMA", 24000m, 2 },
                new object[] { d.IdRecomendacion, d.DescripcionRecomendacion, d.DescripcionExcepcion1, d.DescripcionExcepcion2, d.LimiteRecomendado, d.TipoAprobacionCaso });
            // Each signature image is named after the part of the user after the slash, plus .png.
            // The first signature survives the second save, which sent it as null.
            Assert.Equal(new[] { "PRENDARIO/analista", "http://127.0.0.1:8083/Firmas/analista.png", "PRENDARIO/aprobador1", "http://127.0.0.1:8083/Firmas/aprobador1.png" },
                new[] { d.UsuarioFirma1, d.Firma1, d.UsuarioFirma2, d.Firma2 });
            // No third signer was ever sent, so that slot stays empty.
            Assert.Null(d.UsuarioFirma3);

            // A decision saved before the approval form makes the application's approval row.
            Solicitud7.Crear(70209);
            // 70209 is seeded without an approval row, so this save has to create one.
            Assert.Equal("EXITOSO", api.GuardarDatosDecision(new JsonAprobacion { IdSolicitud = 70209, DatosAprobacion = new DatosAprobacion { IdDecision = 1 } }).CodigoRespuesta);
            using (var db = new PrendarioContext())
                Assert.Equal(1, db.DatosAprobacion.Single(x => x.IdSolicitud == 70209).IdDecision);
        }

        [Fact]
        public void Enviar_AprobarRechazarODevolver_EnrutaYSoloLaAprobacionAvisaDelCorreoAlDeudor()
        {
            // Seeds the application, then posts the step page's Enviar on a freshly begun task
            // with incident 0, carrying the given decision.
            Func<int, string, string, JsonResponseBase> enviar = (id, step, decision) =>
            {
                Solicitud7.Crear(id);
                return new AprobacionAPIController().Enviar(Solicitud7.Envio<JsonEnviarCotizacion>(id, step, decision));
            };

            // Decision 1 and decision 2 are sent at the first approval step; decision 14 is sent
            // at the second approval step.
            JsonResponseBase aprobada = enviar(70205, "AU_Aprobacion_1", "1");
            JsonResponseBase rechazada = enviar(70206, "AU_Aprobacion_1", "2");
            JsonResponseBase devuelta = enviar(70207, "AU_Aprobacion_2", "14");

            Assert.Equal(new[] { "EXITOSO", "EXITOSO", "EXITOSO" }, new[] { aprobada.CodigoRespuesta, rechazada.CodigoRespuesta, devuelta.CodigoRespuesta });
            // Approval moves the incident on to AU_Informa and decision 14 sends it back to
            // AU_Cotiza. Etapa returns null for the rejection because that incident has no active
            // task left.
            Assert.Equal(new[] { "AU_Informa", null, "AU_Cotiza" }, new[] { aprobada, rechazada, devuelta }.Select(r => Solicitud7.Etapa(r.Incidente)));
            // Only the approval tries the e-mail to the debtor (here it cannot: the approval letter needs the site's
            // request, and this application has no approving analyst decision); the others say nothing about it.
            Assert.Equal(new[] { "Alerta: No se pudo enviar el correo de aprobación al deudor!" }, aprobada.Alertas);
            Assert.Empty(rechazada.Alertas);
            Assert.Empty(devuelta.Alertas);
            // The decision history, read under the next step, records the approval made at
            // AU_Aprobacion_1.
            Assert.Contains(new AprobacionAPIController().getDataModelDecision(70205, "AU_Informa").historialDecision,
                h => h.Etapas.DescripcionEtapa == "AU_Aprobacion_1" && h.Decision.Descripcion == "APROBAR");
        }

        [Fact]
        public void MotivosDeLaSolicitud_ListarAgregarAgregarListaActualizarYEliminar()
        {
            Solicitud7.Crear(70208);
            var api = new MotivosAPIController();
            // listar filters the reasons by application, step, the fixed value 2, the given state,
            // and "SOURCE".
            Func<int, List<MotivoSolicitud>> listar = estado => api.ObtenerMotivoSolicitud(70208, "AU_Aprobacion_1", 2, estado, "SOURCE");
            // Every reason built here starts in state 1 with the same origin step, user and
            // comment.
            Func<int, MotivoSolicitud> motivo = id => new MotivoSolicitud { IdSolicitud = 70208, IdMotivo = id, EtapaOrigen = "AU_Aprobacion_1", UsuarioOrigen = "PRENDARIO/admin", Estado = 1, Comentario = "REVISAR" };

            Assert.Contains(api.ObtenerMotivo(2), m => m.descripcion == "DATOS DEL SOLICITANTE POR CORREGIR");
            Assert.Equal("EXITOSO", api.InsertarMotivoSolicitud(motivo(3)));
            // Single fails if anything other than exactly one state-1 reason exists at this point.
            MotivoSolicitud primero = listar(1).Single();
            Assert.Equal("DOCUMENTACION INCOMPLETA", primero.Motivo.Descripcion);

            // A list is a new group (its first item only names the group, 0: new); the newest group is the one listed.
            Assert.Equal("EXITOSO", api.InsertarMotivoSolicitudLista(new List<MotivoSolicitud> { new MotivoSolicitud(), motivo(3), motivo(4) }));
            List<MotivoSolicitud> grupo = listar(1);
            // Only the two reasons of the new group are listed; the reason inserted on its own
            // earlier is no longer returned.
            Assert.Equal(new[] { 3, 4 }, grupo.Select(m => m.IdMotivo.Value));
            // The group's rows carry new ids, different from the earlier single reason's id.
            Assert.NotEqual(primero.IdMotivoSolicitud, grupo[0].IdMotivoSolicitud);

            // The update names only the group's first row, yet both reasons come back in state 2
            // with the new comment.
            Assert.Equal("EXITOSO", api.ActualizarMotivoSolicitud(new MotivoSolicitud { IdMotivoSolicitud = grupo[0].IdMotivoSolicitud, Estado = 2, Comentario = "CORREGIDO" }));
            Assert.Equal(new[] { "CORREGIDO", "CORREGIDO" }, listar(2).Select(m => m.Comentario));
            // Deleting the second row leaves only reason 3 in the group.
            Assert.Equal("EXITOSO", api.EliminarMotivoSolicitud(grupo[1]));
            Assert.Equal(new[] { 3 }, listar(2).Select(m => m.IdMotivo.Value));
        }
    }

    /// <summary>Applications of the approval tests (ids 70000-79999): a dollar quote and its debtor, with the incident's task.</summary>
    internal static class Solicitud7
    {
        /// <summary>
        /// Used both as the task's user and as the UserId of every Enviar payload.
        /// </summary>
        public const string Usuario = "PRENDARIO/admin";

        /// <summary>An application with its quote, debtor (net income 541200 colones and 1000 dollars), vehicle and,
        /// when asked, its approval data; all with the id given.</summary>
        public static void Crear(int id, bool datosAprobacion = false)
        {
            // Every row is added to one context and written by a single SaveChanges, so the whole
            // application is saved together.
            using (var db = new PrendarioContext())
            {
                // The quote carries the 520 instalment and the 541.37 exchange rate that the
                // instalment-to-income test depends on.
                db.Cotizacion.Add(new Cotizacion
                {
                    IdCotizacion = id, IdAgenciaVehiculo = 1, IdSubAgenciaVehiculo = 1, IdMarcaVehiculo = 1, IdEstiloVehiculo = 1, IdAnnoVehiculo = 1,
                    IdUsoVehiculo = 1, IdTipoVehiculo = 1, IdMoneda = 1, IdCampanna = 1, IdTipoGracia = 0, IdFuenteIngreso = "AEPR",
                    Identificacion = "01077" + id, PrimerNombre = "MARTA", PrimerApellido = "QUIROS", FeCotiza = DateTime.Today, EstadoCotiza = 1,
                    ValorVehiculo = 30000m, MontoPrima = 6000m, MontoPrestamo = 24000m, MontoDesembolso = 24000m, CuotaPrestamo = 520m,
                    TipoCambio = 541.37m, PeriodoMesesCredito = 60, PeriodoMesesGracia = 0
                });
                db.EjecutivoCotizacion.Add(new EjecutivoCotizacion { IdCotizacion = id, NombreEjecutivo = "EJECUTIVO DE VENTAS", LoginEjecutivo = "ejecutivo", Email = "ejecutivo@example.com" });
                db.Solicitud.Add(new Solicitud { IdSolicitud = id, Proceso = "PrestamoPrendario", IdCotizacion = id, ConCodeudor = false, ConFiador = false, IdSucursal = 1 });
                db.Cliente.Add(new Cliente
                {
                    IdCliente = id, Identificacion = "01077" + id, IdTipoIdentificacion = 1, PrimerNombre = "MARTA", SegundoNombre = "ELENA",
                    PrimerApellido = "QUIROS", SegundoApellido = "MORA", IdGenero = "F", IdEstadoCivil = "S", IdNacionalidad = 1, IdPaisNacimiento = 1,
                    FeNacimiento = new DateTime(1988, 5, 4), IdProfesion = "3", TipoCliente = "Nuevo"
                });
                db.Solicitante.Add(new Solicitante { IdSolicitud = id, IdCliente = id, IdTipoSolicitante = 1, EsPrincipal = true });
                db.EmailCliente.Add(new EmailCliente { IdEmail = 1, IdCliente = id, IdTipoEmail = 1, Email = "marta@example.com" });
                db.TelefonoCliente.Add(new TelefonoCliente { IdTelefono = 1, IdCliente = id, IdTipoTelefono = "DM", Telefono = "8888-7000" });
                db.DireccionCliente.Add(new DireccionCliente { IdDireccion = 1, IdCliente = id, IdTipoDireccion = "DM", IdProvincia = 1, IdCanton = 102, IdDistrito = 1, DirExacta = "DEL PARQUE 100 M NORTE" });
                db.InformacionLaboralCliente.Add(new InformacionLaboralCliente { IdInfoLaboral = id, IdCliente = id, IdFuenteIngreso = "AEPR", IdTipoEmpleador = 2, IdPuestoActual = "3", NombreEmpresa = "EMPRESA SA", FeIngreso = new DateTime(2015, 2, 1), EsEmpleoActual = true, Valido = true });
                // These net incomes, 541200 colones and 1000 dollars, are the denominator in the
                // instalment-to-income check.
                db.InformacionIngresosCliente.Add(new InformacionIngresosCliente { IdCliente = id, SalarioBrutoCol = 900000m, SalarioNetoCol = 541200m, SalarioBrutoDol = 1200m, SalarioNetoDol = 1000m });
                db.Garantia.Add(new Garantia { IdGarantia = id, IdSolicitud = id, Placa = "DEM-" + id, Chasis = "CH" + id, Motor = "MT" + id });
                // Left out unless asked, so one test can show that GuardarDatosDecision creates
                // the approval row itself.
                if (datosAprobacion)
                    db.DatosAprobacion.Add(new DatosAprobacion { IdDatosAprobacion = id, IdSolicitud = id, TipoAprobacionCaso = 0 });
                db.SaveChanges();
            }
        }

        /// <summary>What a step page sends to its Enviar, on a new task of the step (an incident not yet numbered).</summary>
        public static T Envio<T>(int id, string step, string decision) where T : JsonEnviarCotizacion, new()
        {
            // Begins a task at the step in the process folder and uses its TaskId. Incident 0
            // marks a new incident. IdSolicitud is then assigned through a cast to the base type,
            // so if T declares a property of the same name, the base one is still the one set.
            var e = new T
            {
                UserId = Usuario, TaskId = UltimusStore.Begin(UltimusStore.Folder, "PrestamoPrendario", step, Usuario).TaskId,
                Process = "PrestamoPrendario", Step = step, Incident = 0, IdDecision = decision, IdCotizacion = id
            };
            ((JsonEnviarCotizacion)e).IdSolicitud = id;
            return e;
        }

        /// <summary>The step of the incident's active task; null when the incident has ended.</summary>
        public static string Etapa(int incidente)
        {
            // SingleOrDefault throws if an incident has more than one active task, and returns
            // null once none is active.
            UltimusIncident activa = UltimusStore.Tasks(UltimusStore.Folder).SingleOrDefault(t => t.Incident == incidente && t.Status == UltimusStore.Active);
            return activa == null ? null : activa.Step;
        }
    }
}
