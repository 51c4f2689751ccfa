/*
 * Tests the insurance step of an application through SegurosAPIController, and the beneficiary
 * actions of BeneficiarioAPIController and ModificacionEnCaratulaAPIController. Each test builds
 * its application with Expediente.Crear under its own id in the 802xx range. It then reads what
 * the controller returns, saves changes and reads again to confirm they were stored. Beneficiaries
 * are checked for insert, list and delete, and for the rule that their percentages on one
 * insurance line may not pass 100.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>The insurance data of an application (vehicle, insurance lines with insurer, agent and amount,
    /// amounts) and its beneficiaries. Applications from <see cref="Expediente"/>.</summary>
    [Collection("db")]
    public class SegurosTests
    {
        [Fact]
        public void TheInsuranceStepReadsAndSavesTheVehicleTheLinesAndTheAmounts()
        {
            Expediente.Crear(80200, 0, new[] { 80001, 80004 }, Expediente.Fija(8.5m));
            var api = new SegurosAPIController();

            var modelo = api.getDataModel(80200, "AU_Seguros");
            Assert.Equal("EXITOSO", modelo.CodigoRespuesta);
            Assert.Equal("ABC123", modelo.Solicitud.Garantia.Single().Placa);
            Assert.Equal(new[] { "INS", "MAPFRE" }, modelo.DatosCotizacion.Single().SegurosCotizacion.Select(s => s.RubroSeguro.Aseguradora.Descripcion).OrderBy(a => a));
            Assert.Contains("Tasa fija de 8.50%", modelo.DatosCotizacion.Single().EnunciadoCondiciones);

            var garantia = modelo.Solicitud.Garantia.Single();
            garantia.Placa = "XYZ789";
            garantia.Color = "ROJO";
            garantia.ConductorHabitual_IdTipoIdentificacion = 0;
            var respuesta = api.GuardarDatos(new JsonSolicitud
            {
                IdCotizacion = 85200,
                Solicitud = new Solicitud { IdSolicitud = 80200, Garantia = new List<Garantia> { garantia }, Cotizacion = new Cotizacion { MontoPrestamo = 12500000m, MontoDesembolso = 12200000m, MontoTraspaso = 55000m, TipoCambio = 531m } },
                SegurosCotizacion = new List<SegurosCotizacion>
                {
                    new SegurosCotizacion { IdRubroSeguro = 80005, IdAgenteSeguro = 80004, Monto = 16000m },
                    new SegurosCotizacion { IdRubroSeguro = 80004, IdAgenteSeguro = 80002, Monto = 47000m }
                }
            });

            Assert.Equal("EXITOSO", respuesta.CodigoRespuesta);
            // Reading the model again confirms the plate, the loan amount and the lines were
            // stored, not merely echoed.
            var guardado = api.getDataModel(80200, "AU_Seguros");
            Assert.Equal("XYZ789", guardado.Solicitud.Garantia.Single().Placa);
            Assert.Equal(12500000m, guardado.DatosCotizacion.Single().MontoPrestamo);
            var lineas = guardado.DatosCotizacion.Single().SegurosCotizacion.OrderBy(s => s.IdRubroSeguro).ToList();
            Assert.Equal(new[] { "MAPFRE", "DS" }, lineas.Select(s => s.RubroSeguro.Aseguradora.Descripcion));
            Assert.Equal(new[] { "LAURA MORA MAPFRE", "PEDRO ROJAS DS" }, lineas.Select(s => s.AgenteSeguro.NombreCompleto));
            Assert.Equal(new decimal?[] { 47000m, 16000m }, lineas.Select(s => s.Monto));
        }

        [Fact]
        public void BeneficiariesAreListedAddedAndDeleted()
        {
            Expediente.Crear(80210, 0, new[] { 80001 });
            var api = new BeneficiarioAPIController();

            // Two beneficiaries at 60 and 40 fill the line to exactly 100 percent.
            Assert.Equal("EXITOSO", api.InsertarBeneficiarioSeguroSolicitud(Beneficiario(80210, "LUIS CASTRO VEGA", 60)));
            Assert.Equal("EXITOSO", api.InsertarBeneficiarioSeguroSolicitud(Beneficiario(80210, "MARIA CASTRO VEGA", 40)));
            var lista = api.ObtenerBeneficiarioSeguroSolicitud(80210);
            Assert.Equal(new[] { "LUIS CASTRO VEGA", "MARIA CASTRO VEGA" }, lista.Select(b => b.NombreCompleto).OrderBy(n => n));
            Assert.All(lista, b => Assert.Equal("VIDA INS", b.RubroSeguro.Descripcion));

            // Deletion is given the object as it was listed, not a newly built one.
            Assert.Equal("EXITOSO", api.EliminarBeneficiarioSeguroSolicitud(lista.First(b => b.NombreCompleto == "LUIS CASTRO VEGA")));

            Assert.Equal(new[] { "MARIA CASTRO VEGA" }, api.ObtenerBeneficiarioSeguroSolicitud(80210).Select(b => b.NombreCompleto));
        }

        [Fact]
        public void TheCoverChangeStepListsAddsAndDeletesBeneficiaries()
        {
            Expediente.Crear(80220, 0, new[] { 80001 });
            var api = new ModificacionEnCaratulaAPIController();

            // A single beneficiary at 100 percent is accepted in the cover-change step as well.
            Assert.Equal("EXITOSO", api.InsertarBeneficiarioSeguroSolicitud(Beneficiario(80220, "LUIS CASTRO VEGA", 100)));
            var agregado = api.ObtenerBeneficiarioSeguroSolicitud(80220).Single();
            Assert.Equal("LUIS CASTRO VEGA", agregado.NombreCompleto);

            Assert.Equal("EXITOSO", api.EliminarBeneficiarioSeguroSolicitud(agregado));

            Assert.Empty(api.ObtenerBeneficiarioSeguroSolicitud(80220));
        }

        [Fact]
        public void ABeneficiaryThatWouldTakeTheTotalPastAHundredPercentIsRefused()
        {
            Expediente.Crear(80230, 0, new[] { 80005 });
            var api = new BeneficiarioAPIController();
            var primero = Beneficiario(80230, "LUIS CASTRO VEGA", 70);
            primero.IdRubroSeguro = 80005;
            Assert.Equal("EXITOSO", api.InsertarBeneficiarioSeguroSolicitud(primero));

            var segundo = Beneficiario(80230, "MARIA CASTRO VEGA", 30.01m);
            segundo.IdRubroSeguro = 80005;
            // 70 + 30.01 = 100.01, which passes 100, so the insert returns the warning text
            // instead of EXITOSO and only the first beneficiary stays.
            string respuesta = api.InsertarBeneficiarioSeguroSolicitud(segundo);

            Assert.StartsWith("Estimado usuario el porcentaje supera la distribución del 100%", respuesta);
            Assert.Single(api.ObtenerBeneficiarioSeguroSolicitud(80230));
        }

        private static BeneficiarioSeguro Beneficiario(int solicitud, string nombre, decimal porcentaje)
        {
            return new BeneficiarioSeguro { IdSolicitud = solicitud, IdRubroSeguro = 80001, IdTipoIdentificacion = 1, Identificacion = "0202220333", NombreCompleto = nombre, Porcentaje = porcentaje, Parentesco = "HERMANO" };
        }
    }
}
