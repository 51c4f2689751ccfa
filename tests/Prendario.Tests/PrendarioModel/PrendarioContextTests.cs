/*
 * Checks the Entity Framework context against the database: one test runs a one-row query on every
 * DbSet property, so any mapping that does not match the schema fails when it executes. The other
 * test writes a quote, client, application and applicant, then reads them back through navigation
 * properties in a second context.
 */
using System;
using System.Collections;
using System.Data.Entity;
using System.Linq;
using Xunit;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace Prendario.Tests.PrendarioModel
{
    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel with each other, which matters
    /// because they all write to one shared database.
    /// </summary>
    [Collection("db")]
    public class PrendarioContextTests
    {
        [Fact]
        public void EveryEntitySetCanBeQueriedAgainstTheSchema()
        {
            using (var db = new PrendarioContext())
            {
                // Reflection keeps each public property whose type is constructed from DbSet<>, so
                // a newly added entity set is covered without changing the test.
                var sets = typeof(PrendarioContext).GetProperties()
                    .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>));
                foreach (var set in sets)
                {
                    var query = (IQueryable)set.GetValue(db);
                    // The element type is known only at run time, so the call to
                    // Queryable.Take(set, 1) is built as an expression. Enumerating it makes the
                    // provider translate and run the SQL. The loop body is empty because only the
                    // execution is being tested.
                    foreach (var row in (IEnumerable)query.Provider.CreateQuery(
                        System.Linq.Expressions.Expression.Call(typeof(Queryable), "Take", new[] { query.ElementType },
                            query.Expression, System.Linq.Expressions.Expression.Constant(1))))
                    { }
                }
            }
        }

        [Fact]
        public void AnApplicationWithItsQuoteClientAndApplicantIsReadBackThroughItsRelationships()
        {
            using (var db = new PrendarioContext())
            {
                db.Cotizacion.Add(new Cotizacion { IdCotizacion = 9001, IdAgenciaVehiculo = 1, FeCotiza = new DateTime(2026, 1, 5), PrimerNombre = "ANA", MontoPrestamo = 1500000m });
                db.Cliente.Add(new Cliente { IdCliente = 9001, Identificacion = "109990999", PrimerNombre = "ANA" });
                db.Solicitud.Add(new Solicitud { IdSolicitud = 9001, IdCotizacion = 9001, Incidente = 77 });
                db.Solicitante.Add(new Solicitante { IdSolicitud = 9001, IdCliente = 9001, IdTipoSolicitante = 1, EsPrincipal = true });
                // The keys are set explicitly to 9001 so the second context can look the rows up.
                db.SaveChanges();
            }
            // A fresh context makes the reads come from the database rather than from entities the
            // first context still tracks.
            using (var db = new PrendarioContext())
            {
                // The lambda Include loads the quote, and the dotted string path loads each
                // applicant's client along with it.
                var solicitud = db.Solicitud.Include(s => s.Cotizacion).Include("Solicitante.Cliente").Single(s => s.IdSolicitud == 9001);
                Assert.Equal(1500000m, solicitud.Cotizacion.MontoPrestamo);
                Assert.Equal("109990999", solicitud.Solicitante.Single().Cliente.Identificacion);
                // Reads the same link from the other side, through the quote's collection of
                // applications.
                Assert.Equal(9001, db.Cotizacion.Include(c => c.Solicitud).Single(c => c.IdCotizacion == 9001).Solicitud.Single().IdSolicitud);
            }
        }
    }
}
