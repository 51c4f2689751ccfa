/*
 * Two private helpers stage a quote's child rows, its rate conditions and its executive, on a
 * context the caller supplies. Each builds new entities tied to the given quote id, copies chosen
 * fields from the incoming objects and adds them to the context. Neither saves, so nothing is
 * written until the caller calls SaveChanges.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http.Headers;
    using System.Net.Http;
    using System.Web.Http;
    using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
    using System.Data.SqlClient;
    using NLog;
    using System.Data.Entity;
    using Newtonsoft.Json;
    using System.Data.Common;
    using System.Data.Entity.Core.Objects;
    using System.Web.Http.Filters;

    public partial class CotizacionAPIController : ApiController
    {
        private void AgregarCondicionesTasaCotizacion(PrendarioContext db, int IdCotizacion, ICollection<CondicionesTasaCotizacion> condicionesTasaCotizacion)
        {
            // Ids start at 1 on an empty table and otherwise continue from the largest saved id,
            // so with a maximum of 7 and two conditions the new rows get 8 and 9.
            int IdCondicionesTasaCotizacion = 1;
            if (db.CondicionesTasaCotizacion.Count() > 0)
                IdCondicionesTasaCotizacion = db.CondicionesTasaCotizacion.Max(q => q.IdCondicionesTasaCotizacion) + 1;

            // An empty collection adds no rows.
            foreach (CondicionesTasaCotizacion ct in condicionesTasaCotizacion)
            {
                var rt = new CondicionesTasaCotizacion();
                rt.IdCondicionesTasaCotizacion = IdCondicionesTasaCotizacion;
                rt.IdCotizacion = IdCotizacion;
                rt.Periodo = ct.Periodo;
                rt.IdTipoTasaReferencia = ct.IdTipoTasaReferencia;
                rt.IdTipoTasa = ct.IdTipoTasa;
                rt.TasaReferencia = ct.TasaReferencia;
                rt.PlazoMeses = ct.PlazoMeses;
                rt.Spread = ct.Spread;
                rt.TasaMinima = ct.TasaMinima;
                rt.IdPeriodoReajuste = ct.IdPeriodoReajuste;
                db.CondicionesTasaCotizacion.Add(rt);
                IdCondicionesTasaCotizacion++;
            }
        }

        private void AgregarEjecutivo(PrendarioContext db, int IdCotizacion, EjecutivoCotizacion EjecutivoCotizacion)
        {
            // Only the listed fields are copied onto a fresh entity, so any other value on the
            // input is dropped.
            var rt = new EjecutivoCotizacion();
            rt.IdCotizacion = IdCotizacion;
            rt.NombreEjecutivo = EjecutivoCotizacion.NombreEjecutivo;
            rt.CodOficial = EjecutivoCotizacion.CodOficial;
            rt.LoginEjecutivo = EjecutivoCotizacion.LoginEjecutivo;
            rt.Telefono = EjecutivoCotizacion.Telefono;
            rt.Email = EjecutivoCotizacion.Email;
            db.EjecutivoCotizacion.Add(rt);
        }
    }
}
