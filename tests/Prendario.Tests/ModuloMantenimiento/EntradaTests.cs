/*
 * Covers how the maintenance module is entered. Home/Index turns a BPM task into a redirect to the
 * Mantenimiento form, with the user and step encrypted in the query string. The file also checks
 * that the catalogue menu lists only active rows, that sign-in checks the password, and that a
 * form gets its control settings. For the task, an incident is begun through UltimusStore in the
 * folder named by the Ultimus.Store appSetting. The task's user and id go into request cookies on
 * an Http context, and the redirect URL is returned for checking.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Ultimus.StandIn;
using Ultimus.Utilitarios;
using Xunit;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace Prendario.Tests.ModuloMantenimiento
{
    /// <summary>Entering from a BPM task, the catalogue menu, sign-in and form settings.</summary>
    [Collection("db")]
    public class EntradaTests
    {
        [Fact]
        public void HomeOpensTheFormOfTheTaskStepWithTheTaskValuesEncrypted()
        {
            // Under Mono a System.Web cookie (or HttpUtility) switches its AppDomain to the web configuration, and the
            // test's appSettings are lost from then on; so the task is opened in an AppDomain of its own.
            AppDomain domain = AppDomain.CreateDomain("home", null, AppDomain.CurrentDomain.SetupInformation);
            // The finally block unloads the domain even when an assertion fails.
            try
            {
                // Home derives from MarshalByRefObject, so this creates it inside the new domain
                // and returns a proxy. AbrirTarea runs there, and only the URL string comes back.
                var home = (Home)domain.CreateInstanceAndUnwrap(typeof(Home).Assembly.FullName, typeof(Home).FullName);
                string url = home.AbrirTarea("PRENDARIO/admin");
                Assert.StartsWith("~/Mantenimiento/Index?UserID=", url);
                // Splits each name=value pair on '=' and takes the second piece, with no URL
                // decoding. The decrypt calls below therefore get the values exactly as written
                // into the URL.
                var query = url.Split('?')[1].Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
                Assert.Equal("PRENDARIO/admin", new Crypt().DecryptString(query["UserID"]));
                Assert.Equal("Mantenimiento", new Crypt().DecryptString(query["Step"]));
                Assert.Equal("5", new Crypt().DecryptString(new HomeController().Encrypt(5)));
            }
            finally { AppDomain.Unload(domain); }
        }

        /// <summary>Home/Index with the task's cookies, on a request, response and session of its own.</summary>
        public class Home : MarshalByRefObject
        {
            public string AbrirTarea(string usuario)
            {
                // Begin throws ArgumentException for a user missing from Users.xml. It opens the
                // incident's first task at step "Mantenimiento".
                var tarea = UltimusStore.Begin(UltimusStore.Folder, "ModuloMantenimiento", "Mantenimiento", usuario);
                var http = new Http(new NameValueCollection());
                // tarea.User is the id taken from Users.xml, not the login as passed in.
                http.Request.Cookies.Add(new HttpCookie("UserID", tarea.User));
                http.Request.Cookies.Add(new HttpCookie("TaskID", tarea.TaskId));
                var home = new HomeController();
                // Binds the controller to the Http context, so Request and Session inside the
                // controller come from it.
                home.ControllerContext = new ControllerContext(http, new RouteData(), home);
                // Index is expected to redirect. Any other kind of result makes the cast throw
                // InvalidCastException.
                return ((RedirectResult)home.Index()).Url;
            }
        }

        [Fact]
        public void TheMenuListsOnlyTheActiveCatalogues()
        {
            using (var db = new PrendarioContext())
            {
                // Adds an inactive row, which stays in the shared database. The menu must leave it
                // out while still listing the seeded Moneda row.
                db.MantenimientoCatalogos.Add(new MantenimientoCatalogos { Catalogo = "Retirado", Vista = "Retirado/Retirado", Estado = false });
                db.SaveChanges();
            }
            var menu = new MantenimientoAPIController().ObtenerMantenimientoCatalogos();
            Assert.Contains(menu, m => m.Vista == "Moneda/Moneda");
            Assert.DoesNotContain(menu, m => m.Catalogo == "Retirado");
        }

        [Theory]
        [InlineData("admin", true)]
        [InlineData("otra", false)]
        public void SignInChecksThePasswordAndGivesTheSignaturePath(string contrasena, bool autenticado)
        {
            // A wrong password is expected to give false and no signature path.
            var resultado = new GlobalAPIController().UserAutenticate(new CredencialesUsuario { Usuario = "PRENDARIO/admin", Contrasena = contrasena });
            Assert.Equal(autenticado, resultado.Autenticado);
            Assert.Equal(autenticado ? "admin.png" : null, resultado.RutaFirma);
        }

        [Fact]
        public void AFormGetsItsControlSettings()
        {
            var settings = new GlobalAPIController().GetControlsSettings("filtro", "Moneda");
            Assert.Equal("Moneda", settings.KeyFormulario);
            Assert.Equal("{}", settings.Settings);
        }
    }
}
