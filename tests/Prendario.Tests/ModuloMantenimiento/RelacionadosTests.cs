/*
 * Tests catalogues whose rows point at a parent row. Agents sit under an insurer, brands and
 * branches under a dealer, and emails under a branch. Reasons belong to a type, and agency
 * accounts to a currency. Each test takes the first parent from the seed and inserts a child under
 * it. It then reads the child back with its parent navigation property filled, edits it, and
 * toggles its state. Toggles are sent objects carrying only the key and Estado, so each controller
 * must find the row by key alone.
 */
using System.Linq;
using Xunit;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace Prendario.Tests.ModuloMantenimiento
{
    /// <summary>The catalogues whose rows point at other catalogues, with the lists their forms pick from.</summary>
    [Collection("db")]
    public class RelacionadosTests
    {
        [Fact]
        public void AnInsuranceAgentIsSavedUnderAnInsurerAndListedWithIt()
        {
            var api = new AgenteSeguroAPIController();
            // Takes whichever insurer the seed lists first.
            var aseguradora = api.ObtenerItemsAseguradora().First();
            Assert.Equal("EXITOSO", api.InsertarItem(new AgenteSeguro { IdAseguradora = aseguradora.IdAseguradora, NombreCompleto = "ANA MORA", Email = "ana@example.com" }));
            var agente = api.ObtenerItems().Single(a => a.NombreCompleto == "ANA MORA");
            // The list must return each agent with its Aseguradora loaded, not just the foreign
            // key.
            Assert.Equal(aseguradora.Descripcion, agente.Aseguradora.Descripcion);
            agente.NumLicencia = "L-77";
            Assert.Equal("EXITOSO", api.ModificarItem(agente));
            // The edited license number must survive a toggle sent with no other fields.
            Assert.Equal("EXITOSO", api.toggleStateItem(new AgenteSeguro { IdAgenteSeguro = agente.IdAgenteSeguro, Estado = false }));
            agente = api.ObtenerItems().Single(a => a.IdAgenteSeguro == agente.IdAgenteSeguro);
            Assert.Equal("L-77", agente.NumLicencia);
            Assert.Equal(false, agente.Estado);
        }

        [Fact]
        public void ABrandBelongsToItsDealerAndIsEditedOnlyThroughIt()
        {
            var api = new AgenciaAPIController();
            int agencia = api.ObtenerItemsAgenciaVehiculo().First().IdAgenciaVehiculo;
            Assert.Equal("EXITOSO", api.InsertarItemMarcaVehiculo(new MarcaVehiculo { IdAgenciaVehiculo = agencia, Descripcion = "MARCA NUEVA" }));
            // Brands are listed per dealer, and every brand returned must belong to that dealer.
            var marcas = api.ObtenerItemsMarcaVehiculo(agencia);
            Assert.All(marcas, m => Assert.Equal(agencia, m.IdAgenciaVehiculo));
            var marca = marcas.Single(m => m.Descripcion == "MARCA NUEVA");
            Assert.Equal(true, marca.Estado);
            marca.Descripcion = "MARCA EDITADA";
            Assert.Equal("EXITOSO", api.ModificarItemMarcaVehiculo(marca));
            // Moving the brand to a dealer id the test expects not to exist must be refused.
            marca.IdAgenciaVehiculo = agencia + 1000;
            Assert.Equal("ERROR", api.ModificarItemMarcaVehiculo(marca));
            Assert.Equal("EXITOSO", api.toggleStateItemMarcaVehiculo(new MarcaVehiculo { IdMarcaVehiculo = marca.IdMarcaVehiculo, Estado = false }));
            // The description saved by the successful edit stays, even after the refused edit.
            Assert.Equal(false, api.ObtenerItemsMarcaVehiculo(agencia).Single(m => m.Descripcion == "MARCA EDITADA").Estado);
        }

        [Fact]
        public void ABranchOfADealerAndABranchEmailAreSavedAndListedWithTheirParents()
        {
            var sub = new SubAgenciaAPIController();
            var agencia = sub.ObtenerItemsAgenciaVehiculo().First();
            Assert.Equal("EXITOSO", sub.InsertarItem(new SubAgenciaVehiculo { IdAgenciaVehiculo = agencia.IdAgenciaVehiculo, Descripcion = "SUCURSAL OESTE" }));
            var sucursal = sub.ObtenerItems().Single(s => s.Descripcion == "SUCURSAL OESTE");
            Assert.Equal(agencia.Descripcion, sucursal.AgenciaVehiculo.Descripcion);
            Assert.Equal(true, sucursal.Estado);

            var correo = new CorreoAgenciaAPIController();
            // The email form's branch list is filtered by dealer and must include the branch just
            // added.
            var subs = correo.ObtenerItemsSubAgenciaVehiculo(agencia.IdAgenciaVehiculo);
            Assert.All(subs, s => Assert.Equal(agencia.IdAgenciaVehiculo, s.IdAgenciaVehiculo));
            Assert.Contains(subs, s => s.IdSubAgenciaVehiculo == sucursal.IdSubAgenciaVehiculo);
            Assert.Equal("EXITOSO", correo.InsertarItem(new CorreoAgencia { IdSubAgenciaVehiculo = sucursal.IdSubAgenciaVehiculo, Email = "oeste@example.com" }));
            // The email row must come back with its branch loaded.
            var fila = correo.ObtenerItems().Single(c => c.Email == "oeste@example.com");
            Assert.Equal("SUCURSAL OESTE", fila.SubAgenciaVehiculo.Descripcion);
            fila.Email = "ventas.oeste@example.com";
            Assert.Equal("EXITOSO", correo.ModificarItem(fila));
            Assert.Equal("EXITOSO", correo.toggleStateItem(new CorreoAgencia { IdCorreoAgencia = fila.IdCorreoAgencia, Estado = false }));
            Assert.Equal(false, correo.ObtenerItems().Single(c => c.Email == "ventas.oeste@example.com").Estado);
        }

        [Fact]
        public void AReasonIsSavedWithItsTypeAndListedWithIt()
        {
            var api = new MotivoAPIController();
            var tipo = api.ObtenerItemsTipoMotivo().First();
            Assert.Equal("EXITOSO", api.InsertarItem(new Motivo { IdTipoMotivo = tipo.IdTipoMotivo, Descripcion = "MOTIVO NUEVO" }));
            var motivo = api.ObtenerItems().Single(m => m.Descripcion == "MOTIVO NUEVO");
            Assert.Equal(tipo.Descripcion, motivo.TipoMotivo.Descripcion);
            Assert.Equal("EXITOSO", api.toggleStateItem(new Motivo { IdMotivo = motivo.IdMotivo, Estado = false }));
            Assert.Equal(false, api.ObtenerItems().Single(m => m.IdMotivo == motivo.IdMotivo).Estado);
        }

        [Fact]
        public void ACurrencyHoldsOneSpecialPurposeAccountOnInsertAndOnEdit()
        {
            // Uses a currency of its own, so the account checks below start with no accounts in
            // it.
            new MonedaAPIController().InsertarItemMoneda(new Moneda { Descripcion = "MONEDA DE CUENTAS" });
            int moneda = new MonedaAPIController().ObtenerItemsMoneda().Single(m => m.Descripcion == "MONEDA DE CUENTAS").IdMoneda;
            var api = new CuentaAgenciaAPIController();
            Assert.Contains(api.ObtenerItemsMoneda(), m => m.IdMoneda == moneda);
            // Functionality type 2 is the kind the tests allow only once per currency.
            Assert.Contains(api.ObtenerItemsTipoFuncionalidad(), t => t.IdTipoFuncionalidadCuenta == 2);

            var especial = new CuentaAgencia { IdMoneda = moneda, IdTipoFuncionalidadCuenta = 2, NumCuenta = "100-1", TipoCuenta = "C", Descripcion = "ESPECIAL" };
            // Validation is a separate call from insert. It passes while the currency has no type
            // 2 account.
            Assert.Equal("EXITOSO", api.ValidarTipoFuncionalidad(especial));
            Assert.Equal("EXITOSO", api.InsertarItem(especial));
            // A second type 2 account in the same currency is refused.
            Assert.Equal("ERROR", api.ValidarTipoFuncionalidad(new CuentaAgencia { IdMoneda = moneda, IdTipoFuncionalidadCuenta = 2 }));
            // An account of another currency edited into this one is refused too.
            Assert.Equal("ERROR", api.ValidarTipoFuncionalidad(new CuentaAgencia { IdCuentaAgencia = int.MaxValue, IdMoneda = moneda, IdTipoFuncionalidadCuenta = 2 }));
            // Type 1 accounts have no such limit, so this one is accepted beside the special one.
            var comun = new CuentaAgencia { IdMoneda = moneda, IdTipoFuncionalidadCuenta = 1, NumCuenta = "100-2", TipoCuenta = "C", Descripcion = "COMUN" };
            Assert.Equal("EXITOSO", api.ValidarTipoFuncionalidad(comun));
            Assert.Equal("EXITOSO", api.InsertarItem(comun));

            // ToList keeps the rows in memory, so they can be edited and checked without another
            // query.
            var cuentas = api.ObtenerItems().Where(c => c.IdMoneda == moneda).ToList();
            Assert.All(cuentas, c => Assert.Equal("MONEDA DE CUENTAS", c.Moneda.Descripcion));
            var editada = cuentas.Single(c => c.Descripcion == "COMUN");
            editada.IdTipoFuncionalidadCuenta = 2;
            // Editing the common account into type 2 is refused while ESPECIAL exists.
            Assert.Equal("ERROR", api.ValidarTipoFuncionalidad(editada));
            // ESPECIAL checked against itself passes, so an account's own row does not count
            // against it.
            Assert.Equal("EXITOSO", api.ValidarTipoFuncionalidad(cuentas.Single(c => c.Descripcion == "ESPECIAL")));
            // The edited account returns to type 1 before saving, so the edit passes validation.
            editada.IdTipoFuncionalidadCuenta = 1;
            editada.NumCuenta = "100-3";
            Assert.Equal("EXITOSO", api.ModificarItem(editada));
            Assert.Equal("EXITOSO", api.toggleStateItem(new CuentaAgencia { IdCuentaAgencia = editada.IdCuentaAgencia, Estado = false }));
            // Reads the account again to confirm the new number and the inactive state were
            // stored.
            editada = api.ObtenerItems().Single(c => c.IdCuentaAgencia == editada.IdCuentaAgencia);
            Assert.Equal("100-3", editada.NumCuenta);
            Assert.Equal(false, editada.Estado);
        }
    }
}
