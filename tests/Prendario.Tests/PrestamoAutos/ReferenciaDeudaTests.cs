using System.Linq;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>The applicant's debt references: current and historical situations, scores, the debts with the bank
    /// and the credit bureau (CIC) and their evaluation, with the catalogues of the forms.</summary>
    [Collection("db")]
    public class ReferenciaDeudaTests
    {
        private const string Colones = "N - COLONES O UNIDADES DE DESARROLLO", Dolares = "E - DIVISA EXTRANJERA";

        private static void Deuda(int cliente, string moneda, string cuota)
        {
            Assert.Equal("EXITOSO", new ReferenciaDeudaAPIController().GuardarSituacionActual(new SituacionActual
            {
                IdSolicitud = cliente, IdCliente = cliente, IdOperacion = "OP-" + cuota, Moneda = moneda, CuotasEquivalente = cuota, EsDeudor = true
            }).CodigoRespuesta);
        }

        [Fact]
        public void Referencias_SituacionesPuntajesYDeudasDelCic()
        {
            Solicitud6.Crear(60301, "0101110222");
            Solicitud6.Cliente(60301, "0101110222", 60301);
            var api = new ReferenciaDeudaAPIController();

            // The catalogues of the forms; the currency is kept by its description.
            Assert.Equal(new[] { Colones, Dolares }, api.ObtenerMoneda().Select(c => c.descripcion));
            Assert.Equal(new[] { "ph1", "ph2", "ph3" }, api.ObtenerComportamientoPagoHistorico().Select(c => c.codigo));
            Assert.Equal(7, api.ObtenerTipoOperacion().Count);

            // A current situation saved, changed, read and deleted; a historical one saved and listed.
            Deuda(60301, Colones, "150000");
            SituacionActual actual = api.ListarSituacionActual(60301, 60301).Single();
            actual.Saldo = "2500000";
            Assert.Equal("EXITOSO", api.GuardarSituacionActual(actual).CodigoRespuesta);
            Assert.Equal("2500000", api.ObtenerSituacionActual(actual.IdSituacionActual).Saldo);
            Assert.True(api.EliminarSituacionActual(actual.IdSituacionActual));
            Assert.Empty(api.ListarSituacionActual(60301, 60301));
            Assert.Equal("EXITOSO", api.GuardarSituacionHistorica(new SituacionHistorica { IdSolicitud = 60301, IdCliente = 60301, IdOperacion = "OP-H", Ponderador = "1.5" }).CodigoRespuesta);
            Assert.Equal(new[] { "OP-H 1.5" }, api.ListarSituacionHistorica(60301, 60301).Select(s => s.IdOperacion + " " + s.Ponderador));

            // The scores are kept on the client.
            Assert.Equal("EXITOSO", api.GuardarPuntajes(new Cliente { IdCliente = 60301, CICPuntajeFinal = 1.75m, IdComportamientoPagoHistorico = "ph2" }).CodigoRespuesta);
            Cliente cliente = api.ObtenerDataClienteReferenciaDeudas(60301, 60301);
            Assert.Equal(new object[] { 1.75m, "NIVEL 2" }, new object[] { cliente.CICPuntajeFinal, cliente.ComportamientoPagoHistorico.Descripcion });

            // The bureau's update date is kept on the client; lawsuits make the evaluation unfavourable.
            JsonObtenerDeudasClienteResponse cic = api.ObtenerDeudasCIC(60301, "0101110222", 0, Solicitud6.Proceso, 60301);
            Assert.True(cic.CodigoRespuesta == "EXITOSO", cic.DescripcionRespuesta);
            using (var db = new PrendarioContext())
                Assert.Equal(cic.FechaActualizacionCIC, db.Cliente.Find(60301).CICFeActualizacion);
            Assert.Equal("2", api.EvaluarDeudasCIC(60301, "0101110222", 0, Solicitud6.Proceso, 60301, "1", "S", "N").ResultadoEvaluacionCIC);
        }

        [Fact]
        public void EvaluacionDeDeudas_ConYSinDatosDelBuro()
        {
            // With bureau data: instalments of 150000 colones and 200 dollars; without: none at all.
            Solicitud6.Cliente(60311, "0106660311", 60311);
            Solicitud6.Cliente(60312, "0106660312", 60312);
            Deuda(60311, Colones, "150000");
            Deuda(60311, Dolares, "200");
            var api = new ReferenciaDeudaAPIController();

            JsonObtenerDeudasClienteResponse enColones = api.ObtenerDeudasCliente(60311, 60311, 0, 500m, false);
            Assert.Equal(new[] { 150000d, 200d, 250000d, 500d },
                new[] { enColones.TotalDeudasColones, enColones.TotalDeudasDolares, enColones.TotalDeudas, api.ObtenerDeudasCliente(60311, 60311, 1, 500m, false).TotalDeudas });
            Assert.Equal(0d, api.ObtenerDeudasCliente(60312, 60312, 0, 500m, false).TotalDeudas);
            // A currency other than colones or dollars is an error.
            Assert.Equal("ERROR", api.ObtenerDeudasCliente(60311, 60311, 2, 500m, false).CodigoRespuesta);

            // A client the bureau does not know: no debts to refinance, and a favourable evaluation with no lawsuits or
            // bad references; with them it is unfavourable.
            JsonObtenerDeudasClienteResponse cic = api.ObtenerDeudasCIC(60312, "0106660312", 0, Solicitud6.Proceso, 60312);
            Assert.Equal(new object[] { "EXITOSO", null }, new object[] { cic.CodigoRespuesta, cic.DeudasRefinanciarXmlCIC });
            Assert.Equal("1", api.EvaluarDeudasCIC(60312, "0106660312", 0, Solicitud6.Proceso, 60312, "1", "N", "N").ResultadoEvaluacionCIC);
            Assert.Equal("2", api.EvaluarDeudasCIC(60312, "0106660312", 0, Solicitud6.Proceso, 60312, "1", "N", "S").ResultadoEvaluacionCIC);
        }

        [Fact]
        public void Guardar_SinIdDelClienteEsErrorYNoGuardaNada()
        {
            var api = new ReferenciaDeudaAPIController();
            BaseJsonMetadata puntajes = api.GuardarPuntajes(new Cliente { CICPuntajeFinal = 1m });
            JsonGuardarParticipanteResponse actual = api.GuardarSituacionActual(new SituacionActual { IdSolicitud = 60321, IdOperacion = "OP-X" }),
                historica = api.GuardarSituacionHistorica(new SituacionHistorica { IdSolicitud = 60321, IdOperacion = "OP-X" });
            Assert.Equal(new[] { "ERROR Falta el id del cliente", "ERROR Falta el id del deudor", "ERROR Falta el id del deudor" }, new[] {
                puntajes.CodigoRespuesta + " " + puntajes.DescripcionRespuesta, actual.CodigoRespuesta + " " + actual.DescripcionRespuesta,
                historica.CodigoRespuesta + " " + historica.DescripcionRespuesta });
            using (var db = new PrendarioContext())
                Assert.Equal(0, db.SituacionActual.Count(s => s.IdSolicitud == 60321) + db.SituacionHistorica.Count(s => s.IdSolicitud == 60321));
        }
    }
}
