/*
 * Receives a loan request as JSON and writes its vehicle guarantee, the linked applicant and
 * client, and the quotation executive's contact through one Entity Framework context.
 * saveDataModel upserts the Garantia row for the request. It then takes the first applicant of
 * type 5, 6 or 7; for type 7 it upserts the client through saveCliente, clears competing
 * applicants with deleteSolicitante and deleteCliente, and upserts the chosen applicant with
 * saveSolicitante. It then rebuilds the registered-owner name from the client's names and updates
 * the executive on the request's quotation before one final SaveChanges. New Garantia and Cliente
 * keys are the current table maximum plus one.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Data.Entity;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using Ultimus.Utilitarios;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class InformaAPIController : ApiController
    {
        /// <summary>
        /// Bound to HTTP POST with the body read as JsonSolicitud. The outcome is the string form
        /// of TipoCodigoRespuesta rather than an HTTP status, so callers check the text; any
        /// exception is logged and yields ERROR.
        /// </summary>
        [HttpPost]
        public String saveDataModel([FromBody] JsonSolicitud _model)
        {
            int? correlativoMaximo;
            correlativoMaximo = 0;
            int idMax = 0;
            Boolean isNew = false;
            Garantia _modelGarantia = null;
            try
            {
                // One context serves the whole request: the helpers receive it and queue their
                // changes on it, and the SaveChanges at the end commits them together.
                using (PrendarioContext db = new PrendarioContext())
                {
                    // The guarantee is looked up by request id, so one Garantia per request is
                    // maintained; a miss means an insert.
                    _modelGarantia = db.Garantia.Where(s => s.IdSolicitud == _model.Solicitud.IdSolicitud).FirstOrDefault();
                    if (_modelGarantia == null)
                    {
                        isNew = true;
                        _modelGarantia = new Garantia();
                    }


                    // Only the first guarantee in the payload is read; an empty list makes First()
                    // throw and the action returns ERROR.
                    _modelGarantia.Chasis = _model.Solicitud.Garantia.First().Chasis;
                    _modelGarantia.Motor = _model.Solicitud.Garantia.First().Motor;
                    _modelGarantia.Placa = _model.Solicitud.Garantia.First().Placa;
                    _modelGarantia.Color = _model.Solicitud.Garantia.First().Color;
                    _modelGarantia.IdTipoTraccion = _model.Solicitud.Garantia.First().IdTipoTraccion;
                    _modelGarantia.PesoNeto = _model.Solicitud.Garantia.First().PesoNeto;
                    _modelGarantia.IdTipoTransmision = _model.Solicitud.Garantia.First().IdTipoTransmision;
                    _modelGarantia.Cilindrada = _model.Solicitud.Garantia.First().Cilindrada;
                    _modelGarantia.NumCilindros = _model.Solicitud.Garantia.First().NumCilindros;
                    _modelGarantia.IdTipoCombustible = _model.Solicitud.Garantia.First().IdTipoCombustible;
                    _modelGarantia.Capacidad = _model.Solicitud.Garantia.First().Capacidad;
                    // Uppercases the name unless it is null or empty, which pass through
                    // unchanged; the name rebuilt from the client's names below may overwrite it.
                    _modelGarantia.InscritoANombre = String.IsNullOrEmpty(_model.Solicitud.Garantia.First().InscritoANombre) ? _model.Solicitud.Garantia.First().InscritoANombre : _model.Solicitud.Garantia.First().InscritoANombre.ToUpper();
                    _modelGarantia.IdCategoriaVehiculo = _model.Solicitud.Garantia.First().IdCategoriaVehiculo;
                    _modelGarantia.IdCarroceriaVehiculo = _model.Solicitud.Garantia.First().IdCarroceriaVehiculo;
                    // A driver identification type of 0 means no habitual driver, so all three
                    // driver fields are cleared instead of copied.
                    if (_model.Solicitud.Garantia.First().ConductorHabitual_IdTipoIdentificacion == 0)
                    {
                        _modelGarantia.ConductorHabitual_IdTipoIdentificacion = null;
                        _modelGarantia.ConductorHabitual_Identificacion = null;
                        _modelGarantia.ConductorHabitual_Nombre = null;
                    }
                    else
                    {
                        _modelGarantia.ConductorHabitual_IdTipoIdentificacion = _model.Solicitud.Garantia.First().ConductorHabitual_IdTipoIdentificacion;
                        _modelGarantia.ConductorHabitual_Identificacion = _model.Solicitud.Garantia.First().ConductorHabitual_Identificacion;
                        _modelGarantia.ConductorHabitual_Nombre = _model.Solicitud.Garantia.First().ConductorHabitual_Nombre;
                    }


                    // The new key is the largest IdGarantia plus one, e.g. a maximum of 41 gives
                    // 42; if the Max query throws (as it does over an empty set of non-nullable
                    // values) or yields null, numbering starts at 1.
                    if (isNew)
                    {
                        try
                        {
                            correlativoMaximo = db.Garantia.Max(t => t.IdGarantia);
                        }
                        catch (Exception e)
                        {
                            correlativoMaximo = 0;
                        }
                        idMax = (correlativoMaximo == null) ? 0 : Convert.ToInt32(correlativoMaximo);
                        idMax++;
                        _modelGarantia.IdGarantia = idMax;
                        // IdSolicitud is set only on insert, because an existing row was found by
                        // that same id.
                        _modelGarantia.IdSolicitud = _model.Solicitud.IdSolicitud;
                        db.Garantia.Add(_modelGarantia);
                    }
                    else
                    {

                        // Setting the state to Modified makes Entity Framework write every mapped
                        // column of the row, not only the ones that changed.
                        db.Entry(_modelGarantia).State = EntityState.Modified;
                    }

                    // Only the first applicant whose type is 5, 6 or 7 is handled; other
                    // applicants in the payload are not touched here.
                    Solicitante _modelSolicitante = _model.Solicitud.Solicitante.Where(x => x.IdTipoSolicitante == 5 || x.IdTipoSolicitante == 6 || x.IdTipoSolicitante == 7).FirstOrDefault(); ;
                    if (_modelSolicitante != null)
                    {
                        // Only type 7 carries a client to upsert; for types 5 and 6 the IdCliente
                        // from the payload is kept as is.
                        switch (_modelSolicitante.IdTipoSolicitante)
                        {
                            case 7:
                                // saveCliente returns the new or existing client id, or 0 if an
                                // exception occurred before the id was assigned; that value drives
                                // the cleanup query below.
                                _modelSolicitante.IdCliente = saveCliente(db, _modelSolicitante.Cliente);
                                break;
                            default:
                                break;
                        };

                        // Loads stored applicants of types 5 to 7 on the same request that point
                        // to a different client; they count as replaced. For example, a stored
                        // type 6 for client 10 and an incoming type 7 for client 12 remove the
                        // type 6 row.
                        List<Solicitante> lista = db.Solicitante.Where(x => (x.IdTipoSolicitante == 5 || x.IdTipoSolicitante == 6 || x.IdTipoSolicitante == 7) && x.IdSolicitud == _modelSolicitante.IdSolicitud && x.IdCliente != _modelSolicitante.IdCliente).ToList();
                        foreach (var solicitante in lista)
                        {
                            // The applicant's removal is only queued. When the replaced row was
                            // type 7, its client and that client's phones, addresses and emails
                            // are also deleted. deleteCliente saves the context at once, which
                            // also commits everything queued on it so far.
                            deleteSolicitante(db, solicitante);
                            if (solicitante.IdTipoSolicitante == 7)
                            {
                                deleteCliente(db, solicitante.IdCliente);
                            }
                        }
                        // Upserts the chosen applicant, matched on request, client and type.
                        saveSolicitante(db, _modelSolicitante);
                    }

                    // Both lookups query the database, so they find only rows already saved; when
                    // either is missing, the owner name keeps the value set from the payload.
                    Cliente _modelCliente = _modelSolicitante == null ? null : db.Cliente.Where(s => s.IdCliente == _modelSolicitante.IdCliente).FirstOrDefault();
                    Garantia _modelGarantiaNombre = _modelSolicitante == null ? null : db.Garantia.Where(s => s.IdSolicitud == _modelSolicitante.IdSolicitud).FirstOrDefault();
                    if (_modelCliente != null && _modelGarantiaNombre != null)
                    {
                        // Each non-empty part is trimmed and prefixed with a space, then the whole
                        // name is uppercased. For example, "Ana", null, "Mora" and "Solis" give "
                        // ANA MORA SOLIS", keeping the leading space.
                        _modelGarantiaNombre.InscritoANombre = ((string.IsNullOrEmpty(_modelCliente.PrimerNombre) ? "" : " " + _modelCliente.PrimerNombre.Trim())
                            + (string.IsNullOrEmpty(_modelCliente.SegundoNombre) ? "" : " " + _modelCliente.SegundoNombre.Trim())
                            + (string.IsNullOrEmpty(_modelCliente.PrimerApellido) ? "" : " " + _modelCliente.PrimerApellido.Trim())
                            + (string.IsNullOrEmpty(_modelCliente.SegundoApellido) ? "" : " " + _modelCliente.SegundoApellido.Trim())).ToUpper();
                        db.Entry(_modelGarantiaNombre).State = EntityState.Modified;
                    }

                    // The request is read only to reach its quotation; if no request matches,
                    // reading solicitud.IdCotizacion throws and the action returns ERROR.
                    Solicitud solicitud = db.Solicitud.Where(x => x.IdSolicitud == _model.Solicitud.IdSolicitud).FirstOrDefault();
                    EjecutivoCotizacion ecote = db.EjecutivoCotizacion.Where(x => x.IdCotizacion == solicitud.IdCotizacion).FirstOrDefault();
                    if (ecote != null)
                    {

                        // The executive's name and email are overwritten from the payload only
                        // when the quotation already has an executive record; none is created.
                        ecote.EjecutivoAgenciaNombre = _model.EjecutivoCotizacion.EjecutivoAgenciaNombre;
                        ecote.EjecutivoAgenciaEmail = _model.EjecutivoCotizacion.EjecutivoAgenciaEmail;
                        db.Entry(ecote).State = EntityState.Modified;
                    }

                    // Commits the guarantee, applicant, client and executive changes queued above
                    // in one call.
                    db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                // Logging is wrapped in its own try so that a failure while logging cannot replace
                // the ERROR response.
                try
                {
                    // Walks the inner exception chain from the outermost inner exception down,
                    // then logs the outer stack trace and the outer exception itself.
                    Exception innerEx = e.InnerException;
                    while (innerEx != null)
                    {
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", innerEx);
                        innerEx = innerEx.InnerException;
                    }
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e.StackTrace);
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
                }
                catch (Exception ex)
                {
                }

                return TipoCodigoRespuesta.ERROR.ToString();
            }

            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        /// <summary>
        /// Upserts the client plus one address, one phone and one email on the caller's context
        /// without saving, and returns the client's id.
        /// </summary>
        private int saveCliente(PrendarioContext db, Cliente _modelCliente)
        {
            int? correlativoMaximo;
            correlativoMaximo = 0;
            int idMax = 0;
            Boolean isNew = false;
            Cliente _model = null;
            try
            {
                // Loads the three child collections eagerly so that the counts and lookups below
                // run on the stored rows.
                _model = db.Cliente.Include("DireccionCliente").Include("TelefonoCliente").Include("EmailCliente").Where(s => s.IdCliente == _modelCliente.IdCliente).FirstOrDefault();
                if (_model == null)
                {
                    isNew = true;
                    _model = new Cliente();
                }

                _model.IdTipoIdentificacion = _modelCliente.IdTipoIdentificacion;
                _model.Identificacion = _modelCliente.Identificacion;
                _model.PrimerNombre = string.IsNullOrEmpty(_modelCliente.PrimerNombre) ? _modelCliente.PrimerNombre : _modelCliente.PrimerNombre.ToUpper();
                _model.SegundoNombre = string.IsNullOrEmpty(_modelCliente.SegundoNombre) ? _modelCliente.SegundoNombre : _modelCliente.SegundoNombre.ToUpper();
                _model.PrimerApellido = string.IsNullOrEmpty(_modelCliente.PrimerApellido) ? _modelCliente.PrimerApellido : _modelCliente.PrimerApellido.ToUpper();
                _model.SegundoApellido = string.IsNullOrEmpty(_modelCliente.SegundoApellido) ? _modelCliente.SegundoApellido : _modelCliente.SegundoApellido.ToUpper();
                _model.FeNacimiento = _modelCliente.FeNacimiento;
                _model.IdGenero = _modelCliente.IdGenero;
                _model.IdProfesion = _modelCliente.IdProfesion;
                _model.IdPaisNacimiento = _modelCliente.IdPaisNacimiento;
                _model.IdNacionalidad = _modelCliente.IdNacionalidad;
                
                // With no stored addresses, the incoming collection replaces the stored one and
                // its first item gets IdDireccion 1; at least one incoming address is needed or
                // FirstOrDefault yields null and the call throws.
                if (_model.DireccionCliente.Count() == 0)
                {
                    _modelCliente.DireccionCliente.FirstOrDefault().IdDireccion = 1;
                    _model.DireccionCliente = _modelCliente.DireccionCliente;
                }
                else
                {
                    // Otherwise the stored address whose trimmed IdTipoDireccion is "DM" is
                    // updated in place. If there is none, the first incoming address is added with
                    // the next id (stored ids 1 and 3 give 4), and its fields are then copied from
                    // itself.
                    DireccionCliente _modelDireccion = _model.DireccionCliente.Where(e => e.IdTipoDireccion.Trim().Equals("DM")).ToList().FirstOrDefault();
                    if (_modelDireccion == null)
                    {
                        _modelDireccion = _modelCliente.DireccionCliente.FirstOrDefault();
                        _modelDireccion.IdDireccion = _model.DireccionCliente.Max(e => e.IdDireccion) + 1;
                        _model.DireccionCliente.Add(_modelDireccion);
                    }
                    _modelDireccion.IdProvincia =  _modelCliente.DireccionCliente.FirstOrDefault().IdProvincia;
                    _modelDireccion.IdCanton = _modelCliente.DireccionCliente.FirstOrDefault().IdCanton;
                    _modelDireccion.IdDistrito = _modelCliente.DireccionCliente.FirstOrDefault().IdDistrito;
                    _modelDireccion.DirExacta = _modelCliente.DireccionCliente.FirstOrDefault().DirExacta;

                }

                // Phones follow the same pattern as addresses, matched on a trimmed IdTipoTelefono
                // of "DM".
                if (_model.TelefonoCliente.Count() == 0)
                {
                    _modelCliente.TelefonoCliente.FirstOrDefault().IdTelefono = 1;
                    _model.TelefonoCliente = _modelCliente.TelefonoCliente;
                }
                else
                {
                    TelefonoCliente _modelTelefono = _model.TelefonoCliente.Where(e => e.IdTipoTelefono.Trim().Equals("DM")).ToList().FirstOrDefault();
                    if (_modelTelefono == null)
                    {
                        _modelTelefono = _modelCliente.TelefonoCliente.FirstOrDefault();
                        _modelTelefono.IdTelefono = _model.TelefonoCliente.Max(e => e.IdTelefono) + 1;
                        _model.TelefonoCliente.Add(_modelTelefono);
                    }
                    _modelTelefono.Telefono = _modelCliente.TelefonoCliente.FirstOrDefault().Telefono;
                }

                if (_model.EmailCliente.Count() == 0)
                {
                    _modelCliente.EmailCliente.FirstOrDefault().IdEmail = 1;
                    _model.EmailCliente = _modelCliente.EmailCliente;
                }
                else
                {
                    // Emails follow the same pattern, matched on IdTipoEmail 1.
                    EmailCliente _modelEmail = _model.EmailCliente.Where(e => e.IdTipoEmail == 1).ToList().FirstOrDefault();
                    if (_modelEmail == null)
                    {
                        _modelEmail = _modelCliente.EmailCliente.FirstOrDefault();
                        _modelEmail.IdEmail = _model.EmailCliente.Max(e => e.IdEmail) + 1;
                        _model.EmailCliente.Add(_modelEmail);
                    }
                    _modelEmail.Email = _modelCliente.EmailCliente.FirstOrDefault().Email;

                }

                // Uses the same maximum-plus-one numbering as the guarantee, starting at 1 when
                // the Max query fails or yields null.
                if (isNew)
                {
                    try
                    {
                        correlativoMaximo = db.Cliente.Max(t => t.IdCliente);
                    }
                    catch (Exception e)
                    {
                        correlativoMaximo = 0;
                    }
                    idMax = (correlativoMaximo == null) ? 0 : Convert.ToInt32(correlativoMaximo);
                    idMax++;
                    _model.IdCliente = idMax;
                    db.Cliente.Add(_model);
                }
                else
                {
                    // For an existing client, the stored id is returned unchanged.
                    idMax = _model.IdCliente;
                    db.Entry(_model).State = EntityState.Modified;
                }
            }
            catch (Exception x)
            {
                // Exceptions are logged and not rethrown, so the caller receives whatever idMax
                // held at that point.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", x);
            }

            return idMax;
        }

        /// <summary>
        /// Removes the client's phones, addresses and emails and the client row, then saves the
        /// shared context at once; errors are logged and not rethrown.
        /// </summary>
        private void deleteCliente(PrendarioContext db, int _idCliente)
        {
            Cliente _model = null;
            List<TelefonoCliente> _modelTelefonos = null;
            List<DireccionCliente> _modelDirecciones = null;
            List<EmailCliente> _modelEmales = null;
            try
            {

                _modelTelefonos = db.TelefonoCliente.Where(x => x.IdCliente == _idCliente).ToList();
                // ToList returns a list even when nothing matches, and an empty list simply
                // removes nothing.
                if (_modelTelefonos != null)
                    db.TelefonoCliente.RemoveRange(_modelTelefonos);

                _modelDirecciones = db.DireccionCliente.Where(x => x.IdCliente == _idCliente).ToList();
                if (_modelDirecciones != null)
                    db.DireccionCliente.RemoveRange(_modelDirecciones);

                _modelEmales = db.EmailCliente.Where(x => x.IdCliente == _idCliente).ToList();
                if (_modelEmales != null)
                    db.EmailCliente.RemoveRange(_modelEmales);

                _model = db.Cliente.Where(s => s.IdCliente == _idCliente).FirstOrDefault();
                if (_model != null)
                    db.Cliente.Remove(_model);

                // Saving here commits every change tracked by the caller's context, not only these
                // deletions.
                db.SaveChanges();
            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
        }


        /// <summary>
        /// Upserts an applicant matched on request, client and type; on a match, those three fields
        /// already agree with the key, so only EsPrincipal can change.
        /// </summary>
        private void saveSolicitante(PrendarioContext db, Solicitante _modelSolicitante)
        {
            Boolean isNew = false;
            Solicitante _model = null;
            try
            {
                _model = db.Solicitante.Where(s => s.IdSolicitud == _modelSolicitante.IdSolicitud && s.IdCliente == _modelSolicitante.IdCliente && s.IdTipoSolicitante == _modelSolicitante.IdTipoSolicitante).FirstOrDefault();
                if (_model == null)
                {
                    isNew = true;
                    _model = new Solicitante();
                }

                _model.IdSolicitud = _modelSolicitante.IdSolicitud;
                _model.IdCliente = _modelSolicitante.IdCliente;
                _model.IdTipoSolicitante = _modelSolicitante.IdTipoSolicitante;
                _model.EsPrincipal = _modelSolicitante.EsPrincipal;

                if (isNew)
                {
                    db.Solicitante.Add(_model);
                }
                else
                {
                    db.Entry(_model).State = EntityState.Modified;
                }
            }
            catch (Exception x)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", x);
            }
        }

        /// <summary>
        /// Queues removal of an applicant that the caller loaded from the same context; null is
        /// ignored and nothing is saved here.
        /// </summary>
        private void deleteSolicitante(PrendarioContext db, Solicitante _modelSolicitante)
        {

            try
            {
                if (_modelSolicitante != null)
                    db.Solicitante.Remove(_modelSolicitante);
            }
            catch (Exception e)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
            }
        }

    }



}
