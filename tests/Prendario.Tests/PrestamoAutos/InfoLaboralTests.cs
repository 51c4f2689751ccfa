/*
 * Exercises InfoLaboralAPIController against the shared database, using client ids in the 602xx
 * range so each test works on its own rows. The tests build requests the way the pages do, call
 * the controller, and check the returned JSON and, where it matters, the rows read back through a
 * PrendarioContext. Solicitud6 seeds applications and clients and removes their jobs in the
 * finally blocks of the first two tests, while the income-table test inserts its income row
 * directly. The xUnit Collection attribute keeps these tests from running in parallel with other
 * classes in the same collection.
 */
using System.Linq;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>The applicant's employment and income: jobs recorded, listed and deleted with their work contacts,
    /// the salary from the credit bureau, the net salary and the totals of the income table.</summary>
    [Collection("db")]
    public class InfoLaboralTests
    {
        /// <summary>
        /// Builds a current job and its income record for one client, with both halves carrying the
        /// same IdCliente. The gross 1250000 and net 1085725 are the figures the first test later
        /// expects back from the bureau and net-salary calls.
        /// </summary>
        private static JsonInfoLaboralDetalle Empleo(int cliente)
        {
            return new JsonInfoLaboralDetalle
            {
                InformacionLaboralCliente = new InformacionLaboralCliente { IdCliente = cliente, IdFuenteIngreso = "AEPR", IdTipoEmpleador = 2, IdPuestoActual = "21", NombreEmpresa = "ACME S.A.", EsEmpleoActual = true },
                InformacionIngresosCliente = new InformacionIngresosCliente { IdCliente = cliente, SalarioBrutoCol = 1250000m, SalarioNetoCol = 1085725m }
            };
        }

        [Fact]
        public void Empleos_SeGuardanListanYEliminanConElSalarioDelCicYElNeto()
        {
            Solicitud6.Crear(60201, "0101110222", 1);
            Solicitud6.Cliente(60201, "0101110222", 60201);
            var api = new InfoLaboralAPIController();
            try
            {
                JsonInfoLaboralDetalle e = Empleo(60201);
                e.Telefono = new TelefonoCliente { CodigoArea = "506", Telefono = "2200-1100", Extension = "12" };
                // Saving returns the stored job with its new IdInfoLaboral, which the list, detail
                // and delete calls below all key on.
                JsonInfoLaboralDetalle r = api.GuardarInfoLaboralDetalle(e);
                // Passing DescripcionRespuesta as the message puts the controller's error text
                // into the failure output.
                Assert.True(r.CodigoRespuesta == "EXITOSO", r.DescripcionRespuesta);
                int id = r.InformacionLaboralCliente.IdInfoLaboral;

                Assert.Equal(new[] { id }, api.ObtenerInfoLaboral(60201).InformacionLaboralClienteList.Select(i => i.IdInfoLaboral));
                // 60201 is passed as both the application and the client id, matching how the
                // client was seeded above.
                JsonInfoLaboralDetalle d = api.ObtenerInfoLaboralDetalle(id, 60201, 60201, Solicitud6.TipoCambio);
                // With the quote's currency, the work phone and the incomes of the client.
                Assert.Equal(new object[] { "ACME S.A.", "2200-1100", 1, 1085725m, "0101110222" },
                    new object[] { d.InformacionLaboralCliente.NombreEmpresa, d.Telefono.Telefono, d.IdMoneda, d.InformacionIngresosCliente.SalarioNetoCol, d.Cliente.Identificacion });

                // The bureau has ANA's gross salary of 1250000 colones (the stand-in's seed client).
                JsonInfoLaboralDetalle cic = api.ObtenerSalario(60201, "0101110222", 0, Solicitud6.Proceso, 60201, Solicitud6.TipoCambio);
                Assert.True(cic.CodigoRespuesta == "EXITOSO", cic.DescripcionRespuesta);
                Assert.Equal(new object[] { 1250000m, 1085725m, "C" },
                    new object[] { cic.InformacionIngresosCliente.SalarioBrutoCol, cic.InformacionIngresosCliente.SalarioNetoCol, cic.InformacionIngresosCliente.EstratoSocial });
                Assert.Contains("Modelo Salario Neto", cic.InformacionIngresosCliente.RubrosModeloSalario);

                // The dollar figure depends on Solicitud6.TipoCambio, so 89.33 holds only for the
                // rate that helper supplies.
                JsonObtenerSalarioNetoResponse neto = api.ObtenerSalarioNeto(1250000m, 100m, 0, Solicitud6.TipoCambio);
                Assert.Equal(new[] { 1085725m, 89.33m }, new[] { neto.SalarioNetoColones, neto.SalarioNetoDolares });

                // Deleting and then listing confirms the job is gone from the client's list, not
                // only reported as deleted.
                Assert.Equal("EXITOSO", api.EliminarInfoLaboral(id).CodigoRespuesta);
                Assert.Empty(api.ObtenerInfoLaboral(60201).InformacionLaboralClienteList);
            }
            finally { Solicitud6.QuitarEmpleos(60201); }
        }

        [Fact]
        public void ContactosDelTrabajo_SeGuardanParaElClienteConYSinTelefono()
        {
            var api = new InfoLaboralAPIController();
            try
            {
                // Without a work phone: the fax, e-mail and address are still the client's (they went to client 0).
                JsonInfoLaboralDetalle sin = Empleo(60211);
                // No Telefono is set on this request, so the expected rows below have the fax
                // stored as the client's first phone.
                sin.Fax = new TelefonoCliente { Telefono = "2200-2211" };
                sin.Email = new EmailCliente { Email = "Rosa@Acme.CR" };
                sin.Direccion = new DireccionCliente { IdProvincia = 4, IdCanton = 401, IdDistrito = 1, DirExacta = "oficinas centrales" };
                Assert.Equal("EXITOSO", api.GuardarInfoLaboralDetalle(sin).CodigoRespuesta);

                // With it: phone and fax of the client, each with its own number.
                JsonInfoLaboralDetalle con = Empleo(60212);
                con.Telefono = new TelefonoCliente { Telefono = "2200-1212" };
                con.Fax = new TelefonoCliente { Telefono = "2200-2212" };
                Assert.Equal("EXITOSO", api.GuardarInfoLaboralDetalle(con).CodigoRespuesta);

                using (var db = new PrendarioContext())
                {
                    // Each phone is flattened to id, trimmed type code and number. ToList runs the
                    // query first, so the concatenation and Trim happen in memory. Without a work
                    // phone the fax takes id 1.
                    Assert.Equal(new[] { "1 DCF 2200-2211" }, db.TelefonoCliente.Where(t => t.IdCliente == 60211).ToList().Select(t => t.IdTelefono + " " + t.IdTipoTelefono.Trim() + " " + t.Telefono));
                    // The e-mail is expected lowercased and, on the next check, the address
                    // uppercased, whatever case the request used.
                    Assert.Equal(new[] { "rosa@acme.cr" }, db.EmailCliente.Where(x => x.IdCliente == 60211 && x.IdTipoEmail == 2).Select(x => x.Email));
                    Assert.Equal(new[] { "OFICINAS CENTRALES" }, db.DireccionCliente.Where(x => x.IdCliente == 60211 && x.IdTipoDireccion == "DC").Select(x => x.DirExacta));
                    // With a work phone, the phone takes id 1 and the fax id 2. OrderBy makes the
                    // comparison independent of the order the rows come back in.
                    Assert.Equal(new[] { "1 DC 2200-1212", "2 DCF 2200-2212" },
                        db.TelefonoCliente.Where(t => t.IdCliente == 60212).ToList().Select(t => t.IdTelefono + " " + t.IdTipoTelefono.Trim() + " " + t.Telefono).OrderBy(t => t));
                    // Guards that none of the contact rows fell through to client 0 when either
                    // job was saved.
                    Assert.False(db.TelefonoCliente.Any(t => t.IdCliente == 0) || db.EmailCliente.Any(x => x.IdCliente == 0) || db.DireccionCliente.Any(x => x.IdCliente == 0));
                }
            }
            finally { Solicitud6.QuitarEmpleos(60211, 60212); }
        }

        /// <summary>
        /// Worked totals: colones 400000 + 100000 = 500000 and dollars 1000. In colones the total
        /// is 500000 + 1000 × 500 = 1000000, and in dollars it is 1000000 / 500 = 2000. The fourth
        /// argument picks the currency of TotalIngresosNetos, 0 for colones and 1 for dollars.
        /// </summary>
        [Fact]
        public void CuadroDeIngresos_TotalizaEnColonesYEnDolares()
        {
            // 500000 colones and 1000 dollars net at 500 colones a dollar.
            using (var db = new PrendarioContext())
            {
                db.InformacionIngresosCliente.Add(new InformacionIngresosCliente { IdCliente = 60221, SalarioNetoCol = 400000m, OtrosNetoCol = 100000m, SalarioNetoDol = 1000m });
                db.SaveChanges();
            }
            var api = new InfoLaboralAPIController();

            JsonInfoLaboralDetalle colones = api.ObtenerInfoIngresosClinte(60221, 60221, 500m, 0, false);
            JsonInfoLaboralDetalle dolares = api.ObtenerInfoIngresosClinte(60221, 60221, 500m, 1, false);
            Assert.Equal(new[] { 500000m, 1000m, 1000000m, 2000m },
                new[] { colones.TotalIngresosNetosColones, colones.TotalIngresosNetosDolares, colones.TotalIngresosNetos, dolares.TotalIngresosNetos });

            // The same table as the page sends it, with the social stratum of its total (1000000 colones: C).
            JsonInfoLaboralDetalle cuadro = api.CalcularTotalCuadroIngresos(new JsonInfoLaboralDetalle { TasaTipoCambioDolar = 500m, IdMoneda = 1, InformacionIngresosCliente = colones.InformacionIngresosCliente });
            // The page's table is the income record just read, so at IdMoneda 1 and rate 500 the
            // total is the same 2000 dollars.
            Assert.Equal(new object[] { "EXITOSO", 2000m, "C" }, new object[] { cuadro.CodigoRespuesta, cuadro.TotalIngresosNetos, cuadro.InformacionIngresosCliente.EstratoSocial });

            // A client with no income record totals nothing.
            Assert.Equal(0m, api.ObtenerInfoIngresosClinte(60221, 60222, 500m, 0, false).TotalIngresosNetos);
        }
    }
}
