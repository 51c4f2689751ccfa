/*
 * Exposes HTTP endpoints for the catalogue of reasons and for the reason records attached to a
 * request, each opening its own PrendarioContext per call. Reason records are grouped by
 * IdMotivoSolicitud and numbered within a group by IdMotivoSolicitudSec. The insert methods
 * compute both values as the current maximum plus one. The read method returns only the rows of
 * the highest-numbered matching group. Every catch block writes the exception to the shared log
 * file. Write calls then answer the string form of TipoCodigoRespuesta.ERROR, and read calls
 * return whatever list they had built so far.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;
using Ultimus.Utilitarios;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public class MotivosAPIController : ApiController
    {

        #region Declaraciones
        Crypt crypt = new Crypt();
        /// <summary>
        /// Shared by every action's catch block so that all failures are written under the same
        /// source name.
        /// </summary>
        LogFile log = new LogFile();
        #endregion

        /// <summary>
        /// Returns active reasons as code/description pairs, filtered by reason type when one is
        /// given. On failure it returns the entries added before the exception, which may be none.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerMotivo(int? idTipoMotivo = null)
        {
            JsonCatalogos jsonCatalogo = null;
            List<JsonCatalogos> jsonCatalogoList = null;
            List<Motivo> motivoList = null;

            try
            {
                jsonCatalogoList = new List<JsonCatalogos>();
                motivoList = new List<Motivo>();

                using (PrendarioContext context = new PrendarioContext())
                {
                    // With no type given every active reason is listed; otherwise only active
                    // reasons of that type are listed.
                    if (!idTipoMotivo.HasValue)
                        motivoList = context.Motivo.Where(e => e.Estado == true).ToList();
                    else
                        motivoList = context.Motivo.Where(e => e.IdTipoMotivo == idTipoMotivo && e.Estado == true).ToList();

                    foreach (var motivo in motivoList)
                    {
                        jsonCatalogo = new JsonCatalogos();
                        jsonCatalogo.codigo = motivo.IdMotivo.ToString().Trim();
                        // A null Descripcion throws here and is caught, so the caller gets the
                        // entries mapped before that row.
                        jsonCatalogo.descripcion = motivo.Descripcion.ToString().Trim();

                        jsonCatalogoList.Add(jsonCatalogo);
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return jsonCatalogoList;
        }

        /// <summary>
        /// Adds one reason record, either into a new group or into the group named by the caller.
        /// It answers EXITOSO even when a matching record already exists and nothing is written.
        /// </summary>
        [HttpPost]
        public string InsertarMotivoSolicitud(MotivoSolicitud _model)
        {
            int? maxId = null;
            int? maxIdSec = null;
            int idActual = 0;
            int idSecActual = 0;
            bool existe = false;

            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    idActual = _model.IdMotivoSolicitud;
                    // Zero means "start a new group". Example: if the highest stored
                    // IdMotivoSolicitud is 41 the new group is 42; on an empty table Max yields
                    // null, so the group is 1.
                    if (idActual == 0)
                    {
                        maxId = context.MotivoSolicitud.Max(t => (int?)t.IdMotivoSolicitud);
                        idActual = (maxId == null) ? 0 : Convert.ToInt32(maxId);
                        idActual++;
                    }
                    // The sequence continues from the group's highest IdMotivoSolicitudSec. For a
                    // new group there are no rows, so it starts at 1; a group holding sequences 1
                    // to 3 gets 4.
                    maxIdSec = context.MotivoSolicitud.Where(e => e.IdMotivoSolicitud == idActual).Max(t => (int?)t.IdMotivoSolicitudSec);
                    idSecActual = (maxIdSec == null) ? 0 : Convert.ToInt32(maxIdSec);
                    idSecActual++;

                    // The duplicate check matches request, stage, state and reason but not the
                    // group, so an identical reason under any group blocks the insert.
                    existe = context.MotivoSolicitud.Where(y => y.IdSolicitud == _model.IdSolicitud && y.EtapaOrigen == _model.EtapaOrigen && y.Estado == _model.Estado && y.Motivo.IdMotivo == _model.IdMotivo)
                        .Select(e => true).FirstOrDefault();
                    if (!existe)
                    {
                        _model.IdMotivoSolicitud = idActual;
                        _model.IdMotivoSolicitudSec = idSecActual;
                        _model.FeRegistro = DateTime.Now;

                        context.MotivoSolicitud.Add(_model);
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        /// <summary>
        /// Replaces or creates a whole group of reason records inside one database transaction. If
        /// the transaction is disposed without Commit, the deletion and the inserts are rolled back
        /// together.
        /// </summary>
        [HttpPost]
        public string InsertarMotivoSolicitudLista([FromBody]List<MotivoSolicitud> _model)
        {
            int? maxId = null;
            int? maxIdSec = null;
            int idActual = 0;
            int idSecActual = 0;
            List<MotivoSolicitud> motivoList = null;

            try
            {
                using (PrendarioContext context = new PrendarioContext())
                using (DbContextTransaction transaccion = context.Database.BeginTransaction())
                {
                    // The first element only carries the group id and is dropped before the
                    // inserts. An empty list throws here, and the caller gets ERROR.
                    idActual = _model[0].IdMotivoSolicitud;
                    if (idActual == 0)
                    {
                        maxId = context.MotivoSolicitud.Max(t => (int?)t.IdMotivoSolicitud);
                        idActual = (maxId == null) ? 0 : Convert.ToInt32(maxId);
                        idActual++;
                    }
                    else
                    {
                        // An existing group is deleted and saved inside the transaction, so the
                        // rows added below fully replace it.
                        motivoList = context.MotivoSolicitud.Where(x => x.IdMotivoSolicitud == idActual).ToList();
                        context.MotivoSolicitud.RemoveRange(motivoList);
                        context.SaveChanges();
                    }
                    _model.RemoveAt(0);
                    maxIdSec = context.MotivoSolicitud.Where(e => e.IdMotivoSolicitud == idActual).Max(t => (int?)t.IdMotivoSolicitud);
                    idSecActual = (maxIdSec == null) ? 0 : Convert.ToInt32(maxIdSec);

                    // Every remaining element receives the same group id and consecutive sequence
                    // numbers, and all of them are saved in the single SaveChanges below.
                    foreach (MotivoSolicitud secuencial in _model)
                    {
                        idSecActual++;
                        secuencial.IdMotivoSolicitud = idActual;
                        secuencial.IdMotivoSolicitudSec = idSecActual;
                        secuencial.FeRegistro = DateTime.Now;
                        context.MotivoSolicitud.Add(secuencial);
                    }
                    
                    context.SaveChanges();
                    transaccion.Commit();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        /// <summary>
        /// Returns the reason records, with their Motivo loaded, from only the latest matching
        /// group. Example: if groups 4 and 7 both match, only the rows of group 7 come back.
        /// </summary>
        [HttpGet]
        public List<MotivoSolicitud> ObtenerMotivoSolicitud(int? IdSolicitud = null, string EtapaOrigen = "", int? IdTipoMotivo = null, 
            int? Estado = null, string OrigenOrDestino = "")
        {
            int? maxId;
            List<MotivoSolicitud> motivoSolicitudList = null;
            List<MotivoSolicitud> motivoSolicitudListRet = null;
            

            try
            {
                motivoSolicitudListRet = new List<MotivoSolicitud>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    motivoSolicitudList = null;

                    // A null OrigenOrDestino throws and is caught, giving an empty list. Values
                    // other than SOURCE or DESTINATION, in any letter case, also give an empty
                    // list.
                    switch (OrigenOrDestino.ToUpper())
                    {
                        case "SOURCE":
                            // The first query only finds the highest matching group id; the second
                            // query reloads that group with Motivo included.
                            motivoSolicitudList = db.MotivoSolicitud.Where(y => y.IdSolicitud == IdSolicitud && y.EtapaOrigen == EtapaOrigen && y.Estado == Estado
                            && y.Motivo.IdTipoMotivo == IdTipoMotivo).ToList();
                            if (motivoSolicitudList.Count > 0)
                            {
                                maxId = motivoSolicitudList.Max(t => (int?)t.IdMotivoSolicitud);
                                motivoSolicitudListRet = db.MotivoSolicitud.Include(e => e.Motivo).Where(y => y.IdSolicitud == IdSolicitud && y.EtapaOrigen == EtapaOrigen && y.Estado == Estado
                                && y.Motivo.IdTipoMotivo == IdTipoMotivo && y.IdMotivoSolicitud == maxId).ToList();
                            }
                            break;

                        case "DESTINATION":
                            // DESTINATION ignores the EtapaOrigen and Estado arguments and matches
                            // a fixed Estado of 3 instead.
                            motivoSolicitudList = db.MotivoSolicitud.Where(y => y.IdSolicitud == IdSolicitud && y.Estado == 3
                            && y.Motivo.IdTipoMotivo == IdTipoMotivo).ToList();
                            if (motivoSolicitudList.Count > 0)
                            {
                                maxId = motivoSolicitudList.Max(t => (int?)t.IdMotivoSolicitud);
                                motivoSolicitudListRet = db.MotivoSolicitud.Include(e => e.Motivo).Where(y => y.IdSolicitud == IdSolicitud && y.Estado == 3
                                && y.Motivo.IdTipoMotivo == IdTipoMotivo && y.IdMotivoSolicitud == maxId).ToList();
                            }
                            break;
                    }                
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return motivoSolicitudListRet;
        }

        /// <summary>
        /// Deletes the record identified by group and sequence. A missing record still saves
        /// nothing and answers EXITOSO.
        /// </summary>
        [HttpPost]
        public string EliminarMotivoSolicitud(MotivoSolicitud _model)
        {
            MotivoSolicitud motivoSolitud = null;

            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    motivoSolitud = context.MotivoSolicitud.Where(y => y.IdMotivoSolicitud == _model.IdMotivoSolicitud && y.IdMotivoSolicitudSec == _model.IdMotivoSolicitudSec).FirstOrDefault();
                    if (motivoSolitud != null)
                        context.MotivoSolicitud.Remove(motivoSolitud);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        /// <summary>
        /// Copies Estado and Comentario onto a set of reason records. An IdMotivoSolicitud of -1
        /// selects by request, stage and reason type instead of by group.
        /// </summary>
        [HttpPost]
        public string ActualizarMotivoSolicitud(MotivoSolicitud _model)
        {
            List<MotivoSolicitud> motivoSolicitudList = null;

            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // In the -1 case _model.Motivo must be set, because its IdTipoMotivo is read;
                    // a null Motivo throws and the caller gets ERROR.
                    if (_model.IdMotivoSolicitud == -1)
                    {
                        motivoSolicitudList = context.MotivoSolicitud.Include(e => e.Motivo)
                            .Where(t => t.IdSolicitud == _model.IdSolicitud && t.EtapaOrigen == _model.EtapaOrigen 
                            && t.Motivo.IdTipoMotivo == _model.Motivo.IdTipoMotivo)
                            .ToList();
                    }
                    else
                    {
                        motivoSolicitudList = context.MotivoSolicitud.Where(t => t.IdMotivoSolicitud == _model.IdMotivoSolicitud).ToList();
                    }
                    foreach (MotivoSolicitud motivoSolicitud in motivoSolicitudList)
                    {
                        motivoSolicitud.Estado = _model.Estado;
                        motivoSolicitud.Comentario = _model.Comentario;

                        context.Entry(motivoSolicitud).State = System.Data.Entity.EntityState.Modified;
                        // Changes are saved row by row without a transaction, so rows saved before
                        // a failing row stay updated even though ERROR is returned.
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
    }
}
