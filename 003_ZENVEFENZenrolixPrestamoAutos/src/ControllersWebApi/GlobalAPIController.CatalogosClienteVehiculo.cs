using System;
using System.Web.Http;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class GlobalAPIController: ApiController
    {
        #region Catalogos
        /// <summary>
        /// Esta funcion devuelve en una lista las el nivel deducacion y el codigo de dicho nivel.
        /// Si el parametro de la funcion es null trae toda la lista de las etapas.
        /// Si el parametro tiene un valor con la descripcion de la etapa que especifica el cliente trae esa etapa .
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerNivelEducacion(string filtro = null)
        {
            // This stays null until ToList succeeds. If the query throws, the exception is logged
            // and the caller receives null, not an empty list.
            List<JsonCatalogos> listaNivelEducacion = null;
            try
            {
                // A new context per call is disposed when the block ends. No tracked entities
                // outlive the request.
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    // The cast on the first lambda is what makes both branches of the conditional
                    // an Expression rather than a delegate. Without it the compiler would pick
                    // Func, Where would run in memory over the whole table, and the filter would
                    // no longer be translated to SQL.
                    listaNivelEducacion = contexto.NivelEducacion
                        .Where(string.IsNullOrWhiteSpace(filtro) ? (Expression<Func<NivelEducacion, bool>>)(t => (t.Estado == true)) : t => (t.Estado == true && t.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true))
                        // The SQLite provider leaves int.ToString() untranslated, so the projection runs in memory.
                        .AsEnumerable().Select(t => new JsonCatalogos { codigo = t.IdNivelEducacion.ToString(), descripcion = t.Descripcion }).ToList();
                }
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the HTTP caller sees a normal
                // response carrying whatever the list variable holds.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaNivelEducacion;
        }

        /// <summary>
        /// Esta funcion devuelve en una lista los registros de estado civil y su codigo.
        /// Si el parametro de la funcion es null trae toda la lista de los estados civil.
        /// Si el parametro tiene un valor con la descripcion del estado civil que especifica el cliente trae ese estado civil .
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerEstadoCivil(string filtro = null)
        {
            // This stays null until ToList succeeds. On any exception the method logs it and
            // returns null.
            List<JsonCatalogos> listaEstadoCivil = null;
            try
            {
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    listaEstadoCivil = contexto.EstadoCivil
                        .Where(string.IsNullOrWhiteSpace(filtro) ? (Expression<Func<EstadoCivil, bool>>)(t => (t.Estado == true)) : t => (t.Estado == true && t.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true))
                        .Select(t => new JsonCatalogos { codigo = t.IdEstadoCivil.Trim(), descripcion = t.Descripcion }).ToList();
                }
            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaEstadoCivil;
        }

        /// <summary>
        /// Esta funcion devuelve en una lista las condiciones de vivienda  y su codigo.
        /// Si el parametro de la funcion es null trae toda la lista de las condiciones de vivienda.
        /// Si el parametro tiene un valor con la descripcion de la condicion que especifica el cliente trae esas condiciones .
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerCondicionVivienda(string filtro = null)
        {
            // This stays null until ToList succeeds. On any exception the method logs it and
            // returns null.
            List<JsonCatalogos> listaCondicionVivienda = null;
            try
            {
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    listaCondicionVivienda = contexto.CondicionVivienda
                        .Where(string.IsNullOrWhiteSpace(filtro) ? (Expression<Func<CondicionVivienda, bool>>)(t => (t.Estado == true)) : t => (t.Estado == true && t.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true))
                        // The SQLite provider leaves int.ToString() untranslated, so the projection runs in memory.
                        .AsEnumerable().Select(t => new JsonCatalogos { codigo = t.IdCondicionVivienda.ToString(), descripcion = t.Descripcion }).ToList();
                }
            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaCondicionVivienda;
        }

        /// <summary>
        /// Esta funcion devuelve en una lista los Agencia de Vehiculo y es id.
        /// Si el parametro de la funcion es null trae toda la lista de los Agencia de Vehiculo.
        /// Si el parametro tiene un valor con la descripcion del Agencia de Vehiculo que especifica el cliente trae esas Agencia de Vehiculo .
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerAgenciaVehiculo(string filtro = null)
        {
            List<JsonCatalogos> listaCatalogos = null;
            List<AgenciaVehiculo> result;
            try
            {
                // Unlike the first three lists, this one is created before the query runs. On
                // failure the caller gets an empty list, or the entries added before an exception
                // in the loop, never null.
                listaCatalogos = new List<JsonCatalogos>();
                result = new List<AgenciaVehiculo>();
                JsonCatalogos elemtJsonCatalogos;
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    // Both branches call ToList inside the using block, so the query runs while
                    // the context is still open. Only Estado == true rows are kept. A
                    // whitespace-only filter is treated as no filter.
                    if (string.IsNullOrWhiteSpace(filtro))
                        result = contexto.AgenciaVehiculo.Where(e => e.Estado == true).ToList();
                    else
                        result = contexto.AgenciaVehiculo.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado==true)).ToList();


                    // Mapping happens in memory after the query, so Trim here is plain .NET string
                    // trimming. A row with a null Descripcion throws at ToString, which the catch
                    // below logs, and the caller keeps the entries added so far.
                    foreach (var e in result)
                    {

                        elemtJsonCatalogos = new JsonCatalogos();
                        elemtJsonCatalogos.codigo = e.IdAgenciaVehiculo.ToString().Trim();
                        elemtJsonCatalogos.descripcion = e.Descripcion.ToString().Trim();
                        listaCatalogos.Add(elemtJsonCatalogos);

                    }
                }

            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaCatalogos;
        }

        /// <summary>
        /// Esta funcion devuelve en una lista los Anno de Vehiculo y es id.
        /// Si el parametro de la funcion es null trae toda la lista de los Anno de Vehiculo.
        /// Si el parametro tiene un valor con la descripcion del Anno de Vehiculo que especifica el cliente trae esas Anno de Vehiculo .
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerAnnoVehiculo(string filtro = null)
        {
            List<JsonCatalogos> listaCatalogos = null;
            List<AnnoVehiculo> result;
            try
            {
                // Created before the query, so a failure returns an empty or partly filled list
                // rather than null.
                listaCatalogos = new List<JsonCatalogos>();
                result = new List<AnnoVehiculo>();
                JsonCatalogos elemtJsonCatalogos;
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    // Both branches keep only active rows. The filter comparison ignores case and
                    // surrounding spaces, and a whitespace-only filter lists every active year.
                    if (string.IsNullOrWhiteSpace(filtro))
                        result = contexto.AnnoVehiculo.Where(e=>e.Estado==true).ToList();
                    else
                        result = contexto.AnnoVehiculo.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado==true)).ToList();


                    // The loop runs on materialized rows. Codes and descriptions are trimmed in
                    // memory, so padded database values reach the client without the padding.
                    foreach (var e in result)
                    {

                        elemtJsonCatalogos = new JsonCatalogos();
                        elemtJsonCatalogos.codigo = e.IdAnnoVehiculo.ToString().Trim();
                        elemtJsonCatalogos.descripcion = e.Descripcion.ToString().Trim();
                        listaCatalogos.Add(elemtJsonCatalogos);

                    }
                }

            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaCatalogos;
        }

        /// <summary>
        /// Esta funcion devuelve en una lista las marcas de Vehiculo y es id.
        /// Si el parametro de la funcion es null trae toda la lista de las marca  de Vehiculo.
        /// Si el parametro tiene un valor con la descripcion de la marca de Vehiculo que especifica el cliente trae esas Marca de Vehiculo .
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerMarcaVehiculo(string filtro = null)
        {
            List<JsonCatalogos> listaCatalogos = null;
            List<MarcaVehiculo> result;
            try
            {
                // Created before the query, so a failure returns an empty or partly filled list
                // rather than null.
                listaCatalogos = new List<JsonCatalogos>();
                result = new List<MarcaVehiculo>();
                JsonCatalogos elemtJsonCatalogos;
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    // Both branches keep only active makes. The filter is matched
                    // case-insensitively after trimming.
                    if (string.IsNullOrWhiteSpace(filtro))
                        result = contexto.MarcaVehiculo.Where(e=>e.Estado==true).ToList();
                    else
                        result = contexto.MarcaVehiculo.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado==true)).ToList();


                    foreach (var e in result)
                    {

                        elemtJsonCatalogos = new JsonCatalogos();
                        elemtJsonCatalogos.codigo = e.IdMarcaVehiculo.ToString().Trim();
                        elemtJsonCatalogos.descripcion = e.Descripcion.ToString().Trim();
                        listaCatalogos.Add(elemtJsonCatalogos);
                    }

                }

            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaCatalogos;
        }

        /// <summary>
        /// Esta funcion devuelve en una lista el estilo de Vehiculo y es id.
        /// Si el parametro de la funcion es null trae toda la lista el estilo  de Vehiculo.
        /// Si el parametro tiene un valor con la descripcion de la estilo de Vehiculo que especifica el cliente trae estilo de Vehiculo .
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerEstiloVehiculo(string filtro = null)
        {
            List<JsonCatalogos> listaCatalogos = null;
            List<EstiloVehiculo> result;
            try
            {
                // Created before the query, so a failure returns an empty or partly filled list
                // rather than null.
                listaCatalogos = new List<JsonCatalogos>();
                result = new List<EstiloVehiculo>();
                JsonCatalogos elemtJsonCatalogos;
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    // Both branches keep only active styles. The filter is matched
                    // case-insensitively after trimming.
                    if (string.IsNullOrWhiteSpace(filtro))
                        result = contexto.EstiloVehiculo.Where(e=>e.Estado==true).ToList();
                    else
                        result = contexto.EstiloVehiculo.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado==true)).ToList();


                    foreach (var e in result)
                    {

                        elemtJsonCatalogos = new JsonCatalogos();

                        elemtJsonCatalogos.codigo = e.IdEstiloVehiculo.ToString().Trim();
                        elemtJsonCatalogos.descripcion = e.Descripcion.ToString().Trim();
                        listaCatalogos.Add(elemtJsonCatalogos);

                    }
                }

            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaCatalogos;
        }

        /// <summary>
        /// Esta funcion devuelve en una lista el uso de Vehiculo y es id.
        /// Si el parametro de la funcion es null trae toda la lista el uso  de Vehiculo.
        /// Si el parametro tiene un valor con la descripcion de la uso de Vehiculo que especifica el cliente trae esas uso de Vehiculo .
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerUsoVehiculo(string filtro = null)
        {
            List<JsonCatalogos> listaCatalogos = null;
            List<UsoVehiculo> result;
            try
            {
                // Created before the query, so a failure returns an empty or partly filled list
                // rather than null.
                listaCatalogos = new List<JsonCatalogos>();
                result = new List<UsoVehiculo>();
                JsonCatalogos elemtJsonCatalogos;
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    // Both branches keep only active uses. The filter is matched
                    // case-insensitively after trimming.
                    if (string.IsNullOrWhiteSpace(filtro))
                        result = contexto.UsoVehiculo.Where(e=>e.Estado==true).ToList();
                    else
                        result = contexto.UsoVehiculo.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado==true)).ToList();


                    foreach (var e in result)
                    {

                        elemtJsonCatalogos = new JsonCatalogos();

                        elemtJsonCatalogos.codigo = e.IdUsoVehiculo.ToString().Trim();
                        elemtJsonCatalogos.descripcion = e.Descripcion.ToString().Trim();
                        listaCatalogos.Add(elemtJsonCatalogos);

                    }
                }

            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaCatalogos;
        }

        /// <summary>
        /// Esta funcion devuelve en una lista los tipos de tracciones y sus id.
        /// Si el parametro de la funcion es null trae toda la lista de las tracciones.
        /// Si el parametro tiene un valor con la descripcion del tipo de traccione que especifica el cliente trae ese tipo de traccion .
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoTraccion(string filtro = null)
        {
            List<JsonCatalogos> listaCatalogos = null;
            List<TipoTraccion> result;
            try
            {
                // Created before the query, so a failure returns an empty or partly filled list
                // rather than null.
                listaCatalogos = new List<JsonCatalogos>();
                result = new List<TipoTraccion>();
                JsonCatalogos elemtJsonCatalogos;
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    // Both branches keep only active drive types. The filter is matched
                    // case-insensitively after trimming.
                    if (string.IsNullOrWhiteSpace(filtro))
                        result = contexto.TipoTraccion.Where(e=>e.Estado==true).ToList();
                    else
                        result = contexto.TipoTraccion.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado==true)).ToList();


                    foreach (var e in result)
                    {

                        elemtJsonCatalogos = new JsonCatalogos();

                        elemtJsonCatalogos.codigo = e.IdTipoTraccion.ToString().Trim();
                        elemtJsonCatalogos.descripcion = e.Descripcion.ToString().Trim();
                        listaCatalogos.Add(elemtJsonCatalogos);

                    }
                }

            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaCatalogos;
        }

        /// <summary>
        /// Esta funcion devuelve en una lista los tipos de transmisiones y sus id.
        /// Si el parametro de la funcion es null trae toda la lista de las transmisiones.
        /// Si el parametro tiene un valor con la descripcion del tipo de transmision que especifica el cliente trae ese tipo de transmision.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoTransmision(string filtro = null)
        {
            List<JsonCatalogos> listaCatalogos = null;
            List<TipoTransmision> result;
            try
            {
                // Created before the query, so a failure returns an empty or partly filled list
                // rather than null.
                listaCatalogos = new List<JsonCatalogos>();
                result = new List<TipoTransmision>();
                JsonCatalogos elemtJsonCatalogos;
                using (PrendarioContext contexto = new PrendarioContext())
                {
                    // Both branches keep only active transmissions. The filter is matched
                    // case-insensitively after trimming.
                    if (string.IsNullOrWhiteSpace(filtro))
                        result = contexto.TipoTransmision.Where(e=>e.Estado==true).ToList();
                    else
                        result = contexto.TipoTransmision.Where(e => (e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true) && (e.Estado==true)).ToList();


                    // Rows are copied into JsonCatalogos so the response carries only codigo and
                    // descripcion, not the entity.
                    foreach (var e in result)
                    {

                        elemtJsonCatalogos = new JsonCatalogos();

                        elemtJsonCatalogos.codigo = e.IdTipoTransmision.ToString().Trim();
                        elemtJsonCatalogos.descripcion = e.Descripcion.ToString().Trim();
                        listaCatalogos.Add(elemtJsonCatalogos);

                    }
                }

            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
            return listaCatalogos;
        }
        #endregion

    }
}
