/*
 * Drives one application through the whole auto-loan process, from the saved quote to the
 * liquidation, calling the same API controllers the pages use. Floor rows at id 99000 are inserted
 * first so the ids the application assigns land above them. The quote step saves the application,
 * quote, debtor and job. Its Enviar returns the incident number that every later step passes along
 * with the active task id, which is re-read after each Enviar because each step gets a new task.
 * Each step's response must be EXITOSO, and the incident must then stand at the expected next
 * step, until no active task remains.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFAttachmentService;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>
    /// One incident from the quote to the liquidation over the BPM stand-in, step by step through the API actions the
    /// pages call; after each Enviar the incident's task has moved to the next step.
    /// </summary>
    [Collection("db")]
    public class RecorridoCompletoTests : ExpedienteOperacion.EnSitio
    {
        [Fact]
        public void DeLaCotizacionALaLiquidacion()
        {
            // The rows this walk creates are numbered by the app (highest id + 1): a floor row of each keeps them in 99001-99999.
            ExpedienteOperacion.Sql("INSERT INTO Cotizacion (IdCotizacion, IdAgenciaVehiculo, IdUsoVehiculo, IdTipoGracia, FeCotiza, EstadoCotiza, IngresoMinReqCol, IngresoMInReqDol, AplicaCompraTasa, " +
                "EsSeguroVidaManual, EsSeguroDesempleoManual, EsSeguroAutoManual) VALUES (99000, 1, 1, 0, @p0, 0, 0, 0, 0, 0, 0, 0)", new DateTime(2025, 1, 1));
            ExpedienteOperacion.Sql("INSERT INTO Solicitud (IdSolicitud, IdCotizacion) VALUES (99000, 99000)");
            ExpedienteOperacion.Sql("INSERT INTO Cliente (IdCliente) VALUES (99000)");
            ExpedienteOperacion.Sql("INSERT INTO Garantia (IdGarantia, IdSolicitud) VALUES (99000, 99000)");
            ExpedienteOperacion.Sql("INSERT INTO CondicionesTasaCotizacion (IdCondicionesTasaCotizacion, IdCotizacion) VALUES (99000, 99000)");
            ExpedienteOperacion.Sql("INSERT INTO InformacionLaboralCliente (IdInfoLaboral, IdCliente, IdTipoEmpleador, EsEmpleoActual) VALUES (99000, 99000, 2, 0)");
            ExpedienteOperacion.Catalogos();

            // AU_Cotiza: the quote as the page saves it once quoted (20 000 dollars over 60 months, two variable rate
            // periods, the auto insurance), the debtor and his job; Enviar numbers the incident.
            string tarea = ExpedienteOperacion.Tarea("AU_Cotiza");
            // The amounts agree with each other. A 24000 vehicle less a 4000 down payment leaves
            // the 20000 loan, and 4000/24000 is the 16.67 % of PorcPrima. The 1 % commission on
            // 20000 is 200, and the two rate periods of 24 and 36 months add up to the 60-month
            // term.
            JsonResponseBase cotizacion = new CotizacionAPIController().GuardarDatosCotizacion(new JsonDatosCotizacion
            {
                Process = ExpedienteOperacion.Proceso, IdSucursal = 1, IdAgenciaVehiculo = 1, IdSubAgenciaVehiculo = 1, IdMarcaVehiculo = 90000, IdEstiloVehiculo = 90000,
                IdUsoVehiculo = 1, IdTipoVehiculo = 1, IdAnnoVehiculo = 1, IdMoneda = 1, IdCampanna = 1, IdTipoGracia = 0, EsColaborador = false, TipoCambio = 537.25m,
                ValorVehiculo = 24000, MontoPrima = 4000, PorcPrima = 16.67m, PorcComision = 1, MontoComision = 200, MontoTraspaso = 0, MontoConstitucionPrenda = 100,
                MontoPrestamo = 20000, CuotaPrestamo = 430, PeriodoMesesCredito = 60, PeriodoMesesGracia = 0,
                IdTipoIdentificacion = 1, Identificacion = "0101110222", PrimerNombre = "ANA", PrimerApellido = "CASTRO", IdFuenteIngreso = "AEPR", Email = "ana@example.com",
                EjecutivoCotizacion = new EjecutivoCotizacion { NombreEjecutivo = "JUAN PEREZ SOLIS", CodOficial = "101", LoginEjecutivo = "ejecutivo", Email = "ejecutivo@example.com" },
                CondicionesTasaCotizacion = new List<CondicionesTasaCotizacion>
                {
                    new CondicionesTasaCotizacion { Periodo = 1, IdTipoTasa = 2, IdTipoTasaReferencia = 1, TasaReferencia = 6, Spread = 4, TasaMinima = 8, PlazoMeses = 24, IdPeriodoReajuste = "S" },
                    new CondicionesTasaCotizacion { Periodo = 2, IdTipoTasa = 2, IdTipoTasaReferencia = 1, TasaReferencia = 6, Spread = 5, TasaMinima = 9, PlazoMeses = 36, IdPeriodoReajuste = "S" }
                },
                SegurosCotizacion = new List<SegurosCotizacion> { new SegurosCotizacion { IdRubroSeguro = 90003, Monto = 80, RubroSeguro = new RubroSeguro { IdRubroSeguro = 90003, IdAseguradora = 2, IdTipoRubroSeguro = 3 } } },
                Garantia = new Garantia { Placa = "ABC123", Chasis = "CH123", Motor = "MO123", Color = "BLANCO", Capacidad = 5, Cilindrada = 1600 }
            });
            Assert.True(cotizacion.CodigoRespuesta == "EXITOSO", cotizacion.DescripcionRespuesta);
            // Every later call identifies the file by these two ids taken from the save response.
            int sol = cotizacion.IdSolicitud, cot = cotizacion.IdCotizacion;
            // The shipped setting AplicaIntegracionConCartera is False; the walk runs with core banking (its stand-in).
            ExpedienteOperacion.Sql("UPDATE Solicitud SET AplicaIntegracionConCartera = 1 WHERE IdSolicitud = @p0", sol);

            // The debtor uses the same identification as the quote, and the response's IdCliente
            // is the one the job record below must carry.
            JsonGuardarParticipanteResponse deudor = new SolicitanteAPIController().GuardarParticipante(new JsonParticipante
            {
                idSolicitud = sol, TipoParticipante = 0, TipoPersona = 1, ente = "5001", idTipoIdentificacion = 1, identificacion = "0101110222",
                primerNombre = "ANA", segundoNombre = "LUCIA", primerApellido = "CASTRO", segundoApellido = "VEGA", fechaNacimiento = new DateTime(1985, 3, 15),
                idSexo = "F", idEstadoCivil = "C", idNacionalidad = 1, idPaisNacimiento = 1, idProfesion = "3", idNivelEducacion = 5, idCondicionVivienda = 1, residente = true,
                idProvincia = 1, idCanton = 1, idDistrito = 1, direccionExacta = "SAN JOSE", secuencialDireccion = 1,
                correoElectronico = "ana@example.com", secuencialCorreoElectronico = 1, telefonoResidencial = "22223333", telefonoCelular = "88887777"
            });
            Assert.True(deudor.CodigoRespuesta == "EXITOSO", deudor.DescripcionRespuesta);
            JsonInfoLaboralDetalle laboral = new InfoLaboralAPIController().GuardarInfoLaboralDetalle(new JsonInfoLaboralDetalle
            {
                InformacionLaboralCliente = new InformacionLaboralCliente { IdCliente = deudor.IdCliente, IdFuenteIngreso = "AEPR", IdTipoEmpleador = 2, IdPuestoActual = "3", NombreEmpresa = "EMPRESA S.A.", FeIngreso = new DateTime(2015, 1, 5), EsEmpleoActual = true, Valido = true },
                InformacionIngresosCliente = new InformacionIngresosCliente { IdCliente = deudor.IdCliente, SalarioBrutoCol = 1250000, SalarioNetoCol = 1100000 }
            });
            Assert.True(laboral.CodigoRespuesta == "EXITOSO", laboral.DescripcionRespuesta);

            // Incident 0 is passed because none exists yet, and the new number comes back in
            // r.Incidente.
            JsonResponseBase r = new GlobalAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarCotizacion>(sol, cot, tarea, "AU_Cotiza", 0, "1"));
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            int incidente = r.Incidente;
            // Both lambdas query the active task afresh on each call, so after every Enviar they
            // report the new step and the task id the next Enviar must send.
            Func<string> paso = () => ExpedienteOperacion.Activa(incidente).Step;
            Func<string> tareaActiva = () => ExpedienteOperacion.Activa(incidente).TaskId;
            // The quote's Enviar leaves the incident at the first approval.
            Assert.Equal("AU_Aprobacion_1", paso());

            // AU_Aprobacion_1 approves; AU_Informa sends it to insurance; AU_Seguros and the cover-sheet approval pass it on.
            r = new AprobacionAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarCotizacion>(sol, cot, tareaActiva(), "AU_Aprobacion_1", incidente, "1"));
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            Assert.Equal("AU_Informa", paso());
            // Informa takes its own request type, filled field by field instead of through Envio,
            // with the quote's 537.25 exchange rate and a client type.
            r = new InformaAPIController().Enviar(new JsonEnviarInforma { UserId = ExpedienteOperacion.Usuario, TaskId = tareaActiva(), Process = ExpedienteOperacion.Proceso, Step = "AU_Informa", Incident = incidente, IdDecision = "6", IdSolicitud = sol, IdCotizacion = cot, TipoCambio = 537.25m, TipoCliente = 1 });
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            Assert.Equal("AU_Seguros", paso());
            // AU_Seguros and the cover-sheet approval both go through the generic
            // GlobalAPIController.Enviar with decision 1, like the quote step.
            r = new GlobalAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarCotizacion>(sol, cot, tareaActiva(), "AU_Seguros", incidente, "1"));
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            Assert.Equal("AU_Vb_Aprob_Caratula", paso());
            r = new GlobalAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarCotizacion>(sol, cot, tareaActiva(), "AU_Vb_Aprob_Caratula", incidente, "1"));
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            Assert.Equal("AU_Crear_Oper", paso());

            // AU_Crear_Oper: the operation data, the disbursement of what is pending (it must balance), Enviar creates the operation.
            ExpedienteOperacion.Datos(sol);
            var operacion = new CreaOperacionAPIController();
            // The whole pending amount goes into one disbursement, so the balance check that
            // follows finds nothing left unassigned.
            decimal pendiente = operacion.ObtenerFormaDesembolso(sol).MontoPendiente;
            Assert.Equal("EXITOSO", operacion.GuardarFormaDesembolso(new FormaDesembolso { IdSolicitud = sol, IdSucursal = 1, FormaDesembolso1 = "CKDOL", IdCuentaAgencia = 6, Beneficiario = "AUTOS DEL CENTRO", Monto = pendiente }).CodigoRespuesta);
            Assert.Equal("EXITOSO", operacion.ValidarCuadreFormasDesembolso(new FormaDesembolso { IdSolicitud = sol }).CodigoRespuesta);
            // The creation step's Enviar takes the JsonEnviarCreaOperacion form of the request
            // built by Envio.
            r = operacion.Enviar(ExpedienteOperacion.Envio<JsonEnviarCreaOperacion>(sol, cot, tareaActiva(), "AU_Crear_Oper", incidente, "1"));
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            Assert.Equal("AU_Firma_Doc", paso());
            // Once the operation is created, the phase II data must hold its operation number.
            Assert.False(string.IsNullOrEmpty(ExpedienteOperacion.DatosFaseII(sol).NoOperacion));

            // AU_Firma_Doc: the signed pledge attached, the operation's dates regenerated, Enviar to the liquidation.
            using (var adjuntos = new AttachmentServiceClient())
                adjuntos.UploadFile(ExpedienteOperacion.Proceso, sol + "/PrendaFirmada", "prenda-firmada.pdf", Encoding.UTF8.GetBytes("prenda"));
            var firma = new FirmaDocumentosAPIController();
            // The check looks for the signed pledge uploaded just above under the application's
            // PrendaFirmada folder, so the upload has to come first.
            Assert.True(firma.AdjuntoPrendaFirmada(ExpedienteOperacion.Proceso, sol));
            Assert.Equal("EXITOSO", new GlobalAPIController().ActualizarOperacion(new JsonActualizarOperacionRequest { IdSolicitud = sol, TaskStatus = 1, ProcessName = ExpedienteOperacion.Proceso, UserId = "admin" }).CodigoRespuesta);
            // The signing step's Enviar also takes a JsonEnviarInforma, here without the exchange
            // rate or client type.
            r = firma.Enviar(new JsonEnviarInforma { UserId = ExpedienteOperacion.Usuario, TaskId = tareaActiva(), Process = ExpedienteOperacion.Proceso, Step = "AU_Firma_Doc", Incident = incidente, IdDecision = "10", IdSolicitud = sol, IdCotizacion = cot });
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            Assert.Equal("AU_Liquidacion", paso());

            // AU_Liquidacion: the insurances registered and the operation liquidated; the incident ends.
            r = new LiquidacionAPIController().Enviar(ExpedienteOperacion.Envio<JsonEnviarLiquidacion>(sol, cot, tareaActiva(), "AU_Liquidacion", incidente, "11"));
            // Liquidation is sent through its own controller and request type with decision 11.
            Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
            // Activa returns null once the incident has no active task, which marks the end of the
            // walk.
            Assert.Null(ExpedienteOperacion.Activa(incidente));
        }
    }
}
