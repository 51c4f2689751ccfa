/*
 * Tests of the quote controller run against the collection's shared database. Each test builds a
 * request with Solicitud and prices it with ObtenerCotizacion. Most then turn the request and the
 * response into save data with Datos, save it, and read the rows back through PrendarioContext or
 * price the saved quote again. The constructor runs before every test and inserts the rows they
 * all read with INSERT OR IGNORE, so only the first run writes them. Premiums are read back with
 * Prima and checked against amounts worked out from the inserted percentages. Saved ids are never
 * fixed: each check uses the ids the save returns.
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
    /// <summary>
    /// The quote of step AU_Cotiza through CotizacionAPIController, priced by the calculator stand-in. The quote's
    /// insurance lines (INS auto, life and unemployment), their parameters and the minimum income of an income source
    /// of its own are rows 50001-50009 of these tests; the used-vehicle fees come from the seed.
    /// </summary>
    [Collection("db")]
    public class CotizacionTests
    {
        /// <summary>
        /// Ids of the insurance lines inserted into RubroSeguro below. Solicitud maps each one to
        /// its line type and description.
        /// </summary>
        private const int Auto = 50001, Vida = 50002, Desempleo = 50003;
        /// <summary>
        /// Key of the test income source. The IngresoRequerido row below is keyed by it, and every
        /// request from Solicitud names it.
        /// </summary>
        private const string Fuente = "H5TST";

        /// <summary>
        /// xUnit makes a new instance for each test, so these statements run before every test.
        /// INSERT OR IGNORE skips rows whose keys already exist, so later runs change nothing.
        /// </summary>
        public CotizacionTests()
        {
            // The rows the app numbers (highest id + 1) start above a floor row of each, in 59001-59999, when these run first.
            Sql("INSERT OR IGNORE INTO Cotizacion (IdCotizacion, IdAgenciaVehiculo, IdUsoVehiculo, IdTipoGracia, FeCotiza, EstadoCotiza, IngresoMinReqCol, IngresoMInReqDol, " +
                "AplicaCompraTasa, EsSeguroVidaManual, EsSeguroDesempleoManual, EsSeguroAutoManual) VALUES (59000, 1, 1, 0, @p0, 0, 0, 0, 0, 0, 0, 0)", new DateTime(2025, 1, 1));
            // Each floor row carries the id of the row inserted just before it (application to
            // quote, then guarantee and rate period to application and quote), so they go in this
            // order.
            Sql("INSERT OR IGNORE INTO Solicitud (IdSolicitud, IdCotizacion) VALUES (59000, 59000)");
            Sql("INSERT OR IGNORE INTO Garantia (IdGarantia, IdSolicitud) VALUES (59000, 59000)");
            Sql("INSERT OR IGNORE INTO CondicionesTasaCotizacion (IdCondicionesTasaCotizacion, IdCotizacion) VALUES (59000, 59000)");

            // The income source, then program 50001, then the IngresoRequerido row that joins them
            // for currency 0 with a multiplier of 25. The colones requests use currency 0 as well.
            Sql("INSERT OR IGNORE INTO TipoFuenteIngreso (IdFuenteIngreso, Descripcion, Estado) VALUES (@p0, 'FUENTE DE PRUEBA COTIZACION', 1)", Fuente);
            Sql("INSERT OR IGNORE INTO ProgramaCrediticio (IdProgramaCrediticio, Descripcion, Estado) VALUES (50001, 'PROGRAMA COTIZACION', 1)");
            Sql("INSERT OR IGNORE INTO IngresoRequerido (IdProgramaCrediticio, IdProgramaCrediticioCondiciones, IdMoneda, IdFuenteIngreso, IngresoMinColones, " +
                "PorcMultiplicadorCol, PorcMultiplicadorDol, Estado) VALUES (50001, 50001, 0, @p0, 100000, 25, 25, 1)", Fuente);
            // Three lines of aseguradora 1, with types 3, 1 and 2 as Solicitud's dictionary
            // expects. Default is bracketed because it is an SQL keyword.
            Sql("INSERT OR IGNORE INTO RubroSeguro (IdRubroSeguro, IdAseguradora, IdTipoRubroSeguro, Rubro, Descripcion, [Default], Estado) VALUES " +
                "(50001, 1, 3, 'AUTO', 'AUTO COTIZACION', 0, 1), (50002, 1, 1, 'VIDA', 'VIDA COTIZACION', 0, 1), (50003, 1, 2, 'DESEMPLEO', 'DESEMPLEO COTIZACION', 0, 1)");
            // INS auto: new vehicles 3.6 % (staff 2.4 %) of the value a year; used ones by value bracket, 4.8 % up to 5 million, 6 % up to 50.
            Sql("INSERT OR IGNORE INTO ParamCalculoSeguro (IdParamCalculoSeguro, IdAseguradora, IdTipoVehiculo, IdMoneda, IdRubroSeguro, EsColaborador, PorcSeguro, " +
                "PorcValActualVeh, MontoValActualVeh, Estado) VALUES (50001, 1, 1, 0, 50001, 0, 3.6, 100, NULL, 1), (50002, 1, 1, 0, 50001, 1, 2.4, 100, NULL, 1), " +
                "(50003, 1, 0, 0, 50001, 0, 4.8, 100, 5000000, 1), (50004, 1, 0, 0, 50001, 0, 6.0, 100, 50000000, 1)");
            // Life and unemployment get one row each, without the vehicle, currency and staff
            // columns that the auto rows fill. Their premiums enter the tests only through Prima
            // and the totals, never against these percentages.
            Sql("INSERT OR IGNORE INTO ParamCalculoSeguro (IdParamCalculoSeguro, IdAseguradora, IdRubroSeguro, PorcSeguro, PorcSeguro2, PorcSeguro3, UG, PorcDesempleoA, PorcDesempleoB, Estado) " +
                "VALUES (50005, 1, 50002, 0.06, 0, 0, 0, NULL, NULL, 1), (50006, 1, 50003, 5, NULL, NULL, NULL, 0, 0, 1)");
        }

        [Fact]
        public void AQuoteIsPricedSavedWithItsRowsSummarisedAndPricedAgainFromItsApplication()
        {
            var api = new CotizacionAPIController();
            // New vehicle (type 1), not staff, valued at 8,000,000, with all three lines.
            // Solicitud supplies the 10 % down payment, 2 % commission and 48 months.
            var solicitud = Solicitud(1, false, 8000000m, Auto, Vida, Desempleo);
            var cotizacion = api.ObtenerCotizacion(solicitud);

            // The message argument carries the controller's DescripcionRespuesta, so a failed
            // quote shows why it failed.
            Assert.True(cotizacion.CodigoRespuesta == "EXITOSO", cotizacion.DescripcionRespuesta);
            // One schedule row for each month of PeriodoMesesCredito. Solicitud sets no grace
            // months.
            Assert.Equal(48, cotizacion.planPago.Count);
            // The ids are sorted first because the order of the response's lines is not asserted.
            Assert.Equal(new[] { Auto, Vida, Desempleo }, cotizacion.SegurosEnCotizacion.Select(s => s.IdRubroSeguro).OrderBy(i => i));
            // A single period spanning the whole term is stated as the rest of the term. Its 12.00
            // % is 9 reference plus 3 spread, and 48 months is written as 4 years.
            Assert.Equal("Resto del plazo Tasa fija de 12.00% por 4 años. ", cotizacion.EnunciadoCondiciones);

            // The save returns the new quote and application ids. Every check below looks rows up
            // by them.
            var guardada = api.GuardarDatosCotizacion(Datos(solicitud, cotizacion));
            Assert.True(guardada.CodigoRespuesta == "EXITOSO", guardada.DescripcionRespuesta);
            using (var db = new PrendarioContext())
            {
                // Loads the saved quote with its rate periods, insurance lines and executive,
                // found by the id the save returned.
                var c = db.Cotizacion.Include("CondicionesTasaCotizacion").Include("SegurosCotizacion").Include("EjecutivoCotizacion").Single(q => q.IdCotizacion == guardada.IdCotizacion);
                // MontoPrestamo is stored as a decimal and the response holds a double, so it is
                // cast and compared to 2 decimals.
                Assert.Equal(cotizacion.MontoCredito.Value, (double)c.MontoPrestamo, 2);
                Assert.Equal(48, c.CondicionesTasaCotizacion.Single().PlazoMeses);
                Assert.Equal(3, c.SegurosCotizacion.Count);
                Assert.Equal("ejecutivo", c.EjecutivoCotizacion.LoginEjecutivo);
                // The save points the new application at the new quote and writes its guarantee
                // with the body type 1 that Datos sets.
                Assert.Equal(guardada.IdCotizacion, db.Solicitud.Single(s => s.IdSolicitud == guardada.IdSolicitud).IdCotizacion);
                Assert.Equal(1, db.Garantia.Single(g => g.IdSolicitud == guardada.IdSolicitud).IdCarroceriaVehiculo);
            }

            // The summary is asked for by application id and yields exactly one row for this
            // quote.
            var resumen = api.ObtenerResumenCotizacion(guardada.IdSolicitud).Single();
            // 12 is the request's TasaReferencia 9 plus Spread 3, which here equals TasaMinima.
            Assert.Equal(12m, resumen.TasaInteres);
            Assert.Equal(Prima(cotizacion, Auto), resumen.CuotaSeguroVehiculo.Value, 2);
            // CalculaCuotaBase takes the rate as a fraction (0.12), the months and the principal.
            // The summary's instalment without insurance must equal that level payment on the
            // saved credit.
            Assert.Equal(api.CalculaCuotaBase(0.12, 48, cotizacion.MontoCredito.Value), resumen.CuotaSinSeguro.Value, 2);

            // Prices the quote again from the saved application at exchange rate 500, the same as
            // the request's TipoCambio. The credit must come out unchanged.
            var interna = api.ObtenerCotizacionInterna(guardada.IdSolicitud, 500m);
            Assert.Equal("EXITOSO", interna.CodigoRespuesta);
            Assert.Equal(cotizacion.MontoCredito.Value, interna.MontoCredito.Value, 2);
        }

        [Fact]
        public void TheLastRatePeriodRunsForTheRestOfTheTermAlsoWhenItMatchesTheOneBefore()
        {
            // Auto line only. The first period is cut to 12 months, and two more 12-month variable
            // periods are added with semiannual review ("S") and the same terms as each other.
            var solicitud = Solicitud(1, false, 8000000m, Auto);
            solicitud.CondicionesTasaCotizacion.Single().PlazoMeses = 12;
            foreach (int periodo in new[] { 2, 3 })
                solicitud.CondicionesTasaCotizacion.Add(new CondicionesTasaCotizacion { Periodo = periodo, IdTipoTasa = 2, IdTipoTasaReferencia = 1, IdPeriodoReajuste = "S", PlazoMeses = 12, TasaReferencia = 9m, Spread = 3m, TasaMinima = 12m });

            var cotizacion = new CotizacionAPIController().ObtenerCotizacion(solicitud);

            // Periods 2 and 3 are not stated separately. The last one is the rest of the term, 48
            // − 12 = 36 months written as 3 years, rather than its own 12 months.
            Assert.Equal("Tasa fija de 12.00% por 1 año. Resto del plazo Tasa Básica Pasiva +3.00% por 3 años; tasa variable revisable y ajustable semestralmente. Tasa mínima del 12.00%. ", cotizacion.EnunciadoCondiciones);
        }

        [Fact]
        public void TheLoanFinancesValueLessDownPaymentPlusPremiumsGrossedUpForCommissionAndPaysItAtTheRateOrItsMinimum()
        {
            var api = new CotizacionAPIController();
            // New vehicle at 8,000,000 with only the auto line. At the 3.6 % row its premium is
            // 8,000,000 × 0.036 / 12 = 24,000.
            var cotizacion = api.ObtenerCotizacion(Solicitud(1, false, 8000000m, Auto));

            Assert.Equal("EXITOSO", cotizacion.CodigoRespuesta);
            // The credit is grossed up so that taking 2 % commission off it leaves value less down
            // payment plus premium: (8,000,000 − 800,000 + 24,000) / 0.98 ≈ 7,371,428.57.
            double auto = Prima(cotizacion, Auto), credito = (8000000 - 800000 + auto) / 0.98;
            Assert.Equal(credito, cotizacion.MontoCredito.Value, 2);
            // Compared exactly after rounding to 2 decimals: 7,371,428.57 × 0.02 ≈ 147,428.57.
            Assert.Equal(Math.Round(credito * 0.02, 2), cotizacion.MontoComision);
            // Disbursed is credit less commission less the financed premium: 7,371,428.57 −
            // 147,428.57 − 24,000 = 7,200,000.
            Assert.Equal(credito - cotizacion.MontoComision.Value - auto, cotizacion.MontoDesembolso.Value, 2);
            var cuota = cotizacion.DesgloseCuota.Single();
            // The instalment is the level payment at 12 %; the period's is that of its last month.
            Assert.Equal(api.CalculaCuotaBase(0.12, 48, credito), cotizacion.planPago.First().Mensualidad, 0.01);
            Assert.Equal(cotizacion.planPago.Last().Mensualidad, cuota.CuotaSinSeguro.Value);
            Assert.Equal(cuota.CuotaSinSeguro.Value + auto, cuota.CuotaFinal.Value, 2);
            // The schedule amortises the whole credit: the balance after month 48 is zero.
            Assert.Equal(0, cotizacion.planPago.Last().SaldoFinal, 2);
            // One table row for each year of the 48 months.
            Assert.Equal(new int?[] { 1, 2, 3, 4 }, cotizacion.DesgloseTabla.Select(a => a.Anno));
            // The minimum income is the instalment with the auto premium over the income source's 25 %.
            Assert.Equal(Math.Round(cuota.CuotaSinSeguro.Value + auto, 2) / 0.25, cotizacion.IngresogReqCol.Value, 2);

            // Reference plus spread below the minimum rate: the minimum is charged.
            var bajo = Solicitud(1, false, 8000000m, Auto);
            // Reference 5 plus spread 2 gives 7 %, below the 12 % minimum. The instalment must
            // therefore match the 12 % one above.
            bajo.CondicionesTasaCotizacion.Single().TasaReferencia = 5m;
            bajo.CondicionesTasaCotizacion.Single().Spread = 2m;
            Assert.Equal(cuota.CuotaSinSeguro.Value, api.ObtenerCotizacion(bajo).DesgloseCuota.Single().CuotaSinSeguro.Value, 2);
        }

        [Fact]
        public void UsedVehiclesPayTransferAndPledgeFeesAndTheirAutoPremiumComesFromTheValueBracket()
        {
            var api = new CotizacionAPIController();
            var nuevo = api.ObtenerCotizacion(Solicitud(1, false, 8000000m, Auto));
            // Same request with vehicle type 0, which prices as used.
            var usado = api.ObtenerCotizacion(Solicitud(0, false, 8000000m, Auto));

            // New vehicles carry neither a transfer fee nor a pledge fee.
            Assert.Equal(0, nuevo.MontoTraspaso);
            Assert.Equal(0, nuevo.MontoConstitucionPrenda);
            Assert.Equal("EXITOSO", usado.CodigoRespuesta);
            Assert.True(usado.MontoTraspaso > 0 && usado.MontoConstitucionPrenda > 0);
            double auto = Prima(usado, Auto), gastos = usado.MontoTraspaso + usado.MontoConstitucionPrenda;
            // 8,000,000 is above the 5,000,000 bracket, so the 6 % row applies: 480,000 a year,
            // 40,000 a month. The new vehicle pays 24,000.
            Assert.Equal(8000000 * 0.06 / 12, auto, 2);
            Assert.Equal(8000000 * 0.036 / 12, Prima(nuevo, Auto), 2);
            // The fees are financed: they are added with the premium before grossing up for the 2
            // % commission.
            Assert.Equal((8000000 - 800000 + gastos + auto) / 0.98, usado.MontoCredito.Value, 2);
            // The fees are taken out of the disbursement along with the commission and the
            // premium.
            Assert.Equal(usado.MontoCredito.Value - gastos - usado.MontoComision.Value - auto, usado.MontoDesembolso.Value, 2);

            // 60,000,000 is above the highest bracket (50,000,000). No auto row matches, so the
            // quote ends with a warning rather than an error.
            var fuera = api.ObtenerCotizacion(Solicitud(0, false, 60000000m, Auto));
            Assert.Equal("ADVERTENCIA", fuera.CodigoRespuesta);
            Assert.Equal("No se encontraron los parámetros para el cálculo del seguro de auto.", fuera.DescripcionRespuesta);
        }

        [Fact]
        public void StaffGetTheirOwnAutoRate()
        {
            var api = new CotizacionAPIController();
            // Staff, new vehicle: row 50002 at 2.4 % gives 8,000,000 × 0.024 / 12 = 16,000 a
            // month.
            var colaborador = api.ObtenerCotizacion(Solicitud(1, true, 8000000m, Auto));

            Assert.Equal("EXITOSO", colaborador.CodigoRespuesta);
            Assert.Equal(8000000 * 0.024 / 12, Prima(colaborador, Auto), 2);
        }

        [Fact]
        public void ChangedInsuranceAmountsArePricedOnTheSavedQuote()
        {
            var api = new CotizacionAPIController();
            var solicitud = Solicitud(1, false, 8000000m, Auto, Vida, Desempleo);
            // The repricing call below works on a saved quote by id, so the quote is priced and
            // saved first.
            var guardada = api.GuardarDatosCotizacion(Datos(solicitud, api.ObtenerCotizacion(solicitud)));

            // ValorVehiculo 1 does not change the expected credit, which still uses 8,000,000, so
            // the value comes from the saved quote. Auto and life carry manual amounts;
            // unemployment carries none, so it is priced.
            var cambio = new JsonCotizacionRequest
            {
                IdCotizacion = guardada.IdCotizacion, ValorVehiculo = 1m, EsSeguroVidaManual = true, EsSeguroAutoManual = true,
                Rubros = new List<JsonRubro> { Rubro(Auto, 3, "AUTO", 30000m), Rubro(Vida, 1, "VIDA", 7000m), Rubro(Desempleo, 2, "DESEMPLEO", null) }
            };
            // Amounts travel nested under each line's RubroSeguro and SegurosCotizacion, as Rubro
            // builds them when given an amount.
            var cotizacion = api.ObtenerCotizacionCambiandoMontosSeguros(cambio);

            Assert.True(cotizacion.CodigoRespuesta == "EXITOSO", cotizacion.DescripcionRespuesta);
            // Manual amounts come back as given, and the credit is grossed up with them like
            // priced premiums.
            Assert.Equal(30000, Prima(cotizacion, Auto));
            Assert.Equal(7000, Prima(cotizacion, Vida));
            Assert.Equal((8000000 - 800000 + 30000 + 7000 + Prima(cotizacion, Desempleo)) / 0.98, cotizacion.MontoCredito.Value, 2);
        }

        [Fact]
        public void AQuoteSavedAgainKeepsThePreviousInsuranceAmountsAndAFailedSaveKeepsItsRows()
        {
            var api = new CotizacionAPIController();
            var solicitud = Solicitud(1, false, 8000000m, Auto, Vida);
            var datos = Datos(solicitud, api.ObtenerCotizacion(solicitud));
            // The first save goes through without a guarantee.
            datos.Garantia = null;
            var guardada = api.GuardarDatosCotizacion(datos);
            Assert.True(guardada.CodigoRespuesta == "EXITOSO", guardada.DescripcionRespuesta);

            // Pointing the data and its executive at the saved quote makes this second save update
            // that quote.
            datos.IdCotizacion = guardada.IdCotizacion;
            datos.EjecutivoCotizacion.IdCotizacion = guardada.IdCotizacion;
            SegurosCotizacion auto = datos.SegurosCotizacion.Single(s => s.IdRubroSeguro == Auto);
            decimal? anterior = auto.Monto;
            // Raises the auto line by 1,000 so the stored previous amount can be told apart.
            auto.Monto = anterior + 1000m;
            Assert.Equal("EXITOSO", api.GuardarDatosCotizacion(datos).CodigoRespuesta);
            // The saved line keeps the amount from before this save in MontoAnterior.
            using (var db = new PrendarioContext())
                Assert.Equal(anterior, db.SegurosCotizacion.Single(s => s.IdCotizacion == guardada.IdCotizacion && s.IdRubroSeguro == Auto).MontoAnterior);

            // The same line twice fails the save after the old lines were taken out: they stay.
            datos.SegurosCotizacion.Add(auto);
            datos.EjecutivoCotizacion.Cotizacion = null;
            // Adding the auto object a second time makes this third save fail with ERROR.
            Assert.Equal("ERROR", api.GuardarDatosCotizacion(datos).CodigoRespuesta);
            // The quote still has its two lines, auto and life, from the second save.
            using (var db = new PrendarioContext())
                Assert.Equal(2, db.SegurosCotizacion.Count(s => s.IdCotizacion == guardada.IdCotizacion));
        }

        [Fact]
        public void DeletingAQuoteMarksItDeletedAndKeepsItsRows()
        {
            var api = new CotizacionAPIController();
            var solicitud = Solicitud(1, false, 8000000m, Auto, Vida);
            var guardada = api.GuardarDatosCotizacion(Datos(solicitud, api.ObtenerCotizacion(solicitud)));

            // Deletion is asked for by quote id.
            Assert.Equal("EXITOSO", api.EliminarCotizacion(guardada.IdCotizacion).CodigoRespuesta);
            using (var db = new PrendarioContext())
            {
                // The quote row stays, with EstadoCotiza set to 2.
                Assert.Equal(2, db.Cotizacion.Single(c => c.IdCotizacion == guardada.IdCotizacion).EstadoCotiza);
                // Both insurance lines and the single rate period are still there.
                Assert.Equal(2, db.SegurosCotizacion.Count(s => s.IdCotizacion == guardada.IdCotizacion));
                Assert.Equal(1, db.CondicionesTasaCotizacion.Count(s => s.IdCotizacion == guardada.IdCotizacion));
            }
        }

        [Fact]
        public void ARequestMissingARequiredValueIsAnErrorAndSavesNothing()
        {
            var api = new CotizacionAPIController();
            var solicitud = Solicitud(1, false, 8000000m, Auto);
            // Without a vehicle value the quote itself is an error.
            solicitud.ValorVehiculo = null;
            Assert.Equal("ERROR", api.ObtenerCotizacion(solicitud).CodigoRespuesta);

            solicitud = Solicitud(1, false, 8000000m, Auto);
            var datos = Datos(solicitud, api.ObtenerCotizacion(solicitud));
            // Save data without an executive. The whole quote table is counted before and after,
            // and xUnit runs a collection's tests one at a time, so a changed count can only come
            // from this save.
            datos.EjecutivoCotizacion = null;
            int antes;
            using (var db = new PrendarioContext())
                antes = db.Cotizacion.Count();
            Assert.Equal("ERROR", api.GuardarDatosCotizacion(datos).CodigoRespuesta);
            using (var db = new PrendarioContext())
                Assert.Equal(antes, db.Cotizacion.Count());
        }

        /// <summary>A quote as the page asks it: 10 % down, 2 % commission, 48 months at 9 + 3 % (12 % minimum), colones at 500.</summary>
        private static JsonCotizacionRequest Solicitud(int tipoVehiculo, bool colaborador, decimal valor, params int[] rubros)
        {
            // Maps each line id to its IdTipoRubroSeguro and description, matching the RubroSeguro
            // rows. An id missing from it throws KeyNotFoundException.
            var tipos = new Dictionary<int, Tuple<int, string>> { { Auto, Tuple.Create(3, "AUTO") }, { Vida, Tuple.Create(1, "VIDA") }, { Desempleo, Tuple.Create(2, "DESEMPLEO") } };
            // MontoPrima is a tenth of the value, matching PorcPrima 10. The one rate period has
            // IdTipoTasa 1 and annual review ("A"), and TipoCambio is 500.
            return new JsonCotizacionRequest
            {
                IdCampanna = 1, IdProgramaCrediticio = 50001, IdAgenciaVehiculo = 1, IdSubAgenciaVehiculo = 1, IdUsoVehiculo = 1, IdAnnoVehiculo = 2,
                IdMoneda = 0, Moneda = new Moneda { IdMoneda = 0, Descripcion = "COLONES" },
                IdTipoVehiculo = tipoVehiculo, TipoVehiculo = new TipoVehiculo { IdTipoVehiculo = tipoVehiculo, Descripcion = tipoVehiculo == 1 ? "NUEVO" : "USADO" },
                IdFuenteIngreso = Fuente, EsColaborador = colaborador, ValorVehiculo = valor, MontoPrima = valor / 10, PorcPrima = 10m, PorcComision = 2m,
                PorcPrimaMinima = 10m, PorcIngresoMinReq = 25m, PeriodoMesesCredito = 48, PeriodoMesesGracia = 0, IdTipoGracia = 0, TipoCambio = 500m, IdCarroceriaVehiculo = 1,
                CondicionesTasaCotizacion = new List<CondicionesTasaCotizacion>
                {
                    new CondicionesTasaCotizacion { Periodo = 1, IdTipoTasa = 1, IdTipoTasaReferencia = 1, IdPeriodoReajuste = "A", PlazoMeses = 48, TasaReferencia = 9m, Spread = 3m, TasaMinima = 12m }
                },
                Rubros = rubros.Select(r => Rubro(r, tipos[r].Item1, tipos[r].Item2, null)).ToList()
            };
        }

        /// <summary>
        /// With no amount the line has no RubroSeguro list and the controller prices it. With an
        /// amount it nests one SegurosCotizacion carrying that amount.
        /// </summary>
        private static JsonRubro Rubro(int rubro, int tipo, string descripcion, decimal? monto)
        {
            return new JsonRubro
            {
                IdRubroSeguro = rubro, IdTipoRubroSeguro = tipo, Descripcion = descripcion,
                RubroSeguro = monto == null ? null : new List<RubroSeguro> { new RubroSeguro { SegurosCotizacion = new List<SegurosCotizacion> { new SegurosCotizacion { Monto = monto } } } }
            };
        }

        /// <summary>What the page saves: the request's data with the quote's amounts and insurance lines, the vehicle and the executive.</summary>
        private static JsonDatosCotizacion Datos(JsonCotizacionRequest s, JsonCotizacionResponse r)
        {
            // The casts of the response's nullable amounts throw InvalidOperationException when
            // the quote left them empty, and DesgloseCuota[0] needs at least one row. Only
            // successful quotes can be passed in.
            return new JsonDatosCotizacion
            {
                Process = "PrestamoPrendario", IdSucursal = 1, IdCampanna = s.IdCampanna, IdProgramaCrediticio = s.IdProgramaCrediticio, IdAgenciaVehiculo = s.IdAgenciaVehiculo,
                IdSubAgenciaVehiculo = s.IdSubAgenciaVehiculo, IdUsoVehiculo = s.IdUsoVehiculo, IdAnnoVehiculo = s.IdAnnoVehiculo, IdMoneda = s.IdMoneda, IdTipoVehiculo = s.IdTipoVehiculo,
                IdFuenteIngreso = s.IdFuenteIngreso, EsColaborador = s.EsColaborador, ValorVehiculo = s.ValorVehiculo, MontoPrima = s.MontoPrima, PorcPrima = s.PorcPrima,
                PorcComision = s.PorcComision, PorcPrimaMinima = s.PorcPrimaMinima, PorcIngresoMinReq = s.PorcIngresoMinReq, PeriodoMesesCredito = s.PeriodoMesesCredito,
                PeriodoMesesGracia = s.PeriodoMesesGracia, IdTipoGracia = s.IdTipoGracia, TipoCambio = s.TipoCambio,
                IdTipoIdentificacion = 1, Identificacion = "0101110222", PrimerNombre = "ANA", PrimerApellido = "CASTRO",
                MontoPrestamo = (decimal)r.MontoCredito, MontoComision = (decimal)r.MontoComision, MontoDesembolso = (decimal)r.MontoDesembolso,
                IngresoMinReqCol = (decimal)r.IngresogReqCol, IngresoMInReqDol = (decimal)r.IngresogReqDol, CuotaPrestamo = (decimal)r.DesgloseCuota[0].CuotaFinal,
                CondicionesTasaCotizacion = s.CondicionesTasaCotizacion, SegurosCotizacion = r.SegurosEnCotizacion,
                Garantia = new Garantia { IdCarroceriaVehiculo = 1 },
                EjecutivoCotizacion = new EjecutivoCotizacion { NombreEjecutivo = "Ejecutivo de Ventas", LoginEjecutivo = "ejecutivo", Email = "ejecutivo@example.com" }
            };
        }

        /// <summary>
        /// Single throws when the line is missing or appears twice. Monto is cast to double for the
        /// tolerance asserts.
        /// </summary>
        private static double Prima(JsonCotizacionResponse r, int rubro)
        {
            return (double)r.SegurosEnCotizacion.Single(s => s.IdRubroSeguro == rubro).Monto;
        }

        private static void Sql(string sql, params object[] valores)
        {
            using (var db = new PrendarioContext())
                db.Database.ExecuteSqlCommand(sql, valores);
        }
    }
}
