/*
 * Tests the signature stage (AU_Firma_Doc) and the liquidation stage (AU_Liquidacion) of a
 * vehicle-loan application, driving the controllers directly over data built by
 * ExpedienteOperacion. Each test seeds its own application number (91100, 91200, 91300), so its
 * rows and BPM tasks stay apart from the other tests in the shared "db" collection. The two
 * helpers build the signature-page message and bring an application past operation creation. The
 * liquidation tests run in a fixed order: create the operation, refresh its dates, sign, then
 * liquidate. The outcome of liquidation depends on the decision taken at signature.
 */
using System.Linq;
using System.Text;
using Ultimus.Interfaces.UltimusRules;
using Ultimus.StandIn;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFAttachmentService;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>The signature (signed pledge, signature data, courier slips, Enviar), and the liquidation
    /// (insurances registered and the operation liquidated in core banking, the incident ended).</summary>
    [Collection("db")]
    public class FirmaLiquidacionTests : ExpedienteOperacion.EnSitio
    {
        // What the signature page sends (as JSON: only JsonEnviarInforma's own IdSolicitud is set).
        private static JsonEnviarInforma EnvioFirma(int id, string tarea, int incidente, string decision)
        {
            // The same id fills both the application and the quote, because ExpedienteOperacion
            // seeds them under one number.
            return new JsonEnviarInforma { UserId = ExpedienteOperacion.Usuario, TaskId = tarea, Process = ExpedienteOperacion.Proceso, Step = "AU_Firma_Doc", Incident = incidente, IdDecision = decision, IdSolicitud = id, IdCotizacion = id };
        }

        // An application whose operation was created at AU_Crear_Oper; the incident is then at AU_Firma_Doc.
        private static int Creada(int id)
        {
            // Seeds the application with a co-debtor and a stepped rate, so that creating the
            // operation has those to post.
            ExpedienteOperacion.Crear(id, codeudor: true, escalonada: true);
            ExpedienteOperacion.Datos(id);
            string tarea = ExpedienteOperacion.Tarea("AU_Crear_Oper");
            // Decision "1" sends the operation-creation task; incident 0 is passed, and the
            // incident is read back from the response.
            JsonResponseBase r = new CreaOperacionAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarCreaOperacion>(id, id, tarea, "AU_Crear_Oper", 0, "1"));
            // The response description is the assertion message, so a failing run shows why core
            // banking refused.
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            return r.Incidente;
        }

        [Fact]
        public void Firma_PrendaFirmadaDatosBoletasYEnvio()
        {
            ExpedienteOperacion.Crear(91100, codeudor: false, escalonada: false);
            ExpedienteOperacion.Datos(91100);
            var api = new FirmaDocumentosAPIController();

            using (var adjuntos = new AttachmentServiceClient())
            {
                adjuntos.DeleteFile(ExpedienteOperacion.Proceso, "91100/PrendaFirmada", "prenda-firmada.pdf");   // left by an earlier run
                // The check must be false once the file is gone, so that the later true result
                // comes from this upload alone.
                Assert.False(api.AdjuntoPrendaFirmada(ExpedienteOperacion.Proceso, 91100));
                Assert.True(adjuntos.UploadFile(ExpedienteOperacion.Proceso, "91100/PrendaFirmada", "prenda-firmada.pdf", Encoding.UTF8.GetBytes("prenda")));
            }
            Assert.True(api.AdjuntoPrendaFirmada(ExpedienteOperacion.Proceso, 91100));

            // Only the "S" flags are checked below; the "N" flags are their counterparts on the
            // same form.
            Assert.Equal("EXITOSO", api.GuardarDatos(new DataFaseII { IdSolicitud = 91100, ClienteFirmo = "S", ClienteNoFirmo = "N", CumpleCondiciones = "S", NoCumpleCondiciones = "N" }).CodigoRespuesta);
            Assert.Equal(new[] { "S", "S" }, new[] { ExpedienteOperacion.DatosFaseII(91100).ClienteFirmo, ExpedienteOperacion.DatosFaseII(91100).CumpleCondiciones });

            var boleta = new JsonGenerarBoletaRequest { UserId = "admin", ClientName = "ANA CASTRO" };
            JsonGenerarBoletaResponse numeros = api.ObtenerNumeroBoleta(boleta);
            Assert.Equal("EXITOSO", numeros.CodigoRespuesta);
            // The two courier-slip numbers are taken together: the disbursement slip is always one
            // past the insurance slip.
            Assert.Equal(numeros.NumeroBoletaSeguros + 1, numeros.NumeroBoletaOperacionesDesembolso);
            JsonGenerarBoletaResponse boletas = api.ObtenerBoleta(boleta);
            Assert.Contains("usuremitente=admin", boletas.UrlBoletaSeguros);
            Assert.Contains("ANA CASTRO", boletas.UrlBoletaOperacionesDesembolso);

            string tarea = ExpedienteOperacion.Tarea("AU_Firma_Doc");
            // Incident 0 is passed here as well, so the incident asserted on the next line is the
            // one the controller returns.
            JsonResponseBase r = api.Enviar(EnvioFirma(91100, tarea, 0, "10"));
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            Assert.Equal("AU_Liquidacion", ExpedienteOperacion.Activa(r.Incidente).Step);
            using (var db = new PrendarioContext())
                Assert.Equal(10, db.HistorialDecision.Single(h => h.IdSolicitud == 91100 && h.IdEtapa == 9).IdDecision);
        }

        [Fact]
        public void Liquidacion_DespuesDeCrearLaOperacion_TerminaElIncidente()
        {
            int incidente = Creada(91200);
            // TaskStatus 1 refreshes the operation before signature; the regeneration date it
            // returns must equal the one stored in DataFaseII.
            JsonActualizarOperacionResponse fechas = new GlobalAPIController().ActualizarOperacion(new JsonActualizarOperacionRequest { IdSolicitud = 91200, TaskStatus = 1, ProcessName = ExpedienteOperacion.Proceso, UserId = "admin" });
            Assert.True(fechas.CodigoRespuesta == "EXITOSO", fechas.DescripcionRespuesta);
            Assert.Equal(fechas.FechaRegeneracion, ExpedienteOperacion.DatosFaseII(91200).FechaRegeneracion);

            // Decision 10 at signature moves the incident on to AU_Liquidacion, the precondition
            // for the liquidation below.
            JsonResponseBase firma = new FirmaDocumentosAPIController().Enviar(EnvioFirma(91200, ExpedienteOperacion.Activa(incidente).TaskId, incidente, "10"));
            Assert.Equal("EXITOSO", firma.CodigoRespuesta);

            UltimusIncident tarea = ExpedienteOperacion.Activa(incidente);
            Assert.Equal("AU_Liquidacion", tarea.Step);
            JsonResponseBase r = new LiquidacionAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarLiquidacion>(91200, 91200, tarea.TaskId, "AU_Liquidacion", incidente, "11"));
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            // After decision 11 the incident has no active task left, meaning the process ended.
            Assert.Null(ExpedienteOperacion.Activa(incidente));
        }

        [Fact]
        public void Liquidacion_DeUnaOperacionAnuladaEnLaFirma_NoTerminaElIncidente()
        {
            int incidente = Creada(91300);
            Assert.Equal("EXITOSO", new GlobalAPIController().ActualizarOperacion(new JsonActualizarOperacionRequest { IdSolicitud = 91300, TaskStatus = 1, ProcessName = ExpedienteOperacion.Proceso, UserId = "admin" }).CodigoRespuesta);

            // Sent back to AU_Informa from the signature: the operation is cancelled in core banking.
            JsonResponseBase firma = new FirmaDocumentosAPIController().Enviar(EnvioFirma(91300, ExpedienteOperacion.Activa(incidente).TaskId, incidente, "7"));
            // Decision 7 is accepted at signature even though it cancels the operation.
            Assert.Equal("EXITOSO", firma.CodigoRespuesta);
            Assert.Equal("AU_Informa", ExpedienteOperacion.Activa(incidente).Step);

            // The liquidation task is looked up by step name, because the incident itself now sits
            // at AU_Informa.
            string tarea = ExpedienteOperacion.Tarea("AU_Liquidacion");
            JsonResponseBase r = new LiquidacionAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarLiquidacion>(91300, 91300, tarea, "AU_Liquidacion", incidente, "11"));
            Assert.Equal("ERROR", r.CodigoRespuesta);
            // A refused liquidation must leave its BPM task Active, so the task is not lost.
            Assert.Equal(UltimusStore.Active, UltimusStore.Tasks(UltimusStore.Folder).Single(t => t.TaskId == tarea).Status);
        }
    }
}
