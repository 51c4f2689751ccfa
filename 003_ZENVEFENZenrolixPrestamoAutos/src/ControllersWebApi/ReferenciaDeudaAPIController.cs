/*
 * Exposes Web API actions that read, save and delete an application's SituacionActual and
 * SituacionHistorica debt rows for a client, serve fixed code lists used by those records, total a
 * client's debts and call the CIC interface. Each database action opens its own PrendarioContext
 * for a single call, so no tracked entity outlives a request; the only state shared between
 * actions is the log writer. ObtenerDeudasCliente sums SituacionActual rows by matching the same
 * currency description text that ObtenerMoneda lists. ObtenerDeudasCIC reduces the CIC result to
 * an update date and a small XML list and stores both on the Cliente row, while EvaluarDeudasCIC
 * only forwards a request and returns the verdict text. Every action catches its exceptions, logs
 * them and answers with an ERROR code or a default value instead of failing the HTTP call.
 */
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System;
using System.Data.Entity.Validation;
using System.Text;
using System.Xml;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales;
using Ultimus.Utilitarios;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using Moneda = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumMoneda;
using TipoSolicitante = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumTipoSolicitante;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    /// <summary>
    /// Actions return plain objects that Web API serializes; because each one wraps its work in
    /// try/catch, callers must check CodigoRespuesta or look for empty, null or false results
    /// rather than expect HTTP errors.
    /// </summary>
    public class ReferenciaDeudaAPIController : ApiController
    {
        private Crypt crypt = new Crypt();
        /// <summary>
        /// Written to by every catch block in the class, always with the same source name string,
        /// so all failures of these actions are recorded under one label.
        /// </summary>
        Ultimus.Utilitarios.LogFile log = new Ultimus.Utilitarios.LogFile();
        #region Listas
        [HttpGet]
        public List<SituacionHistorica> ListarSituacionHistorica(int idSolicitud, int idCliente)
        {
            // Starts as an empty list so a failed query still returns an empty array instead of
            // null.
            List<SituacionHistorica> respuesta = new List<SituacionHistorica>();
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Both ids must match, so rows of the same client under another application
                    // are excluded; an unknown pair simply yields an empty list.
                    respuesta = context.SituacionHistorica.Where(t => t.IdSolicitud == idSolicitud && t.IdCliente == idCliente).ToList();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public List<SituacionActual> ListarSituacionActual(int idSolicitud, int idCliente)
        {
            // Same empty-list default as ListarSituacionHistorica.
            List<SituacionActual> respuesta = new List<SituacionActual>();
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Filters on the same application and client pair as the historical list.
                    respuesta = context.SituacionActual.Where(t => t.IdSolicitud == idSolicitud && t.IdCliente == idCliente).ToList();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public Cliente ObtenerDataClienteReferenciaDeudas(int idSolicitud, int idCliente)
        {
            // Replaced by the query result below, so this new object only survives if the query
            // itself throws.
            Cliente respuesta = new Cliente();
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Follows the Solicitante link to its Cliente; when no applicant row matches
                    // the pair, FirstOrDefault gives null, the next line throws, and the catch
                    // logs it so the method returns null.
                    respuesta = context.Solicitante.Where(t => t.IdSolicitud == idSolicitud && t.IdCliente == idCliente).Select(c => c.Cliente).FirstOrDefault();
                    // Loads the ComportamientoPagoHistorico row by the code stored on the client
                    // and attaches it before the context is disposed, so it travels in the
                    // serialized response; a client without a code gets null here.
                    respuesta.ComportamientoPagoHistorico = context.ComportamientoPagoHistorico.Where(t => t.IdComportamientoPagoHistorico == respuesta.IdComportamientoPagoHistorico).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }
        #endregion

        #region Métodos
        [HttpGet]
        public SituacionHistorica ObtenerSituacionHistorica(int id)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // First throws when no row has this id; the catch logs it and returns null, so
                    // callers see the same null for a missing id and for a database error.
                    return context.SituacionHistorica.First(t => t.IdSituacionHistorica == id);
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return null;
            }
        }

        [HttpGet]
        public SituacionActual ObtenerSituacionActual(int id)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Same First-or-null behaviour as ObtenerSituacionHistorica, over
                    // SituacionActual ids.
                    return context.SituacionActual.First(t => t.IdSituacionActual == id);
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return null;
            }
        }

        [HttpGet]
        public bool EliminarSituacionActual(int id)
        {
            try
            {
                SituacionActual respuesta;
                using (PrendarioContext context = new PrendarioContext())
                {
                    // A missing id gives null here and Entry(null) throws, so an unknown id ends
                    // in the catch and the method answers false.
                    respuesta = context.SituacionActual.FirstOrDefault(s => s.IdSituacionActual == id);
                    // Marking the loaded entity Deleted makes SaveChanges issue one DELETE for it.
                    context.Entry(respuesta).State = System.Data.Entity.EntityState.Deleted;
                    context.SaveChanges();
                }
                // True is returned only once SaveChanges has finished without an exception.
                return true;
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return false;
            }
        }

        [HttpGet]
        public bool EliminarSituacionHistorica(int id)
        {
            try
            {
                SituacionHistorica respuesta;
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Same lookup as EliminarSituacionActual; an unknown id also ends as false.
                    respuesta = context.SituacionHistorica.FirstOrDefault(s => s.IdSituacionHistorica == id);
                    // The delete is sent only by the SaveChanges call that follows.
                    context.Entry(respuesta).State = System.Data.Entity.EntityState.Deleted;
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return false;
            }
        }

        #endregion

        #region Guardar

        [HttpPost]
        public BaseJsonMetadata GuardarPuntajes(Cliente req)
        {
            BaseJsonMetadata response = new BaseJsonMetadata();
            try
            {
                // 0 is the int default, so a body without IdCliente is rejected here before any
                // database work.
                if (req.IdCliente == 0)
                {
                    response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                    response.DescripcionRespuesta = "Falta el id del cliente";
                    return response;
                }

                using (PrendarioContext context = new PrendarioContext())
                {
                    // If no Cliente has this id, respuesta is null and the following property
                    // access throws; that reaches the general catch and the response carries the
                    // exception message.
                    var respuesta = context.Cliente.Where(c => c.IdCliente == req.IdCliente).FirstOrDefault();
                    // Only supplied values overwrite: a null CICPuntajeFinal or an empty
                    // IdComportamientoPagoHistorico keeps the stored value, so posting just a
                    // score of 3.5 leaves the stored code untouched.
                    if (req.CICPuntajeFinal.HasValue)
                        respuesta.CICPuntajeFinal = req.CICPuntajeFinal;
                    if (!string.IsNullOrEmpty(req.IdComportamientoPagoHistorico))
                        respuesta.IdComportamientoPagoHistorico = req.IdComportamientoPagoHistorico;
                    // The entity was loaded by this same context, so Attach finds it already
                    // tracked; setting Modified makes SaveChanges write every column of the row,
                    // not only the two that may have changed.
                    context.Cliente.Attach(respuesta);
                    context.Entry(respuesta).State = System.Data.Entity.EntityState.Modified;
                    context.SaveChanges();
                }
                response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (DbEntityValidationException dbEx)
            {
                // Flattens every property error of every failing entity into one list of messages.
                var errorMessages = dbEx.EntityValidationErrors
                    .SelectMany(x => x.ValidationErrors)
                    .Select(x => x.ErrorMessage);

                // Joined with "; ", so two failures read as the exception text followed by "msgA;
                // msgB".
                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = dbEx.Message + " The validation errors are: " + fullErrorMessage;
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = exceptionMessage;
                // Logs the combined text rather than the exception object so the individual
                // validation messages are kept.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return response;
        }

        [HttpPost]
        public JsonGuardarParticipanteResponse GuardarSituacionActual(SituacionActual s)
        {
            JsonGuardarParticipanteResponse response = new JsonGuardarParticipanteResponse();
            try
            {
                // IdCliente is nullable on this entity; null and 0 are both rejected with the same
                // message and nothing is saved.
                if (s.IdCliente == null || s.IdCliente == 0)
                {
                    response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                    response.DescripcionRespuesta = "Falta el id del deudor";
                    return response;
                }

                using (PrendarioContext context = new PrendarioContext())
                {
                    // Id 0 means a new row: the next id is worked out in code as the table's
                    // current maximum plus one, e.g. stored ids 1, 2 and 7 give 8, and an empty
                    // table gives 1.
                    if (s.IdSituacionActual == 0)
                    {
                        s.IdSituacionActual = context.SituacionActual.Count() == 0 ? 1 : context.SituacionActual.Max(q => q.IdSituacionActual) + 1;
                        context.SituacionActual.Add(s);
                    }
                    else
                    {
                        // Setting the state through Entry attaches the posted object, so the
                        // Attach that follows has nothing left to do; Modified then makes
                        // SaveChanges update every mapped column from the posted values, so fields
                        // left out of the request body are written with their default values.
                        context.Entry(s).State = System.Data.Entity.EntityState.Unchanged;
                        context.SituacionActual.Attach(s);
                        context.Entry(s).State = System.Data.Entity.EntityState.Modified;
                    }
                    // Runs the INSERT or UPDATE; an update whose id matches no row affects
                    // nothing, which EF raises as an exception that the general catch turns into
                    // ERROR.
                    context.SaveChanges();
                }
                response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (DbEntityValidationException dbEx)
            {
                var errorMessages = dbEx.EntityValidationErrors
                    .SelectMany(x => x.ValidationErrors)
                    .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);
                // Same message shape as in GuardarPuntajes: the exception text, then the joined
                // validation messages.
                var exceptionMessage = dbEx.Message + " The validation errors are: " + fullErrorMessage;
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return response;
        }

        [HttpPost]
        public JsonGuardarParticipanteResponse GuardarSituacionHistorica(SituacionHistorica s)
        {
            JsonGuardarParticipanteResponse response = new JsonGuardarParticipanteResponse();
            try
            {
                // Same null-or-0 check on IdCliente as GuardarSituacionActual.
                if (s.IdCliente == null || s.IdCliente == 0)
                {
                    response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                    response.DescripcionRespuesta = "Falta el id del deudor";
                    return response;
                }

                using (PrendarioContext context = new PrendarioContext())
                {
                    if (s.IdSituacionHistorica == 0)
                    {
                        // Same maximum-plus-one numbering, but over SituacionHistorica ids, so the
                        // two tables are numbered independently of each other.
                        s.IdSituacionHistorica = context.SituacionHistorica.Count() == 0 ? 1 : context.SituacionHistorica.Max(q => q.IdSituacionHistorica) + 1;
                        context.SituacionHistorica.Add(s);
                    }
                    else
                    {
                        // Same attach-then-Modified update as GuardarSituacionActual; every column
                        // is written from the posted object.
                        context.Entry(s).State = System.Data.Entity.EntityState.Unchanged;
                        context.SituacionHistorica.Attach(s);
                        context.Entry(s).State = System.Data.Entity.EntityState.Modified;
                    }
                    context.SaveChanges();
                }
                response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (DbEntityValidationException dbEx)
            {
                var errorMessages = dbEx.EntityValidationErrors
                    .SelectMany(x => x.ValidationErrors)
                    .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);
                // Combined into one text that is both returned and logged.
                var exceptionMessage = dbEx.Message + " The validation errors are: " + fullErrorMessage;
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return response;
        }
        #endregion

        #region Catálogos
        [HttpGet]
        public List<JsonCatalogos> ObtenerMoneda(string filtro = null)
        {
            // Null until the try body builds the list.
            List<JsonCatalogos> respuesta = null;

            try
            {
                respuesta = new List<JsonCatalogos>();
                // ObtenerDeudasCliente filters SituacionActual.Moneda by these exact descripcion
                // strings, so changing this text without changing that query leaves rows out of
                // the totals.
                respuesta.Add(new JsonCatalogos() { codigo = "1", descripcion = "N - COLONES O UNIDADES DE DESARROLLO" });
                respuesta.Add(new JsonCatalogos() { codigo = "2", descripcion = "E - DIVISA EXTRANJERA" });
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoOperacion(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;

            try
            {
                respuesta = new List<JsonCatalogos>();
                // codigo is the list position, from 1 to 7, while descripcion carries its own
                // numbering text.
                respuesta.Add(new JsonCatalogos() { codigo = "1", descripcion = "1 - 98 DIRECTA" });
                respuesta.Add(new JsonCatalogos() { codigo = "2", descripcion = "2 - CRÉDITO CON OBLIGACIÓN DE DESEMBOLSO" });
                respuesta.Add(new JsonCatalogos() { codigo = "3", descripcion = "3 - TARJETAS DE CRÉDITO" });
                respuesta.Add(new JsonCatalogos() { codigo = "4", descripcion = "4 - LÍNEAS DE UTILIZACIÓN AUTOMÁTICA" });
                respuesta.Add(new JsonCatalogos() { codigo = "5", descripcion = "5 - LÍNEA DE CRÉDITO CON COMPROMISO" });
                respuesta.Add(new JsonCatalogos() { codigo = "6", descripcion = "6 - LÍNEA DE CRÉDITO SIN COMPROMISO" });
                respuesta.Add(new JsonCatalogos() { codigo = "7", descripcion = "7 - 99 CONTINGENCIA CREDITICIA" });
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerCondicion(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;

            try
            {
                respuesta = new List<JsonCatalogos>();
                // codigo and descripcion are identical, so the value a record keeps is the visible
                // label itself.
                respuesta.Add(new JsonCatalogos() { codigo = "DEUDOR", descripcion = "DEUDOR" });
                respuesta.Add(new JsonCatalogos() { codigo = "CO-DEUDOR", descripcion = "CO-DEUDOR" });
                respuesta.Add(new JsonCatalogos() { codigo = "FIADOR/AVALISTA", descripcion = "FIADOR/AVALISTA" });
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerEstadoOperacion(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;

            try
            {
                respuesta = new List<JsonCatalogos>();
                // codigo is the label without its numeric prefix; the numbers 1 to 5 and 91 to 99
                // appear only inside descripcion.
                respuesta.Add(new JsonCatalogos() { codigo = "VIGENTE", descripcion = "1 - VIGENTE" });
                respuesta.Add(new JsonCatalogos() { codigo = "VENCIDA <= A 90 DÍAS", descripcion = "2 - VENCIDA <= A 90 DÍAS" });
                respuesta.Add(new JsonCatalogos() { codigo = "VENCIDA A >  90 DÍAS Y <= 180 DÍAS", descripcion = "3 - VENCIDA A > 90 DÍAS Y <= 180 DÍAS" });
                respuesta.Add(new JsonCatalogos() { codigo = "VENCIDA > A 180 DÍAS", descripcion = "4 - 94 VENCIDA > A 180 DÍAS" });
                respuesta.Add(new JsonCatalogos() { codigo = "COBRO JUDICIAL", descripcion = "5 - 93 COBRO JUDICIAL" });
                respuesta.Add(new JsonCatalogos() { codigo = "NORMAL", descripcion = "91 NORMAL" });
                respuesta.Add(new JsonCatalogos() { codigo = "ARREGLO DE PAGO", descripcion = "92 - ARREGLO DE PAGO" });
                respuesta.Add(new JsonCatalogos() { codigo = "ADMINIStrACIÓN INTERVENCIÓN JUDICIAL", descripcion = "95 - ADMINIStrACIÓN INTERVENCIÓN JUDICIAL" });
                respuesta.Add(new JsonCatalogos() { codigo = "ADMINIStrACIÓN INTERVENCIÓN SUGEF", descripcion = "96 - ADMINIStrACIÓN INTERVENCIÓN SUGEF" });
                respuesta.Add(new JsonCatalogos() { codigo = "OPERACIONES CASTIGADAS", descripcion = "97 - OPERACIONES CASTIGADAS" });
                respuesta.Add(new JsonCatalogos() { codigo = "OPERACIONES BACK TO BACK", descripcion = "99 - OPERACIONES BACK TO BACK" });
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerMotivoLiquidacion(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;

            try
            {
                respuesta = new List<JsonCatalogos>();
                // codigo runs from 1 to 26 by position and, for the first 24 entries, is one more
                // than the leading number in descripcion ("1" shows "0 - …", "24" shows "23 - …");
                // the last two show 98 and 99, so neither number can be worked out from the other.
                respuesta.Add(new JsonCatalogos() { codigo = "1", descripcion = "0 - CANCELACIÓN MEDIANTE PAGO DEL DEUDOR" });
                respuesta.Add(new JsonCatalogos() { codigo = "2", descripcion = "1 - CANCELACIÓN MEDIANTE PAGO DE FIADOR/AVALISTA" });
                respuesta.Add(new JsonCatalogos() { codigo = "3", descripcion = "2 - VENTA DE OPERACIÓN" });
                respuesta.Add(new JsonCatalogos() { codigo = "4", descripcion = "3 - REFINANCIAMIENTO TOTAL DE LA MISMA ENTIDAD" });
                respuesta.Add(new JsonCatalogos() { codigo = "5", descripcion = "4 - NOVACIÓN DEL DEUDOR" });
                respuesta.Add(new JsonCatalogos() { codigo = "6", descripcion = "5 - CONDONACIÓN" });
                respuesta.Add(new JsonCatalogos() { codigo = "7", descripcion = "6 - DESCUENTO O CESIÓN" });
                respuesta.Add(new JsonCatalogos() { codigo = "8", descripcion = "7 - ADJUDICACIÓN DE GARANTÍAS" });
                respuesta.Add(new JsonCatalogos() { codigo = "9", descripcion = "8 - DACIÓN DE GARANTÍAS EN PAGOS" });
                respuesta.Add(new JsonCatalogos() { codigo = "10", descripcion = "9 - COMPENSACIÓN (BACK TO BACK)" });
                respuesta.Add(new JsonCatalogos() { codigo = "11", descripcion = "10 - PASADO POR INCOBRABLE" });
                respuesta.Add(new JsonCatalogos() { codigo = "12", descripcion = "11 - MANDATO LEGAL" });
                respuesta.Add(new JsonCatalogos() { codigo = "13", descripcion = "12 - PROGRAMAS DE PREMIOS DE LA ENTIDAD" });
                respuesta.Add(new JsonCatalogos() { codigo = "14", descripcion = "13 - APLICACIÓN DE PÓLIZAS DE SEGURO" });
                respuesta.Add(new JsonCatalogos() { codigo = "15", descripcion = "14 - CAMBIO DE NÚMERO DE OPERACIÓN" });
                respuesta.Add(new JsonCatalogos() { codigo = "16", descripcion = "15 - VENCIMIENTO DE LA OPERACIÓN CONTINGENTE" });
                respuesta.Add(new JsonCatalogos() { codigo = "17", descripcion = "16 - EJECUCIÓN DE LA OPERACIÓN CONTINGENTE" });
                respuesta.Add(new JsonCatalogos() { codigo = "18", descripcion = "17 - TRASLADO A UN FIDEICOMISO" });
                respuesta.Add(new JsonCatalogos() { codigo = "19", descripcion = "18 - REFINANCIAMIENTO POR OTRA ENTIDAD" });
                respuesta.Add(new JsonCatalogos() { codigo = "20", descripcion = "19 - ENTIDAD DESINSCRITA" });
                respuesta.Add(new JsonCatalogos() { codigo = "21", descripcion = "20 - CANCELACIÓN MEDIANTE PAGO DE UN JUZGADO" });
                respuesta.Add(new JsonCatalogos() { codigo = "22", descripcion = "21 - MÚLTIMPLES MOTIVOS QUE IMPLIQUE CPH3 (>25,000)" });
                respuesta.Add(new JsonCatalogos() { codigo = "23", descripcion = "22 - MÚLTIMPLES MOTIVOS QUE IMPLIQUE CPH3 (<25,000)" });
                respuesta.Add(new JsonCatalogos() { codigo = "24", descripcion = "23 - CUALESQUIERA DOS O MAS MOTIVOS QUE NO IMPLIQUEN CPH3" });
                respuesta.Add(new JsonCatalogos() { codigo = "25", descripcion = "98 - OPERACIÓN REACTIVADA" });
                respuesta.Add(new JsonCatalogos() { codigo = "26", descripcion = "99 - DESCONOCIDO" });
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerPuntajeOperacion(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;

            try
            {
                respuesta = new List<JsonCatalogos>();
                // Nine scores from 1 to 5 in steps of 0.5, with codigo and descripcion equal.
                respuesta.Add(new JsonCatalogos() { codigo = "1", descripcion = "1" });
                respuesta.Add(new JsonCatalogos() { codigo = "1.5", descripcion = "1.5" });
                respuesta.Add(new JsonCatalogos() { codigo = "2", descripcion = "2" });
                respuesta.Add(new JsonCatalogos() { codigo = "2.5", descripcion = "2.5" });
                respuesta.Add(new JsonCatalogos() { codigo = "3", descripcion = "3" });
                respuesta.Add(new JsonCatalogos() { codigo = "3.5", descripcion = "3.5" });
                respuesta.Add(new JsonCatalogos() { codigo = "4", descripcion = "4" });
                respuesta.Add(new JsonCatalogos() { codigo = "4.5", descripcion = "4.5" });
                respuesta.Add(new JsonCatalogos() { codigo = "5", descripcion = "5" });
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerComportamientoPagoHistorico(string filtro = null)
        {
            // Unlike the fixed lists, this one is read from the ComportamientoPagoHistorico table;
            // its codigo values are the same ids that ObtenerDataClienteReferenciaDeudas matches
            // against Cliente.IdComportamientoPagoHistorico.
            List<JsonCatalogos> respuesta = new List<JsonCatalogos>();

            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    List<ComportamientoPagoHistorico> lista = new List<ComportamientoPagoHistorico>();
                    // A blank or whitespace filter returns every row; otherwise both sides are
                    // trimmed and lower-cased before the contains test, so a filter of " PAGO "
                    // matches a description "Pago puntual".
                    if (string.IsNullOrWhiteSpace(filtro))
                        lista = context.ComportamientoPagoHistorico.ToList();
                    else
                        lista = context.ComportamientoPagoHistorico.Where(e => e.Descripcion.Trim().ToLower().Contains(filtro.Trim().ToLower()) == true).ToList();

                    foreach (ComportamientoPagoHistorico cph in lista)
                    {
                        JsonCatalogos jc = new JsonCatalogos();
                        // Trim removes any padding around the stored id and description before
                        // they are returned.
                        jc.codigo = Convert.ToString(cph.IdComportamientoPagoHistorico).Trim();
                        jc.descripcion = Convert.ToString(cph.Descripcion).Trim();
                        respuesta.Add(jc);
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public List<JsonCatalogos> ObtenerSituacion(string filtro = null)
        {
            List<JsonCatalogos> respuesta = null;

            try
            {
                respuesta = new List<JsonCatalogos>();
                // Three fixed entries; codigo is the leading number shown in each descripcion.
                respuesta.Add(new JsonCatalogos() { codigo = "1", descripcion = "1 – Operación no reportada en ultimo envío" });
                respuesta.Add(new JsonCatalogos() { codigo = "2", descripcion = "2 – Operación reportada en ultimo envío entidad inactiva" });
                respuesta.Add(new JsonCatalogos() { codigo = "3", descripcion = "3 – Operación reportada en ultimo envío entidad activa" });
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }
        #endregion

        #region CIC
        [HttpGet]
        public JsonObtenerDeudasClienteResponse ObtenerDeudasCliente(int idSolicitud, int idCliente, int idMoneda, decimal tipoCambio, bool unificado)
        {
            // Set to a default response on the first lines of the try, before anything can throw,
            // so the catch can always write the error code into it.
            JsonObtenerDeudasClienteResponse respuesta = null;
            List<JsonObtenerDeudasClienteResponse> lista = null;
            try
            {
                lista = new List<JsonObtenerDeudasClienteResponse>();
                respuesta = new JsonObtenerDeudasClienteResponse() { IdCliente = idCliente, IdSolicitud = idSolicitud };
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Every applicant of the application is read, not only idCliente, so the other
                    // debtors' totals are ready for the unificado sum.
                    List<Solicitante> solicitantes = context.Solicitante.Where(p => p.IdSolicitud == idSolicitud).ToList();
                    foreach (Solicitante solicitante in solicitantes)
                    {
                        // Only Deudor and CoDeudor applicants get totals; applicants of any other
                        // type are left out of lista and of the response.
                        if (solicitante.IdTipoSolicitante == (int)TipoSolicitante.Deudor || solicitante.IdTipoSolicitante == (int)TipoSolicitante.CoDeudor)
                        {
                            JsonObtenerDeudasClienteResponse item = new JsonObtenerDeudasClienteResponse() { TotalDeudasColones = 0.00, TotalDeudasDolares = 0.00, TotalDeudas = 0.00, IdCliente = solicitante.IdCliente, IdSolicitud = idSolicitud };
                            // Rows are matched on the currency description text that ObtenerMoneda
                            // lists, and CuotasEquivalente is summed per currency; text that does
                            // not parse counts as 0 through StringtoDouble.
                            List<SituacionActual> colones = context.SituacionActual.Where(t => t.IdSolicitud == idSolicitud && t.IdCliente == solicitante.IdCliente && t.Moneda.Equals("N - COLONES O UNIDADES DE DESARROLLO") == true).ToList();
                            foreach (SituacionActual col in colones)
                            {
                                item.TotalDeudasColones += StringtoDouble(col.CuotasEquivalente);
                            }

                            // Same per-client filter as the colones query, for foreign-currency
                            // rows.
                            List<SituacionActual> dolares = context.SituacionActual.Where(t => t.IdSolicitud == idSolicitud && t.IdCliente == solicitante.IdCliente && t.Moneda.Equals("E - DIVISA EXTRANJERA") == true).ToList();
                            foreach (SituacionActual dol in dolares)
                            {
                                item.TotalDeudasDolares += StringtoDouble(dol.CuotasEquivalente);
                            }

                            // idMoneda chooses the currency of TotalDeudas; the tipoCambio decimal
                            // is converted to double for the arithmetic.
                            switch (idMoneda)
                            {
                                // Colones: the dollar total times the exchange rate is added, e.g.
                                // 100000 colones and 200 dollars at 500 give 100000 + 200 × 500 =
                                // 200000.
                                case (int)Moneda.Colones:
                                    item.TotalDeudas = item.TotalDeudasColones + (item.TotalDeudasDolares * (double)tipoCambio);
                                    break;
                                // Dollars: colones are divided by the rate, so the same figures
                                // give 200 + 100000 / 500 = 400; with a rate of 0 the double
                                // division gives infinity, or NaN when colones are also 0, instead
                                // of throwing.
                                case (int)Moneda.Dolares:
                                    item.TotalDeudas = item.TotalDeudasDolares + (item.TotalDeudasColones / (double)tipoCambio);
                                    break;
                                // Any other currency id throws inside the loop, so the whole call
                                // answers ERROR with this message.
                                default:
                                    throw new Exception("El código para la moneda no se encuentra configurado para realizar el cálculo de las deudas del deudor.");
                            }

                            // The requested client's item becomes the response; if that client is
                            // not a Deudor or CoDeudor of the application, respuesta keeps the
                            // object created at the start of the try.
                            if (solicitante.IdCliente == idCliente)
                            {
                                respuesta = item;
                            }

                            // Every Deudor and CoDeudor, the requested client included, is
                            // collected for the unificado step.
                            lista.Add(item);
                        }
                    }
                }

                // With unificado, the totals of the first other Deudor or CoDeudor in lista are
                // added to the requested client's, e.g. 200000 plus a co-debtor's 50000 gives
                // 250000; any further applicants are not added.
                if (unificado)
                {
                    var nogenerica = lista.Where(j => j.IdCliente != idCliente).FirstOrDefault();
                    if (nogenerica != null)
                    {
                        respuesta.TotalDeudasColones += nogenerica.TotalDeudasColones;
                        respuesta.TotalDeudasDolares += nogenerica.TotalDeudasDolares;
                        respuesta.TotalDeudas += nogenerica.TotalDeudas;
                    }
                }

                respuesta.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                respuesta.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        /// <summary>
        /// Turns a stored amount text into a double, giving 0 for null, empty or unparseable text;
        /// TryParse reads it with the current culture's number format.
        /// </summary>
        private double StringtoDouble(string value)
        {
            double valor = 0.00;
            try
            {
                double.TryParse(value, out valor);
            }
            catch (Exception)
            {
                valor = 0.00;
            }
            return valor;
        }

        [HttpGet]
        public JsonObtenerDeudasClienteResponse ObtenerDeudasCIC(int IdCliente, string Identificacion, int Incidente, string Proceso, int IdSolicitud)
        {
            // Calls the CIC interface, takes the update date and the list of debts from its XML
            // result, stores both on the Cliente row and returns them.
            JsonObtenerDeudasClienteResponse respuesta = null;
            InterfacesAPIController api = null;
            ObtenerDatosCICBDResponse resp = null;
            StringBuilder strBuilder = null;
            XmlNode nodoDeudasRefinanciar = null;
            XmlDocument doct = null;

            try
            {
                doct = new XmlDocument();
                // With a null resolver, LoadXml does not fetch external DTDs or entities that the
                // CIC result might reference.
                doct.XmlResolver = null;
                api = new InterfacesAPIController();
                respuesta = new JsonObtenerDeudasClienteResponse();
                // Hyphens are removed first, and a 10-character result loses its first character,
                // e.g. "01-2345-6789" becomes "0123456789" and then "123456789"; other lengths are
                // sent unchanged.
                Identificacion = Identificacion.Replace("-", "");
                if (Identificacion.Length == 10)
                {
                    Identificacion = Identificacion.Substring(1, Identificacion.Length - 1);
                }
                // Every call sends opcion "1" and the fixed PrestamoPrendario process along with
                // the application and incident numbers as text.
                resp = api.ObtenerDatosCICBD(new ObtenerDatosCICBDRequest()
                {
                    idcliente = IdCliente,
                    identificacion = Identificacion,
                    incidente = Incidente.ToString(),
                    opcion = "1",
                    proceso = EnumeradorProcesoUltimus.PrestamoPrendario,
                    solicitud = IdSolicitud.ToString()
                });
                // An ERROR code from the interface and an empty result both become exceptions, so
                // they reach the caller as ERROR with their messages.
                if (resp.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(resp.errMessage);
                }

                if (string.IsNullOrEmpty(resp.resultado))
                {
                    throw new Exception("No fue posible obtener el resultado de la consulta al sistema del CIC.");
                }

                doct.LoadXml(resp.resultado);
                string fechaActualizacion = string.Empty;
                // Valor1 of Registro1 chooses where the update date is read: "MONEDA" in any
                // letter case reads Valor7 of Registro2, anything else reads Valor11; when the
                // chosen node is missing the date stays empty, and a missing Valor1 node makes
                // this line throw.
                string tipoActualizacion = doct.DocumentElement.SelectSingleNode("//Resultado/Respuesta1/Registro1/Valor1").InnerText;
                if (tipoActualizacion.ToUpper() == "MONEDA")
                {
                    if (doct.DocumentElement.SelectSingleNode("//Resultado/Respuesta1/Registro2/Valor7") != null)
                    {
                        fechaActualizacion = doct.DocumentElement.SelectSingleNode("//Resultado/Respuesta1/Registro2/Valor7").InnerText;
                    }
                }
                else
                {
                    if (doct.DocumentElement.SelectSingleNode("//Resultado/Respuesta1/Registro2/Valor11") != null)
                    {
                        fechaActualizacion = doct.DocumentElement.SelectSingleNode("//Resultado/Respuesta1/Registro2/Valor11").InnerText;
                    }
                }
                respuesta.FechaActualizacionCIC = fechaActualizacion;

                // Each child of Respuesta3 becomes one Table row with its Entidad and Id.Operacion
                // values, giving
                // <NewDataSet><Table><Entidad>…</Entidad><Id.Operacion>…</Id.Operacion></Table>…</NewDataSet>;
                // a child lacking either element makes SelectSingleNode return null and the call
                // fails. Without Respuesta3 the property keeps its initial value.
                if (doct.DocumentElement.SelectSingleNode("//Resultado/Respuesta3") != null)
                {
                    nodoDeudasRefinanciar = doct.DocumentElement.SelectSingleNode("//Resultado/Respuesta3");
                    strBuilder = new StringBuilder();
                    strBuilder.Append("<NewDataSet>");
                    for (int i = 0; i < nodoDeudasRefinanciar.ChildNodes.Count; i++)
                    {
                        strBuilder.Append("<Table>");
                        strBuilder.Append("<" + nodoDeudasRefinanciar.ChildNodes[i].SelectSingleNode("Entidad").Name + ">");
                        strBuilder.Append(nodoDeudasRefinanciar.ChildNodes[i].SelectSingleNode("Entidad").InnerText);
                        strBuilder.Append("</" + nodoDeudasRefinanciar.ChildNodes[i].SelectSingleNode("Entidad").Name + ">");
                        strBuilder.Append("<" + nodoDeudasRefinanciar.ChildNodes[i].SelectSingleNode("Id.Operacion").Name + ">");
                        strBuilder.Append(nodoDeudasRefinanciar.ChildNodes[i].SelectSingleNode("Id.Operacion").InnerText);
                        strBuilder.Append("</" + nodoDeudasRefinanciar.ChildNodes[i].SelectSingleNode("Id.Operacion").Name + ">");
                        strBuilder.Append("</Table>");
                    }
                    strBuilder.Append("</NewDataSet>");
                    respuesta.DeudasRefinanciarXmlCIC = strBuilder.ToString();
                }

                // Both values overwrite whatever the Cliente row held; an unknown IdCliente skips
                // the save and the call still reports EXITOSO.
                using (PrendarioContext context = new PrendarioContext())
                {
                    Cliente cliente = context.Cliente.Where(s => s.IdCliente == IdCliente).FirstOrDefault();
                    if (cliente != null)
                    {
                        cliente.CICFeActualizacion = respuesta.FechaActualizacionCIC;
                        cliente.CICDeudasRefinanciar = respuesta.DeudasRefinanciarXmlCIC;
                        // The client was loaded by this context, so Attach finds it already
                        // tracked; Modified makes SaveChanges write all of the row's columns.
                        context.Cliente.Attach(cliente);
                        context.Entry(cliente).State = System.Data.Entity.EntityState.Modified;
                        context.SaveChanges();
                    }
                }
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                respuesta.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }

        [HttpGet]
        public JsonObtenerDeudasClienteResponse EvaluarDeudasCIC(int IdCliente, string Identificacion, int Incidente, string Proceso, int IdSolicitud, string Modo, string Juicios, string MalasReferencias)
        {
            // Forwards the arguments to the CIC evaluation call, mapping Modo, Juicios and
            // MalasReferencias to modo, juicios and malas_ref; nothing is read from or written to
            // the database here.
            JsonObtenerDeudasClienteResponse respuesta = null;
            InterfacesAPIController api = null;
            EvaluarCICResponse resp = null;
            try
            {
                api = new InterfacesAPIController();
                respuesta = new JsonObtenerDeudasClienteResponse();
                resp = api.EvaluarCIC(new EvaluarCICRequest()
                {
                    idCliente = IdCliente,
                    identificacion = Identificacion,
                    incidente = Incidente.ToString(),
                    modo = Modo,
                    proceso = EnumeradorProcesoUltimus.PrestamoPrendario,
                    solicitud = IdSolicitud.ToString(),
                    juicios = Juicios,
                    malas_ref = MalasReferencias
                });
                // As in ObtenerDeudasCIC, an ERROR code or an empty result is raised as an
                // exception and returned as ERROR.
                if (resp.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(resp.errMessage);
                }

                if (string.IsNullOrEmpty(resp.resultadoCIC))
                {
                    throw new Exception("No fue posible obtener el resultado de la evaluación a las deudas cargadas del sistema CIC.");
                }

                // The evaluation text is passed through unchanged, with no parsing or storage.
                respuesta.ResultadoEvaluacionCIC = resp.resultadoCIC;
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                respuesta.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return respuesta;
        }
        #endregion
    }
}
