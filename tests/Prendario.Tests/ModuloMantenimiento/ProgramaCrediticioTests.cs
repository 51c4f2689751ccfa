/*
 * Tests the credit-programme controller's child tables: conditions under a programme, and rates
 * under a condition. Each goes through insert, read back, edit, state toggle and a second read.
 * The lookup lists return codigo/descripcion pairs as strings. They are parsed into the int keys
 * the entities need, taking the first row of each list. The second fact checks that these lists
 * offer only active rows and filter by the text given.
 */
using System.Linq;
using Xunit;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace Prendario.Tests.ModuloMantenimiento
{
    /// <summary>A programme's conditions and each condition's rates, with the lists their forms pick from.</summary>
    [Collection("db")]
    public class ProgramaCrediticioTests
    {
        [Fact]
        public void AProgrammeGetsConditionsAndAConditionGetsRates()
        {
            var api = new ProgramaCrediticioAPIController();
            Assert.Equal("EXITOSO", api.InsertarItemProgramaCrediticio(new ProgramaCrediticio { Descripcion = "PROGRAMA CON CONDICIONES" }));
            int programa = api.ObtenerItemsProgramaCrediticio().Single(p => p.Descripcion == "PROGRAMA CON CONDICIONES").IdProgramaCrediticio;
            int maxCondicion;
            // The cast to int? lets Max over an empty table give null, which becomes 0, instead of
            // throwing InvalidOperationException. For example, with no conditions the new one is
            // expected at id 1.
            using (var db = new PrendarioContext())
                maxCondicion = db.ProgramaCrediticioCondiciones.Select(c => (int?)c.IdProgramaCrediticioCondiciones).Max() ?? 0;

            // PeriodoMesesCredito is parsed from descripcion, not codigo. The period list's
            // description is the month count.
            var condicion = new ProgramaCrediticioCondiciones
            {
                IdProgramaCrediticio = programa,
                IdCampanna = int.Parse(api.ObtenerCampanna().First().codigo),
                IdMoneda = int.Parse(api.ObtenerMoneda().First().codigo),
                IdTipoVehiculo = int.Parse(api.ObtenerTipoVehiculo().First().codigo),
                IdAnnoVehiculo = int.Parse(api.ObtenerAnnoVehiculo().First().codigo),
                IdTipoGracia = int.Parse(api.ObtenerTipoGracia().First().codigo),
                PeriodoMesesCredito = int.Parse(api.ObtenerPeriodoCredito().First().descripcion),
                PorcPrimaMinima = 10m
            };
            Assert.Equal("EXITOSO", api.InsertarItem(condicion));
            // A programme created by this test has exactly this one condition, so Single finds it.
            condicion = api.ObtenerItemsCondiciones(programa).Single();
            Assert.Equal(maxCondicion + 1, condicion.IdProgramaCrediticioCondiciones);
            Assert.Equal(true, condicion.Estado);
            condicion.PorcPrimaMinima = 15m;
            Assert.Equal("EXITOSO", api.ModificarItem(condicion));
            // Points the condition at a programme id 1000 higher, one the test expects not to
            // exist. The toggle must refuse it, and the real id is restored before the next call.
            condicion.IdProgramaCrediticio = programa + 1000;
            Assert.Equal("ERROR", api.toggleStateItem(condicion));
            condicion.IdProgramaCrediticio = programa;
            condicion.Estado = false;
            Assert.Equal("EXITOSO", api.toggleStateItem(condicion));
            condicion = api.ObtenerItemsCondiciones(programa).Single();
            Assert.Equal(15m, condicion.PorcPrimaMinima);
            Assert.Equal(false, condicion.Estado);

            // IdPeriodoReajuste takes the lookup code as a string, unlike the other keys, which
            // are parsed to int.
            var tasa = new ProgramaCrediticioCondicionesTasa
            {
                IdProgramaCrediticioCondiciones = condicion.IdProgramaCrediticioCondiciones,
                IdTipoTasa = int.Parse(api.ObtenerTipoTasa().First().codigo),
                IdTipoTasaReferencia = int.Parse(api.ObtenerTipoTasaReferencia().First().codigo),
                IdPeriodoReajuste = api.ObtenerPeriodoReajuste().First().codigo,
                Periodo = 1, PlazoMeses = 12, Spread = 2.5m, TasaMinima = 8m
            };
            Assert.Equal("EXITOSO", api.InsertarItemCondicionesTasa(tasa));
            tasa = api.ObtenerItemsCondicionesTasa(condicion.IdProgramaCrediticioCondiciones).Single();
            Assert.Equal(true, tasa.Estado);
            tasa.Spread = 3m;
            Assert.Equal("EXITOSO", api.ModificarItemCondicionesTasa(tasa));
            tasa.Estado = false;
            Assert.Equal("EXITOSO", api.toggleStateItemCondicionesTasa(tasa));
            tasa = api.ObtenerItemsCondicionesTasa(condicion.IdProgramaCrediticioCondiciones).Single();
            Assert.Equal(3m, tasa.Spread);
            Assert.Equal(false, tasa.Estado);
        }

        [Fact]
        public void TheFormListsOfferActiveRowsFilteredByDescriptionOrMonths()
        {
            var campannas = new CampannaAPIController();
            campannas.InsertarItemCampanna(new Campanna { Descripcion = "FERIA DEL AUTO" });
            var api = new ProgramaCrediticioAPIController();
            // The lowercase filter "feria del" is expected to find "FERIA DEL AUTO", so the search
            // ignores case.
            var feria = api.ObtenerCampanna("feria del").Single();
            Assert.Equal("FERIA DEL AUTO", feria.descripcion);
            // The toggle gets only the key and the new state, parsed back from the lookup code.
            campannas.toggleStateItemCampanna(new Campanna { IdCampanna = int.Parse(feria.codigo), Estado = false });
            Assert.Empty(api.ObtenerCampanna("feria del"));

            string meses = api.ObtenerPeriodoCredito().First().descripcion;
            // Filtering by a month count must return only periods with that same description.
            Assert.All(api.ObtenerPeriodoCredito(meses), p => Assert.Equal(meses, p.descripcion));
        }
    }
}
