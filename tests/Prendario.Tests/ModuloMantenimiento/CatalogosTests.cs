/*
 * Drives the catalogue API controllers by reflection, so one theory covers every controller whose
 * actions differ only by a suffix. For example, "InsertarItem" + "Moneda" gives
 * InsertarItemMoneda, and an empty suffix gives plain InsertarItem. The tests use the database
 * shared by the "db" collection, so rows they add stay for the other tests. Each test therefore
 * finds its rows by a unique description or key instead of assuming an empty table. Two facts
 * cover numbering in an emptied table and a catalogue keyed by a code the user supplies.
 */
using System;
using System.Collections;
using System.Linq;
using Xunit;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace Prendario.Tests.ModuloMantenimiento
{
    /// <summary>The catalogues whose rows are a description and a state, each through its own API actions.</summary>
    [Collection("db")]
    public class CatalogosTests
    {
        /// <summary>
        /// Looks up the public method by name alone, so the action must not be overloaded. Any
        /// exception the action throws comes back wrapped in TargetInvocationException.
        /// </summary>
        internal static object Call(object api, string action, params object[] args)
        {
            return api.GetType().GetMethod(action).Invoke(api, args);
        }

        /// <summary>
        /// Reads or writes a public property by name, so the theory can handle entity types it only
        /// learns at run time.
        /// </summary>
        internal static object Get(object o, string name) { return o.GetType().GetProperty(name).GetValue(o); }

        internal static void Set(object o, string name, object value) { o.GetType().GetProperty(name).SetValue(o, value); }

        [Theory]
        [InlineData(typeof(MonedaAPIController), "Moneda", "IdMoneda")]
        [InlineData(typeof(AgenciaAPIController), "AgenciaVehiculo", "IdAgenciaVehiculo")]
        [InlineData(typeof(AnnoVehiculoAPIController), "AnnoVehiculo", "IdAnnoVehiculo")]
        [InlineData(typeof(CampannaAPIController), "Campanna", "IdCampanna")]
        [InlineData(typeof(CarroceriaVehiculoAPIController), "", "IdCarroceriaVehiculo")]
        [InlineData(typeof(CategoriaVehiculoAPIController), "", "IdCategoriaVehiculo")]
        [InlineData(typeof(CondicionesFormalizacionAPIController), "", "IdCondicionesFormalizacion")]
        [InlineData(typeof(EstiloAPIController), "EstiloVehiculo", "IdEstiloVehiculo")]
        [InlineData(typeof(ExcepcionesAPIController), "", "IdExcepcion")]
        [InlineData(typeof(FormaPagoAPIController), "", "IdFormaPago")]
        [InlineData(typeof(ProfesionAPIController), "", "IdProfesion")]
        [InlineData(typeof(SucursalAPIController), "", "IdSucursal")]
        [InlineData(typeof(TipoCuentaAPIController), "", "IdTipoCuenta")]
        [InlineData(typeof(TipoVehiculoAPIController), "TipoVehiculo", "IdTipoVehiculo")]
        [InlineData(typeof(UsoVehiculoAPIController), "UsoVehiculo", "IdUsoVehiculo")]
        [InlineData(typeof(ProgramaCrediticioAPIController), "ProgramaCrediticio", "IdProgramaCrediticio")]
        public void ACatalogueRowIsAddedWithTheNextIdActiveThenEditedAndDeactivated(Type apiType, string suffix, string key)
        {
            object api = Activator.CreateInstance(apiType);
            // Calls the list action afresh on each use, so every read sees the database as it is
            // at that moment.
            Func<IEnumerable> list = () => (IEnumerable)Call(api, "ObtenerItems" + suffix);
            // Takes the highest existing key, or 0 when the catalogue is empty. Convert.ToInt32
            // makes keys of any integral type comparable. For example, keys 1, 2 and 5 give 5, so
            // the new row is expected at 6.
            int max = list().Cast<object>().Select(r => Convert.ToInt32(Get(r, key))).DefaultIfEmpty(0).Max();
            // The entity type comes from the insert action's only parameter, so no table of types
            // is needed.
            Type entity = apiType.GetMethod("InsertarItem" + suffix).GetParameters()[0].ParameterType;

            object nuevo = Activator.CreateInstance(entity);
            Set(nuevo, "Descripcion", "Nuevo " + entity.Name);
            // Estado is sent as false, yet the row is checked for true below. The insert is
            // expected to store every new row as active.
            Set(nuevo, "Estado", false);
            Assert.Equal("EXITOSO", Call(api, "InsertarItem" + suffix, nuevo));
            // The description includes the entity's type name, so Single finds only the row this
            // theory case inserted.
            object row = list().Cast<object>().Single(r => (string)Get(r, "Descripcion") == "Nuevo " + entity.Name);
            Assert.Equal(max + 1, Convert.ToInt32(Get(row, key)));
            Assert.Equal(true, Get(row, "Estado"));

            Set(row, "Descripcion", "Editado " + entity.Name);
            Set(row, "Estado", false);
            Assert.Equal("EXITOSO", Call(api, "ModificarItem" + suffix, row));
            Assert.Equal("EXITOSO", Call(api, "toggleStateItem" + suffix, row));
            // The row is read again by key, since its description has changed. Equals compares the
            // boxed key values.
            row = list().Cast<object>().Single(r => Get(r, key).Equals(Get(row, key)));
            Assert.Equal("Editado " + entity.Name, Get(row, "Descripcion"));
            Assert.Equal(false, Get(row, "Estado"));

            // Convert.ChangeType turns 99999 into the key's own type, because SetValue will not
            // convert a boxed int to another numeric type. Both actions are then expected to
            // report ERROR for an id that matches no row.
            Set(row, key, Convert.ChangeType(99999, Get(row, key).GetType()));
            Assert.Equal("ERROR", Call(api, "ModificarItem" + suffix, row));
            Assert.Equal("ERROR", Call(api, "toggleStateItem" + suffix, row));
        }

        [Fact]
        public void TheFirstRowOfAnEmptyCatalogueGetsId1()
        {
            // Empties the table through a context of its own. The theory above works from the
            // current maximum, so it does not depend on this test's order.
            using (var db = new PrendarioContext())
            {
                db.EstiloVehiculo.RemoveRange(db.EstiloVehiculo);
                db.SaveChanges();
            }
            var api = new EstiloAPIController();
            Assert.Equal("EXITOSO", api.InsertarItemEstiloVehiculo(new EstiloVehiculo { Descripcion = "SEDAN" }));
            Assert.Equal(1, api.ObtenerItemsEstiloVehiculo().Single().IdEstiloVehiculo);
        }

        [Fact]
        public void AnIncomeSourceIsAddedUnderTheCodeTheUserGivesAndNeverWithoutOne()
        {
            // The key here is a code the caller supplies, not a generated number. An insert with
            // no code is expected to fail.
            var api = new TipoFuenteIngresoAPIController();
            Assert.Equal("ERROR", api.InsertarItemTipoFuenteIngreso(new TipoFuenteIngreso { Descripcion = "SIN CODIGO" }));
            Assert.Equal("EXITOSO", api.InsertarItemTipoFuenteIngreso(new TipoFuenteIngreso { IdFuenteIngreso = "ZZ", Descripcion = "RENTAS" }));
            Assert.Equal("EXITOSO", api.ModificarItemTipoFuenteIngreso(new TipoFuenteIngreso { IdFuenteIngreso = "ZZ", Descripcion = "ALQUILERES" }));
            Assert.Equal("EXITOSO", api.toggleStateItemTipoFuenteIngreso(new TipoFuenteIngreso { IdFuenteIngreso = "ZZ", Estado = false }));
            // Trim allows for a code that comes back padded with trailing spaces.
            var row = api.ObtenerItemsTipoFuenteIngreso().Single(t => t.IdFuenteIngreso.Trim() == "ZZ");
            Assert.Equal("ALQUILERES", row.Descripcion);
            Assert.Equal(false, row.Estado);
        }
    }
}
