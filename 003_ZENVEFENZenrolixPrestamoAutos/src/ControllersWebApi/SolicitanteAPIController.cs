/*
 * Handles the applicants of a loan request through an Entity Framework context: it lists them,
 * unlinks them, reads quote identity data, saves a participant with its contact data, and imports
 * a participant from an XML lookup reply. GuardarParticipante is the core write path. It upserts
 * the Cliente row, then the Solicitante link, then the quote names when the participant is the
 * principal, then the 'DM' address, three phones and the type-1 email, calling SaveChanges after
 * each section. ObtenerInfoParticipanteCobis parses the lookup XML into a JsonParticipante and a
 * JsonInfoLaboralDetalle, then passes both, with raw XML nodes, to
 * GuardarParticipanteConsultaCobis. That method reuses GuardarParticipante and then stores labor,
 * scoring and financial-position rows. Each public action catches its exceptions, logs them
 * through the shared log field, and returns null, false, an empty object or an ERROR code instead
 * of throwing.
 */
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaCliente;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Xml;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    /// <summary>
    /// Web API controller whose actions share only the log field; each action opens and disposes
    /// its own PrendarioContext, so entity tracking never carries from one call to the next, and
    /// the private helper opens a context separate from the one GuardarParticipante uses.
    /// </summary>
    public class SolicitanteAPIController : ApiController
    {
        /// <summary>
        /// Single logger per controller instance; catch blocks and the numbered 'Flag' progress
        /// messages write through it under one fixed source string, while the position loops in
        /// GuardarParticipanteConsultaCobis use a static logger instead.
        /// </summary>
        Ultimus.Utilitarios.LogFile log = new Ultimus.Utilitarios.LogFile();

        /// <summary>
        /// Returns one JsonSolicitante per Solicitante row of the request, inner-joined to Cliente
        /// and TipoSolicitante; a link whose client or type row is missing is dropped by the join
        /// rather than returned with blanks. A request with no applicants yields an empty list,
        /// while a query failure yields null, so callers must handle both.
        /// </summary>
        [HttpGet]
        public List<JsonSolicitante> ObtenerSolicitantes(int idSolicitud)
        {
            List<JsonSolicitante> listaSolicitantes = null;
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // For type 4 the display name is Cliente.NombreEmpresa; for every other type
                    // it is the first name followed by each non-empty second name, first surname
                    // and second surname, each prefixed by a space. Example: ANA, empty, ROJAS,
                    // MORA gives 'ANA ROJAS MORA'. A null EsPrincipal maps to false so the flag is
                    // never null in the JSON.
                    listaSolicitantes = context.Solicitante.Where(s => s.IdSolicitud == idSolicitud)
                        .Join(context.Cliente, so => so.IdCliente, cl => cl.IdCliente, (so, cl) => new { so, cl })
                        .Join(context.TipoSolicitante, h => h.so.IdTipoSolicitante, tp => tp.IdTipoSolicitante, (h, tp) => new JsonSolicitante
                        {
                            idCliente = h.cl.IdCliente,
                            nombreCliente = tp.IdTipoSolicitante != 4 ? 
                            h.cl.PrimerNombre + (string.IsNullOrEmpty(h.cl.SegundoNombre) ? "" : " " + h.cl.SegundoNombre) + (string.IsNullOrEmpty(h.cl.PrimerApellido) ? "" : " " + h.cl.PrimerApellido) + (string.IsNullOrEmpty(h.cl.SegundoApellido) ? "" : " " + h.cl.SegundoApellido)
                            : h.cl.NombreEmpresa,
                            identificacionCliente = h.cl.Identificacion,
                            tipoSolicitante = tp.Descripcion,
                            solicitantePrincipal = (h.so.EsPrincipal == null ? false : (bool)h.so.EsPrincipal)
                        }).ToList();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return listaSolicitantes;
        }

        /// <summary>
        /// Deletes every Solicitante row that links this client to this request, whether zero, one
        /// or several, leaving the Cliente row and its address, phone and email rows in place.
        /// Returns true even when nothing matched; false only when loading or saving throws.
        /// </summary>
        [HttpGet]
        public bool EliminarSolicitante(int idSolicitud, int idCliente)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    List<Solicitante> listSolicitante = context.Solicitante.Where(s => s.IdSolicitud == idSolicitud && s.IdCliente == idCliente).ToList();

                    foreach (var sol in listSolicitante)
                    {
                        // Each row is only marked Deleted here; the single SaveChanges below sends
                        // all the deletes together, so they either all succeed or none are
                        // applied.
                        context.Entry(sol).State = EntityState.Deleted;
                    }
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the identity fields of the quote that the request points to through
        /// Solicitud.IdCotizacion. When no request or quote matches, FirstOrDefault makes the
        /// result null; when the query throws, the caller instead gets the empty object created
        /// before the try.
        /// </summary>
        [HttpGet]
        public JsonInfoClienteCotizacion ObtenerInfoClienteCotizacion(int idSolicitud)
        {
            JsonInfoClienteCotizacion info = new JsonInfoClienteCotizacion();
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    info = context.Solicitud.Where(x => x.IdSolicitud == idSolicitud)
                                        .Join(context.Cotizacion, sol => sol.IdCotizacion, c => c.IdCotizacion, (sol, c) => new JsonInfoClienteCotizacion
                                        {
                                            TipoIdentificacion = c.IdTipoIdentificacion,
                                            Identificacion = c.Identificacion,
                                            PrimerNombre = c.PrimerNombre,
                                            SegundoNombre = c.SegundoNombre,
                                            PrimerApellido = c.PrimerApellido,
                                            SegundoApellido = c.SegundoApellido,
                                            Email = c.Email
                                        }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return info;
        }

        /// <summary>
        /// Upserts a participant and its contact data and links it to the request. Each section
        /// calls SaveChanges on its own, so a failure part-way leaves the earlier sections stored
        /// while the response reports ERROR. Validation errors, SqlException and other exceptions
        /// are caught in that order. In each case CodigoRespuesta becomes ERROR, with a
        /// description.
        /// </summary>
        [HttpPost]
        public JsonGuardarParticipanteResponse GuardarParticipante(JsonParticipante p)
        {
            // Created before the try so every catch block can fill the code and description of the
            // same object that is returned.
            JsonGuardarParticipanteResponse resp = new JsonGuardarParticipanteResponse();

            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    Cliente c = new Cliente();
                    // idCliente 0 means a new client: the key is computed here as the largest
                    // existing IdCliente plus one, or 1 on an empty table (max 57 gives 58), not
                    // generated by the database. For a non-zero id the existing row is loaded; if
                    // none matches, c is null and the first property assignment throws, ending in
                    // the general ERROR handler.
                    if (p.idCliente == 0)
                        c.IdCliente = context.Cliente.Count() == 0 ? 1 : context.Cliente.Max(q => q.IdCliente) + 1;
                    else
                        c = context.Cliente.Where(t => t.IdCliente == p.idCliente).FirstOrDefault();

                    // The numbered 'Flag' messages record progress through the save sections, so
                    // the last flag in the log shows which section was reached before a failure.
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 0");
                    // Name fields are stored upper-cased; null or empty input is stored as given,
                    // which keeps ToUpper from being called on null. The same pattern applies to
                    // NombreEmpresa and, further down, to the quote names.
                    c.PrimerNombre = string.IsNullOrEmpty(p.primerNombre) ? p.primerNombre : p.primerNombre.ToUpper();
                    c.SegundoNombre = string.IsNullOrEmpty(p.segundoNombre) ? p.segundoNombre : p.segundoNombre.ToUpper();
                    c.PrimerApellido = string.IsNullOrEmpty(p.primerApellido) ? p.primerApellido : p.primerApellido.ToUpper();
                    c.SegundoApellido = string.IsNullOrEmpty(p.segundoApellido) ? p.segundoApellido : p.segundoApellido.ToUpper();
                    c.Identificacion = p.identificacion;
                    c.IdTipoIdentificacion = p.idTipoIdentificacion;
                    c.FeNacimiento = p.fechaNacimiento;
                    c.IdPaisNacimiento = p.idPaisNacimiento;
                    c.IdNacionalidad = p.idNacionalidad;
                    // Blank or whitespace-only gender and marital-status codes are stored as null
                    // rather than as empty or space strings.
                    c.IdGenero = string.IsNullOrWhiteSpace(p.idSexo) ? null : p.idSexo;
                    c.IdEstadoCivil = string.IsNullOrWhiteSpace(p.idEstadoCivil) ? null : p.idEstadoCivil;
                    c.NumerosVecesEstadoCivil = p.NumerosVecesEstadoCivil;
                    c.IdProfesion = p.idProfesion;
                    c.NumeroDependientes = p.dependientes;
                    c.EsResidente = p.residente;
                    c.IdNivelEducacion = p.idNivelEducacion;
                    c.FeVenceIdentificacion = p.fechaVencimientoCedula;
                    c.TieneAuto = p.tieneAuto;
                    c.NumPlacaAutoActual = p.numeroPlaca;
                    c.IdCondicionVivienda = p.idCondicionVivienda;
                    c.NombreEmpresa = string.IsNullOrEmpty(p.NombreEmpresa) ? p.NombreEmpresa : p.NombreEmpresa.ToUpper();
                    c.CapitalSocial = p.CapitalSocial;
                    c.ActividadEmpresa = p.ActividadEmpresa;
                    c.FechaVencimiento = p.FechaVencimiento;
                    c.NombreRepresentanteLegal = p.NombreRepresentanteLegal;

                    // From here the fields come from the external lookup and are overwritten only
                    // when the input carries a value: a missing CIC result, accumulated total,
                    // bank state, black-list flag or ente keeps what the loaded client already
                    // had. TipoCliente falls back twice, to the input value, then the stored
                    // value, then 'Nuevo'.
                    c.ResultadoCIC = !p.ResultadoEvaluacionCIC.HasValue ? c.ResultadoCIC : p.ResultadoEvaluacionCIC;
                    c.TipoCliente = string.IsNullOrEmpty(p.tipoCliente) ? (String.IsNullOrEmpty(c.TipoCliente) ? "Nuevo" : c.TipoCliente) : p.tipoCliente;
                    // The accumulated total arrives as a double and is cast to decimal;
                    // ObtenerInfoParticipanteCobis fills it with loan and card totals converted
                    // with the exchange rate.
                    c.AcumuladoConBanco = !p.totalAcumuladoCompromisosConBanco.HasValue ? c.AcumuladoConBanco : (decimal)p.totalAcumuladoCompromisosConBanco.Value;
                    c.EstadoConBanco = string.IsNullOrEmpty(p.estadoConBanco) ? c.EstadoConBanco : p.estadoConBanco;
                    c.EnListaNegra = !p.esListaNegra.HasValue ? c.EnListaNegra : p.esListaNegra;
                    c.Ente = string.IsNullOrEmpty(p.ente) ? c.Ente : p.ente;
                    // Unlike the fields above, EsValidado is always overwritten, so a manual save
                    // that sends false clears a flag set by an earlier import.
                    c.EsValidado = p.EsValidado;

                    
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 1");
                    // Buscar Solicitante
                    Solicitante s = null;
                    // TipoParticipante 1 maps to applicant type 2; TipoParticipante 2 maps to type
                    // 3 when TipoPersona is 1 and to type 4 otherwise; any other value, 0
                    // included, maps to type 1. The same mapping is repeated when a new
                    // Solicitante is created, so both copies must be changed together.
                    int TipoSolicitante = p.TipoParticipante == 1
                                            ? 2
                                            : p.TipoParticipante == 2
                                            ? (p.TipoPersona == 1
                                            ? 3
                                            : 4)
                                            : 1;

                    List<Cliente> listClient = null;
                    Cliente pivot = new Cliente();
                    // Only for type 1 is the identification used to find an existing client: the
                    // matching client with the highest IdCliente becomes pivot, and s is its
                    // type-1 link to this request, if one exists. For other types s stays null and
                    // pivot stays an empty, untracked Cliente.
                    if (TipoSolicitante == 1)
                    {
                        listClient = context.Cliente.Where(t => t.Identificacion == p.identificacion).ToList();
                        if (listClient != null && listClient.Count > 0)
                        {
                            pivot = listClient.OrderByDescending(x => x.IdCliente).FirstOrDefault();
                            s = context.Solicitante.Where(x => x.IdCliente == pivot.IdCliente && x.IdSolicitud == p.idSolicitud && x.IdTipoSolicitante == 1).FirstOrDefault();
                        }
                    }

                    // A new row is inserted only when no type-1 link was found and no id was
                    // passed. Otherwise c is written as an update; with idCliente 0 it takes
                    // pivot's key, so saving the same principal again for the same request updates
                    // that client instead of creating a duplicate.
                    if (s == null && p.idCliente == 0)
                    {
                        context.Cliente.Add(c);
                    }
                    else
                    {
                        if (p.idCliente == 0)
                        {
                            // pivot is tracked by this context; it must be detached before c is
                            // attached with the same key, because Entity Framework refuses to
                            // track two instances with one key.
                            context.Entry(pivot).State = EntityState.Detached;
                            c.IdCliente = pivot.IdCliente;
                        }
                        // Setting the state to Modified marks every scalar property as changed, so
                        // the UPDATE writes all columns from c, nulls from the input included, not
                        // only the values that differ. The same detach, attach, Modified sequence
                        // is used for every update in this method.
                        context.Entry(c).State = EntityState.Detached;
                        context.Cliente.Attach(c);
                        context.Entry(c).State = EntityState.Modified;
                    }

                    // This save must come first: a new client's IdCliente is the foreign key for
                    // the link, address, phone and email rows written below.
                    context.SaveChanges();
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 2");

                    //Guardar Solicitante
                    bool add = false;
                    // The link is looked up by request and client only, not by type, so an
                    // existing link keeps its IdTipoSolicitante even if TipoParticipante now maps
                    // to another type; only a new link gets the mapped type.
                    Solicitante solicitante = context.Solicitante.FirstOrDefault(t => t.IdSolicitud == p.idSolicitud && t.IdCliente == c.IdCliente);
                    if (solicitante == null)
                    {
                        add = true;
                        solicitante = new Solicitante();
                        solicitante.IdSolicitud = p.idSolicitud;
                        solicitante.IdCliente = c.IdCliente;
                        solicitante.IdTipoSolicitante = p.TipoParticipante == 1
                                                ? 2
                                                : p.TipoParticipante == 2
                                                ? (p.TipoPersona == 1
                                                ? 3
                                                : 4)
                                                : 1;
                    }

                    // EsPrincipal is recomputed on every save and is true exactly when the link's
                    // type is 1, which also decides whether the quote is updated below.
                    solicitante.EsPrincipal = (solicitante.IdTipoSolicitante == 1) ? true : false;

                    if (add)
                    {
                        context.Solicitante.Add(solicitante);
                    }
                    else
                    {
                        context.Entry(solicitante).State = EntityState.Detached;
                        context.Solicitante.Attach(solicitante);
                        context.Entry(solicitante).State = EntityState.Modified;
                    }

                    context.SaveChanges();

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 3");

                    // The quote update has its own try, so its failure is logged with the full
                    // inner-exception chain and the save carries on with address, phones and
                    // email; the response does not report it.
                    try
                    {
                        //Guardar cambios en Cotizacion si el participante es el deudor principal
                        if (solicitante.EsPrincipal != null && (bool)solicitante.EsPrincipal == true)
                        {
                            // Only the names, identification and identification type are copied
                            // from the participant, with the same upper-casing rule as the client;
                            // the quote's email and other fields keep their values. A request
                            // without a quote skips this step.
                            Cotizacion cot = context.Solicitud.Include(o => o.Cotizacion).Where(x => x.IdSolicitud == p.idSolicitud).Select(y => y.Cotizacion).FirstOrDefault();
                            if (cot != null)
                            {
                                cot.PrimerNombre = string.IsNullOrEmpty(p.primerNombre) ? p.primerNombre : p.primerNombre.ToUpper();
                                cot.SegundoNombre = string.IsNullOrEmpty(p.segundoNombre) ? p.segundoNombre : p.segundoNombre.ToUpper();
                                cot.PrimerApellido = string.IsNullOrEmpty(p.primerApellido) ? p.primerApellido : p.primerApellido.ToUpper();
                                cot.SegundoApellido = string.IsNullOrEmpty(p.segundoApellido) ? p.segundoApellido : p.segundoApellido.ToUpper();
                                cot.Identificacion = p.identificacion;
                                cot.IdTipoIdentificacion = p.idTipoIdentificacion;

                                context.Entry(cot).State = EntityState.Detached;
                                context.Cotizacion.Attach(cot);
                                context.Entry(cot).State = EntityState.Modified;
                                context.SaveChanges();
                            }
                        }
                    }
                    catch (Exception exi)
                    {
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "error al actualizar en cotizacion");
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exi);
                        Exception inner = exi.InnerException;
                        while (inner != null)
                        {
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", inner);
                            inner = inner.InnerException;
                        }
                    }


                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 4");
                    // Guardar Direccion
                    add = false;
                    // The client's address of type 'DM' is updated or created. A new one gets
                    // IdDireccion as that client's largest IdDireccion plus one, with
                    // DefaultIfEmpty(0) giving 1 when the client has none (existing 1 and 3 give
                    // 4), so address ids are numbered per client.
                    DireccionCliente direccionCliente = context.DireccionCliente.FirstOrDefault(t => t.IdCliente == c.IdCliente && t.IdTipoDireccion == "DM");
                    if (direccionCliente == null)
                    {
                        add = true;
                        direccionCliente = new DireccionCliente();
                        direccionCliente.IdCliente = c.IdCliente;
                        direccionCliente.IdTipoDireccion = "DM";
                        direccionCliente.IdDireccion = context.DireccionCliente.Where(t => t.IdCliente == c.IdCliente).Select(t => t.IdDireccion).DefaultIfEmpty(0).Max() + 1;
                    }

                    // Secuencial is overwritten only when supplied, so a sequence stored by an
                    // earlier import survives a manual save that sends none; the same rule holds
                    // for each phone and the email.
                    if (p.secuencialDireccion.HasValue)
                        direccionCliente.Secuencial = p.secuencialDireccion;

                    direccionCliente.IdProvincia = p.idProvincia;
                    direccionCliente.IdCanton = p.idCanton;
                    direccionCliente.IdDistrito = p.idDistrito;
                    // All other address fields are overwritten unconditionally, nulls included;
                    // only the exact address text is upper-cased.
                    direccionCliente.DirExacta = string.IsNullOrEmpty(p.direccionExacta) ? p.direccionExacta : p.direccionExacta.ToUpper();
                    direccionCliente.ApartadoPostal = p.apartadoPostal;
                    direccionCliente.CodigoPostal = p.codigoPostal;
                    direccionCliente.ZonaPostal = p.zonaPostal;
                    direccionCliente.NumCasaApto = p.numeroCasaApto;

                    if (add)
                    {
                        context.DireccionCliente.Add(direccionCliente);
                    }
                    else
                    {
                        context.Entry(direccionCliente).State = EntityState.Detached;
                        context.DireccionCliente.Attach(direccionCliente);
                        context.Entry(direccionCliente).State = EntityState.Modified;
                    }

                    context.SaveChanges();

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 5");
                    // Guardar Telefono Residencial
                    add = false;


                    // The next phone id is computed once, before any phone is added, and handed
                    // out by post-increment to each new phone in the order residential, mobile,
                    // fax. Example: existing ids 1 and 2 give 3; if all three phones are new they
                    // get 3, 4 and 5; if only the mobile phone is new it gets 3.
                    TelefonoCliente telefonoResidencial = context.TelefonoCliente.FirstOrDefault(t => t.IdCliente == c.IdCliente && t.IdTipoTelefono == "DM");

                    int IdTelefono = context.TelefonoCliente.Where(t => t.IdCliente == c.IdCliente).Select(t => t.IdTelefono).DefaultIfEmpty(0).Max() + 1;
                    if (telefonoResidencial == null)
                    {
                        add = true;
                        telefonoResidencial = new TelefonoCliente();
                        telefonoResidencial.IdCliente = c.IdCliente;
                        telefonoResidencial.IdTipoTelefono = "DM";
                        telefonoResidencial.IdTelefono = IdTelefono++;
                    }

                    if (p.secuencialTelefonoResidencial.HasValue)
                        telefonoResidencial.Secuencial = p.secuencialTelefonoResidencial;

                    // Area code and extension are reset to empty strings and the number is written
                    // as given, even when null, so a row of each phone type is created on the
                    // first save whether or not a number was entered.
                    telefonoResidencial.CodigoArea = "";
                    telefonoResidencial.Telefono = p.telefonoResidencial;
                    telefonoResidencial.Extension = "";

                    if (add)
                    {
                        context.TelefonoCliente.Add(telefonoResidencial);
                    }
                    else
                    {
                        context.Entry(telefonoResidencial).State = EntityState.Detached;
                        context.TelefonoCliente.Attach(telefonoResidencial);
                        context.Entry(telefonoResidencial).State = EntityState.Modified;
                    }

                    context.SaveChanges();

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 6");
                    // Guardar Telefono Celular
                    add = false;
                    // Mobile phone, stored under type 'DMM'; same update-or-create steps as the
                    // residential phone, sharing its id counter.
                    TelefonoCliente telefonoCelular = context.TelefonoCliente.FirstOrDefault(t => t.IdCliente == c.IdCliente && t.IdTipoTelefono == "DMM");
                    if (telefonoCelular == null)
                    {
                        add = true;
                        telefonoCelular = new TelefonoCliente();
                        telefonoCelular.IdCliente = c.IdCliente;
                        telefonoCelular.IdTipoTelefono = "DMM";
                        telefonoCelular.IdTelefono = IdTelefono++;
                    }

                    if (p.secuencialTelefonoCelular.HasValue)
                        telefonoCelular.Secuencial = p.secuencialTelefonoCelular;

                    telefonoCelular.CodigoArea = "";
                    telefonoCelular.Telefono = p.telefonoCelular;
                    telefonoCelular.Extension = "";

                    if (add)
                    {
                        context.TelefonoCliente.Add(telefonoCelular);
                    }
                    else
                    {
                        context.Entry(telefonoCelular).State = EntityState.Detached;
                        context.TelefonoCliente.Attach(telefonoCelular);
                        context.Entry(telefonoCelular).State = EntityState.Modified;
                    }

                    context.SaveChanges();

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 7");
                    // Guardar Telefono Fax
                    add = false;
                    // Fax, stored under type 'DMF'; last consumer of the shared phone id counter.
                    TelefonoCliente telefonoFax = context.TelefonoCliente.FirstOrDefault(t => t.IdCliente == c.IdCliente && t.IdTipoTelefono == "DMF");
                    if (telefonoFax == null)
                    {
                        add = true;
                        telefonoFax = new TelefonoCliente();
                        telefonoFax.IdCliente = c.IdCliente;
                        telefonoFax.IdTipoTelefono = "DMF";
                        telefonoFax.IdTelefono = IdTelefono++;
                    }

                    if (p.secuencialTelefonoFax.HasValue)
                        telefonoFax.Secuencial = p.secuencialTelefonoFax;

                    telefonoFax.CodigoArea = "";
                    telefonoFax.Telefono = p.telefonoFax;
                    telefonoFax.Extension = "";

                    if (add)
                    {
                        context.TelefonoCliente.Add(telefonoFax);
                    }
                    else
                    {
                        context.Entry(telefonoFax).State = EntityState.Detached;
                        context.TelefonoCliente.Attach(telefonoFax);
                        context.Entry(telefonoFax).State = EntityState.Modified;
                    }

                    context.SaveChanges();

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 8");
                    // Guardar Email
                    add = false;
                    // Email of type 1; a new row gets the client's largest IdEmail plus one, or 1
                    // when the client has none, in the same per-client numbering as addresses.
                    EmailCliente emailCliente = context.EmailCliente.FirstOrDefault(t => t.IdCliente == c.IdCliente && t.IdTipoEmail == 1);
                    if (emailCliente == null)
                    {
                        add = true;
                        emailCliente = new EmailCliente();
                        emailCliente.IdCliente = c.IdCliente;
                        emailCliente.IdTipoEmail = 1;
                        emailCliente.IdEmail = context.EmailCliente.Where(t => t.IdCliente == c.IdCliente).Select(t => t.IdEmail).DefaultIfEmpty(0).Max() + 1;
                    }

                    if (p.secuencialCorreoElectronico.HasValue)
                        emailCliente.Secuencial = p.secuencialCorreoElectronico;
                    
                    // Email addresses are stored lower-cased, unlike names, which are upper-cased;
                    // null or empty input is stored as given.
                    emailCliente.Email = string.IsNullOrEmpty(p.correoElectronico) ? p.correoElectronico : p.correoElectronico.ToLower();

                    if (add)
                    {
                        context.EmailCliente.Add(emailCliente);
                    }
                    else
                    {
                        context.Entry(emailCliente).State = EntityState.Detached;
                        context.EmailCliente.Attach(emailCliente);
                        context.Entry(emailCliente).State = EntityState.Modified;
                    }

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 9");
                    context.SaveChanges();

                    // IdCliente is set only after every section has been saved; if anything
                    // earlier throws, the response carries 0 even when the client row was already
                    // written, which is what ObtenerInfoParticipanteCobis tests for.
                    resp.IdCliente = c.IdCliente;
                }

                resp.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (DbEntityValidationException ex)
            {
                // Retrieve the error messages as a list of strings.
                var errorMessages = ex.EntityValidationErrors
                        .SelectMany(x => x.ValidationErrors)
                        .Select(x => x.ErrorMessage);

                // Join the list to a single string.
                var fullErrorMessage = string.Join("; ", errorMessages);

                // Combine the original exception message with the new one.
                var exceptionMessage = ex.Message + " The validation errors are: " + fullErrorMessage;

                // The combined message lists every property error of every invalid entity after
                // the exception text, joined with '; ', and it is both returned and logged, so the
                // caller can see which fields failed.
                resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resp.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos",exceptionMessage);
            }
            catch (SqlException sqle)
            {
                // Only a SqlException thrown unwrapped reaches this handler; one wrapped by Entity
                // Framework falls to the general handler below, which logs the same
                // inner-exception chain.
                resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resp.DescripcionRespuesta = sqle.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", sqle);
                Exception inner = sqle.InnerException;
                while (inner != null)
                {
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", inner);
                    inner = inner.InnerException;
                }
            }
            catch (Exception ex)
            {
                // The response keeps only the top-level message, while each nested inner exception
                // is written to the log one by one.
                resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resp.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                Exception ie = ex.InnerException;
                while (ie != null)
                {
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ie);
                    ie = ie.InnerException;
                }
            }

            return resp;
        }

        /// <summary>
        /// Looks up a person through InterfacesAPIController.ConsultarSolicitante and maps the XML
        /// reply into a JsonParticipante. The result is saved through
        /// GuardarParticipanteConsultaCobis, and the returned object carries the new or updated
        /// idCliente, alerts and a response code. An unknown person returns early with ADVERTENCIA
        /// and nothing saved. Any exception, including a required XML node that is missing, yields
        /// ERROR with the message. TipoCambio converts colones totals.
        /// </summary>
        [HttpGet]
        public JsonParticipante ObtenerInfoParticipanteCobis(int IdCliente, int IdSolicitud, string Identificacion,
        string TipoIdentificacion, string Proceso, string Usuario, decimal TipoCambio, int TipoParticipante, int TipoPersona)
        {
            JsonParticipante res = null;
            JsonInfoLaboralDetalle _modelLaboral = null;
            InterfacesAPIController svcConsultaCobis = null;
            ConsultarSolicitanteResponse respCobis = null;
            XmlDocument Doc = null;
            XmlNode root = null;
            try
            {
                // _modelLaboral collects the work address, phones, extra email and income data
                // found in the reply; it is created with an empty InformacionLaboralCliente so
                // that object is never null when saved.
                _modelLaboral = new JsonInfoLaboralDetalle();
                _modelLaboral.InformacionLaboralCliente = new InformacionLaboralCliente();
                res = new JsonParticipante();
                Doc = new XmlDocument();
                // With XmlResolver set to null, LoadXml does not fetch external entities or DTDs
                // that the reply may reference.
                Doc.XmlResolver = null;
                svcConsultaCobis = new InterfacesAPIController();

                res.idCliente = IdCliente;
                res.idSolicitud = IdSolicitud;
                // Imported participants are always flagged as validated, which GuardarParticipante
                // then stores in EsValidado.
                res.EsValidado = true;
                respCobis = svcConsultaCobis.ConsultarSolicitante(new ConsultarSolicitanteRequest
                {
                    Identificacion = Identificacion,
                    Proceso = EnumeradorProcesoUltimus.PrestamoPrendario,
                    TipoIdentificacion = TipoIdentificacion,
                    UserName = Usuario,
                    Password = string.Empty
                });
                // A service-level error code becomes an exception, so it reaches the caller as
                // ERROR with the service message appended.
                if (respCobis.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception("Ha ocurrido un error en la respuesta del servicio" + respCobis.errMessage);
                }

                if (string.IsNullOrEmpty(respCobis.resultado))
                {
                    throw new Exception("No fue posible obtener el resultado de la consulta del deudor en Cobis.");
                }
                Doc.LoadXml(respCobis.resultado);
                // '//Resultado' searches the whole document, so the element is found at any depth;
                // if it is absent, root is null and the Count access throws into the ERROR path. A
                // Resultado with no children is reported as a failed connection.
                root = Doc.DocumentElement.SelectSingleNode("//Resultado");
                if (root.ChildNodes.Count <= 0)
                {
                    throw new Exception("Error: No hubo Conexión con COBIS");
                }
                XmlNode Detalle = root.SelectSingleNode("Detalle");
                // ListaNegra is looked up as a direct child of the document element, not inside
                // Resultado like Detalle and Error, and it may be absent.
                XmlNode ListaNegra = Doc.DocumentElement.SelectSingleNode("ListaNegra");
                XmlNode Error = root.SelectSingleNode("Error");
                if (Error != null)
                {
                    throw new Exception("Error: " + Error.InnerText);
                }

                // Detalle is required; a missing Detalle or co_ente node throws. The marker
                // 'NoEncontrado' means the person is unknown, and the participant is then returned
                // as a new client with an alert, without calling any save.
                string CodEnte = Detalle.SelectSingleNode("co_ente").InnerText;

                if (CodEnte == "NoEncontrado")
                {
                    res.ente = string.Empty;
                    res.estadoConBanco = string.Empty;
                    res.tipoCliente = "Nuevo";
                    res.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    res.Alertas.Add("Solicitante no existe en el MIS");

                    return res;
                }

                #region Values
                // Every Detalle child read in this block is required: SelectSingleNode returns
                // null for a missing one, and reading InnerText then throws, aborting the whole
                // import.
                string co_tipo_identificacion = Detalle.SelectSingleNode("g_co_tipo_identificacion").InnerText;  //'--12
                string nombre_tipo_identificacion = Detalle.SelectSingleNode("g_tipo_identificacion").InnerText;  //'--CED
                string identificacion_cliente = Detalle.SelectSingleNode("g_identificacion_cobis").InnerText;  //Identificacion en Cobis
                string apellido_1 = Detalle.SelectSingleNode("apellido_paterno").InnerText;  //'--APELLIDOPATERNO
                string apellido_2 = Detalle.SelectSingleNode("apellido_materno").InnerText;  //'--APELLIDOMATERNO
                string apellido_casada = Detalle.SelectSingleNode("apellido_casada").InnerText;  //APELLIDO DE CASADA
                string nom_cliente = Detalle.SelectSingleNode("primer_nombre").InnerText;  //'--PRIMERNOMBRE
                string nom_medio_cliente = Detalle.SelectSingleNode("segundo_nombre").InnerText;  //'--SEGUNDONOMBRE
                string fecha_nacimiento = Detalle.SelectSingleNode("fecha_nacimiento").InnerText;  //'--dd/MM/yyyy
                string num_seguro = Detalle.SelectSingleNode("seguro_social").InnerText;  //Numero de seguro social
                string co_nacionalidad = Detalle.SelectSingleNode("co_nacionalidad").InnerText;  //'--1
                string nacionalidad = Detalle.SelectSingleNode("nacionalidad").InnerText;  //'--COSTA RICA
                string estado_civil = Detalle.SelectSingleNode("estado_civil").InnerText;  //'--SOLTERO
                string calificacion = Detalle.SelectSingleNode("calificacion").InnerText;  //'--BUENO
                string co_pais_nacimiento = Detalle.SelectSingleNode("co_pais_nacimiento").InnerText;  //'--1
                string pais_nacimiento = Detalle.SelectSingleNode("pais_nacimiento").InnerText;  //'--COSTA RICA
                string estado_con_banco = Detalle.SelectSingleNode("estado_con_banco").InnerText;
                #endregion

                string warning_estado_ente = "";
                // A true result only adds the alerts and sets ADVERTENCIA; the import continues
                // and the participant is still saved.
                if (Valida_Estado_Cliente(estado_con_banco, out warning_estado_ente))
                {
                    res.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    res.Alertas.Add("El deudor cuenta con un estado no permitido en el Banco<br>Por favor revisar con el encargado de MIS");
                    if (!String.IsNullOrEmpty(warning_estado_ente))
                        res.Alertas.Add(warning_estado_ente);
                }

                string estado_civil_desc = "";
                // Known one-letter codes get a description; an unknown code leaves the description
                // empty but is still passed on as idEstadoCivil.
                switch (estado_civil)
                {
                    case "C":
                        estado_civil_desc = "CASADO(A)";
                        break;
                    case "D":
                        estado_civil_desc = "DIVORCIADO(A)";
                        break;
                    case "S":
                        estado_civil_desc = "SOLTERO(A)";
                        break;
                    case "U":
                        estado_civil_desc = "UNION LIBRE";
                        break;
                    case "V":
                        estado_civil_desc = "VIUDO(A)";
                        break;
                    default:
                        break;
                }

                string co_profesion = Detalle.SelectSingleNode("co_profesion").InnerText;  //'--33
                string profesion = Detalle.SelectSingleNode("profesion").InnerText;  //'--ADMINISTRADOR
                string co_sexo = Detalle.SelectSingleNode("co_sexo").InnerText;  //'--M
                string desc_sexo = string.Empty;
                // Any code other than 'M' or 'F', empty included, is replaced by 'I' with its
                // description, so the stored sex code is always one of those three.
                switch (co_sexo)
                {
                    case "M":
                        desc_sexo = "MASCULINO";
                        break;
                    case "F":
                        desc_sexo = "FEMENINO";
                        break;
                    default:
                        co_sexo = "I";
                        desc_sexo = "INDEFINIDO";
                        break;
                }

                #region Participante
                res.estadoConBanco = estado_con_banco;
                res.ente = CodEnte;
                res.idTipoIdentificacion = GlobalAPIController.StringToInteger(co_tipo_identificacion);
                res.identificacion = identificacion_cliente;
                res.primerApellido = apellido_1;
                res.segundoApellido = apellido_2;
                res.primerNombre = nom_cliente;
                res.segundoNombre = nom_medio_cliente;
                // The date is expected as day/month/year: '05/11/1980' splits into 05, 11 and 1980
                // and becomes 5 November 1980. Any other number of parts leaves fechaNacimiento
                // unset, while non-numeric or out-of-range parts throw.
                string[] fechaStrings = fecha_nacimiento.Split('/');
                if (fechaStrings.Length == 3)
                {
                    res.fechaNacimiento = new DateTime(int.Parse(fechaStrings[2]), int.Parse(fechaStrings[1]), int.Parse(fechaStrings[0]));
                }
                res.idNacionalidad = GlobalAPIController.StringToInteger(co_nacionalidad);
                res.nacionalidad = nacionalidad;
                res.idPaisNacimiento = GlobalAPIController.StringToInteger(co_pais_nacimiento);
                res.paisNacimiento = pais_nacimiento;
                res.idEstadoCivil = estado_civil;
                res.estadoCivil = estado_civil_desc;
                res.idProfesion = co_profesion;
                res.profesion = profesion;
                res.idSexo = co_sexo;
                res.sexo = desc_sexo;
                // Anyone found by the lookup is marked 'Actual', in contrast to 'Nuevo' for the
                // not-found case.
                res.tipoCliente = "Actual";
                res.calificacion = calificacion;


                #region Nodes
                if (ListaNegra != null)
                {
                    string temp = ListaNegra.SelectSingleNode("EstaEnListaNegra").InnerText;
                    // Only the text 'SI', in any letter case, sets the flag true and anything else
                    // sets false; when ListaNegra is absent the flag stays unset, and
                    // GuardarParticipante keeps the stored value.
                    res.esListaNegra = (temp.ToUpper() == "SI" ? true : false);
                }
                XmlNode nodeDirecciones = root.SelectSingleNode("Direcciones");
                if (nodeDirecciones != null)
                {
                    // Only the first 'DM' address and the first 'DC' address in document order are
                    // used; later ones of the same type are skipped. Every address child must
                    // still contain all the nodes read below, because they are read before the
                    // type is checked.
                    int flagDM = 0;
                    int flagDC = 0;
                    for (int i = 0; i < nodeDirecciones.ChildNodes.Count; i++)
                    {
                        XmlNode iDoc = nodeDirecciones.ChildNodes.Item(i);
                        string nu_direccion = iDoc.SelectSingleNode("nu_direccion").InnerText; ; //1  Número Secuencial de la dirección en Cobis
                        string co_tipo = iDoc.SelectSingleNode("co_tipo").InnerText;  //DM    Código del tipo de dirección 
                        string de_tipo = iDoc.SelectSingleNode("de_tipo").InnerText;  //TIPO RESIDENCIAL dirección MIS

                        string co_pais = iDoc.SelectSingleNode("co_pais").InnerText;  //1 Código del país en el MIS
                        string de_pais = iDoc.SelectSingleNode("de_pais").InnerText;  //COSTA RICA    Nombre de País en MIS

                        string co_provincia = iDoc.SelectSingleNode("co_provincia").InnerText;  //1    Código de la provincia en el MIS
                        string de_provincia = iDoc.SelectSingleNode("de_provincia").InnerText;  //SAN JOSE  Nombre de Provincia en el MIS

                        string co_canton = iDoc.SelectSingleNode("co_canton").InnerText;  //1  Código del cantón en el MIS
                        string de_canton = iDoc.SelectSingleNode("de_canton").InnerText;  //SAN JOSE  Nombre del cantón en el MIS

                        string co_distrito = iDoc.SelectSingleNode("co_distrito").InnerText;  //1  Código del distrito en el MIS
                        string co_distrito_area = iDoc.SelectSingleNode("co_distrito_area_metro").InnerText;  //2007101   Código de distrito de Area Metro en el MIS

                        string de_distrito = iDoc.SelectSingleNode("de_distrito").InnerText;  //SAN JOSE  Nombre del distrito en el MIS
                        string de_observacion = iDoc.SelectSingleNode("de_observacion").InnerText;  //Dirección Exacta  Dirección Exacta en el MIS
                        string descripcion_casa = iDoc.SelectSingleNode("nu_casa").InnerText;   //3

                        switch (co_tipo)
                        {
                            case "DM":
                                if (flagDM == 0)
                                {
                                    flagDM = 1;
                                    res.idProvincia = GlobalAPIController.StringToInteger(co_provincia);
                                    res.provincia = de_provincia;
                                    res.idCanton = GlobalAPIController.StringToInteger(co_canton);
                                    res.canton = de_canton;
                                    res.idDistrito = GlobalAPIController.StringToInteger(co_distrito);
                                    res.distrito = de_distrito;
                                    res.direccionExacta = de_observacion;
                                    res.numeroCasaApto = descripcion_casa;
                                    res.idDistritoAreaMetro = co_distrito_area;
                                    res.secuencialDireccion = GlobalAPIController.StringToInteger(nu_direccion);
                                    XmlNode nodoTelefono = iDoc.SelectSingleNode("Telefonos");
                                    if (nodoTelefono != null)
                                    {
                                        for (int j = 0; j < nodoTelefono.ChildNodes.Count; j++)
                                        {
                                            XmlNode jDoc = nodoTelefono.ChildNodes.Item(j);
                                            string Secuencial = jDoc.SelectSingleNode("co_telefono").InnerText; //1 Número secuencial de cada teléfono en el COBIS
                                            string telefono = jDoc.SelectSingleNode("telefono").InnerText; //Telefono en el COBIS
                                            string tipo_telefono = jDoc.SelectSingleNode("tipo_telefono").InnerText;//1 Código de teléfono en el COBIS dependiendo del tipo
                                            // Within the first DM address, phone type '1' fills
                                            // the residential phone, '5' the fax and '4' the
                                            // mobile, with dashes removed ('2222-3333' becomes
                                            // '22223333'). A later phone of the same type
                                            // overwrites an earlier one, and other types are
                                            // skipped.
                                            switch (tipo_telefono)
                                            {
                                                case "1": //DM
                                                    res.secuencialTelefonoResidencial = GlobalAPIController.StringToInteger(Secuencial);
                                                    res.telefonoResidencial = telefono.Replace("-", "");
                                                    tipo_telefono = "DM";
                                                    break;
                                                case "5":
                                                    res.secuencialTelefonoFax = GlobalAPIController.StringToInteger(Secuencial);
                                                    res.telefonoFax = telefono.Replace("-", "");
                                                    tipo_telefono = "DMF";
                                                    break;
                                                case "4":
                                                    res.secuencialTelefonoCelular = GlobalAPIController.StringToInteger(Secuencial);
                                                    res.telefonoCelular = telefono.Replace("-", "");
                                                    tipo_telefono = "DMM";
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "DC":
                                if (flagDC == 0)
                                {
                                    flagDC = 1;
                                    // The work address is built with the IdCliente passed in,
                                    // which is 0 for a new client;
                                    // GuardarParticipanteConsultaCobis re-points it to the saved
                                    // client.
                                    _modelLaboral.Direccion = new DireccionCliente
                                    {
                                        IdCliente = IdCliente,
                                        Secuencial = GlobalAPIController.StringToInteger(nu_direccion),
                                        IdTipoDireccion = co_tipo,
                                        IdProvincia = GlobalAPIController.StringToInteger(co_provincia),
                                        IdCanton = GlobalAPIController.StringToInteger(co_canton),
                                        IdDistrito = GlobalAPIController.StringToInteger(co_distrito),
                                        DirExacta = de_observacion
                                    };

                                    XmlNode nodoTelefono = iDoc.SelectSingleNode("Telefonos");
                                    if (nodoTelefono != null)
                                    {
                                        for (int j = 0; j < nodoTelefono.ChildNodes.Count; j++)
                                        {
                                            XmlNode jDoc = nodoTelefono.ChildNodes.Item(j);
                                            string Secuencial = jDoc.SelectSingleNode("co_telefono").InnerText; //1 Número secuencial de cada teléfono en el COBIS
                                            string telefono = jDoc.SelectSingleNode("telefono").InnerText; //Telefono en el COBIS
                                            string tipo_telefono = jDoc.SelectSingleNode("tipo_telefono").InnerText;//1 Código de teléfono en el COBIS dependiendo del tipo
                                            string Extension = null;
                                            // Type '2' builds the work phone and needs the
                                            // extension node; type '7' builds the work fax, whose
                                            // Extension stays null. Both get CodigoArea '506' and
                                            // the dash-free number.
                                            switch (tipo_telefono)
                                            {
                                                case "2": //DC
                                                    tipo_telefono = "DC";
                                                    Extension = jDoc.SelectSingleNode("extension").InnerText;
                                                    _modelLaboral.Telefono = new TelefonoCliente
                                                    {
                                                        IdCliente = IdCliente,
                                                        Secuencial = GlobalAPIController.StringToInteger(Secuencial),
                                                        CodigoArea = "506",
                                                        Extension = Extension,
                                                        IdTipoTelefono = tipo_telefono,
                                                        Telefono = telefono.Replace("-", "")
                                                    };
                                                    break;
                                                case "7":
                                                    tipo_telefono = "DCF";
                                                    _modelLaboral.Fax = new TelefonoCliente
                                                    {
                                                        IdCliente = IdCliente,
                                                        Secuencial = GlobalAPIController.StringToInteger(Secuencial),
                                                        CodigoArea = "506",
                                                        Extension = Extension,
                                                        IdTipoTelefono = tipo_telefono,
                                                        Telefono = telefono.Replace("-", "")
                                                    };
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

                XmlNode nodoEmail = root.SelectSingleNode("Emails");
                if (nodoEmail != null)
                {
                    // The first email child becomes the participant's main email; each later one
                    // replaces _modelLaboral.Email with type 2, so only the last of them survives.
                    for (int i = 0; i < nodoEmail.ChildNodes.Count; i++)
                    {
                        XmlNode iDoc = nodoEmail.ChildNodes.Item(i);
                        string Secuencial = iDoc.SelectSingleNode("co_email").InnerText; // 1    Número secuencial de cada correo electronico en el COBIS
                        string de_email = iDoc.SelectSingleNode("de_email").InnerText; // Email en el COBIS
                        int? IdEmail = null;
                        if (i == 0)
                        {
                            IdEmail = 1;
                            res.secuencialCorreoElectronico = GlobalAPIController.StringToInteger(Secuencial);
                            res.correoElectronico = de_email;
                        }
                        else
                        {
                            IdEmail = 2;
                            _modelLaboral.Email = new EmailCliente
                            {
                                IdCliente = IdCliente,
                                Secuencial = GlobalAPIController.StringToInteger(Secuencial),
                                Email = de_email,
                                IdTipoEmail = IdEmail
                            };
                        }
                    }
                }

                // Only the first FuenteIngreso is read and all seven child nodes must exist, since
                // each is read; the labor record keeps the sequence, company name and occupation
                // code, with the IdCliente passed in.
                XmlNode FuentesIngresos = root.SelectSingleNode("FuentesIngresos");
                if (FuentesIngresos != null)
                {
                    XmlNode nodoFInfoLaboral = FuentesIngresos.SelectSingleNode("FuenteIngreso");
                    if (nodoFInfoLaboral != null)
                    {
                        string nu_fuente_ingreso = nodoFInfoLaboral.SelectSingleNode("nu_fuente_ingreso").InnerText;  //'--1
                        string mo_sueldo = nodoFInfoLaboral.SelectSingleNode("mo_sueldo").InnerText;  //'--350000.00
                        string co_compania_catalogo = nodoFInfoLaboral.SelectSingleNode("co_compania_catalogo").InnerText; //Código de la compañía en catálogo
                        string de_compania_normal = nodoFInfoLaboral.SelectSingleNode("de_compania_normal").InnerText; //Nombre de la compañía
                        string co_ocupacion = nodoFInfoLaboral.SelectSingleNode("co_ocupacion").InnerText; //'--21
                        string de_ocupacion = nodoFInfoLaboral.SelectSingleNode("de_ocupacion").InnerText; //'--ASISTENTE
                        string co_moneda = nodoFInfoLaboral.SelectSingleNode("co_moneda").InnerText; // '--COL

                        _modelLaboral.InformacionLaboralCliente = new InformacionLaboralCliente
                        {
                            IdCliente = IdCliente,
                            Secuencial = GlobalAPIController.StringToInteger(nu_fuente_ingreso),
                            NombreEmpresa = de_compania_normal,
                            IdPuestoActual = co_ocupacion
                        };
                    }
                }
                #endregion

                //DATOS DE TARJETAS, PRESTAMOS Y CUENTAS PARA LA CIC
                #region Barrido XmlNodes
                string pasivos = "";
                // The whole Pasivos node is later passed on to be stored as account positions; in
                // this loop, a missing MONEDA, NUMEROCUENTA or CODIGOTIPOCUENTA defaults to empty
                // instead of throwing.
                XmlNode nodoPasivos = root.SelectSingleNode("Pasivos"); //<Pasivos>
                if (nodoPasivos != null)
                {
                    pasivos = nodoPasivos.OuterXml;

                    string cuentas_cic = "";
                    string ocSolicitadas = "";

                    //Recorremos Cuentas
                    for (int i = 0; i < nodoPasivos.ChildNodes.Count; i++)
                    {
                        XmlNode iDoc = nodoPasivos.ChildNodes.Item(i);
                        string moneda = String.Empty; //<MONEDA>COLONES</MONEDA>
                        string numCuenta = String.Empty;  //<NUMEROCUENTA>
                        string codigoTipoCuenta = String.Empty;   //<CODIGOTIPOCUENTA>63</CODIGOTIPOCUENTA>

                        if (iDoc.SelectSingleNode("MONEDA") != null)
                            moneda = iDoc.SelectSingleNode("MONEDA").InnerText;

                        if (iDoc.SelectSingleNode("NUMEROCUENTA") != null)
                            numCuenta = iDoc.SelectSingleNode("NUMEROCUENTA").InnerText;

                        if (iDoc.SelectSingleNode("CODIGOTIPOCUENTA") != null)
                            codigoTipoCuenta = iDoc.SelectSingleNode("CODIGOTIPOCUENTA").InnerText;

                        if (moneda.ToUpper() == "COLONES")
                        {
                            ocSolicitadas += codigoTipoCuenta + "|";
                            cuentas_cic += numCuenta + "|";
                        }

                    }
                }
                // totalActivos adds loan and card totals in one currency: colones are divided by
                // TipoCambio and the other amount is added as is. Example: '1,000,000.00' colones
                // and '500.00' with TipoCambio 500 give 2000 + 500 = 2500. Because double division
                // is used, TipoCambio 0 gives infinity instead of an exception.
                double totalActivos = 0;
                string prestamos = "";
                string PrestamosToSave = "";

                XmlNode nodoActivos = root.SelectSingleNode("Activos"); //<Prestamos>
                if (nodoActivos != null)
                {
                    string ACUMULADOCOLONES = nodoActivos.SelectSingleNode("ACUMULADOCOLONES").InnerText;  //ACUMULADO COLONES
                    string ACUMULADODOLARES = nodoActivos.SelectSingleNode("ACUMULADODOLARES").InnerText;  //ACUMULADO DOLARES
                    double ACUMULADODOLARES_VALUE = (Double.Parse(formatea_coma(ACUMULADODOLARES)));
                    double ACUMULADOCOLONES_VALUE = (Double.Parse(formatea_coma(ACUMULADOCOLONES)) / (double)TipoCambio);
                    totalActivos = ACUMULADOCOLONES_VALUE + ACUMULADODOLARES_VALUE;

                    // When Activos exists, its Prestamos child is required; if it is absent, the
                    // Count access throws into the ERROR path.
                    XmlNode nodoPrestamos = nodoActivos.SelectSingleNode("Prestamos");
                    for (int i = 0; i < nodoPrestamos.ChildNodes.Count; i++)
                    {
                        XmlNode iDoc = nodoPrestamos.ChildNodes.Item(i);
                        string TIPOOPERACION = iDoc.SelectSingleNode("TIPOOPERACION").InnerText;  //HIPOTECARIO
                        string SALDOACTUAL = iDoc.SelectSingleNode("SALDOACTUAL").InnerText;  //0
                        string MONEDA = iDoc.SelectSingleNode("MONEDA").InnerText;  //DOLARES
                        var currency_str = MONEDA.ToUpper() == "DOLARES" ? "$" : "¢";
                        // Builds a readable summary such as 'HIPOTECARIO por $0 mas ', using '$'
                        // for DOLARES and '¢' for any other currency, with one ' mas ' separator
                        // per loan.
                        prestamos = prestamos + TIPOOPERACION + " por " + currency_str + SALDOACTUAL + " mas ";

                        try
                        {
                            // If OPERACION has fewer than five characters, Substring throws and
                            // the catch records an alert naming the operation, so one odd
                            // operation number does not abort the import.
                            if (iDoc.SelectSingleNode("OPERACION").InnerText.Substring(2, 3) == "5")
                            {
                                PrestamosToSave += iDoc.OuterXml;
                            }

                        }
                        catch (Exception)
                        {
                            res.Alertas.Add("Ocurrio un problema al determinar el tipo de operacion:" + iDoc.SelectSingleNode("OPERACION").InnerText);
                        }
                    }
                    // Once Activos exists, the selected loans are wrapped into an
                    // Activos/Prestamos document, even when none were selected, so the later
                    // LoadXml always gets a root element.
                    PrestamosToSave = "<Activos><Prestamos>" + PrestamosToSave + "</Prestamos></Activos>";
                    try
                    {
                        // Trims the trailing ' mas ' (five characters); with no loans the string
                        // is empty, Substring throws, and the empty catch leaves it empty.
                        prestamos = prestamos.Substring(0, prestamos.Length - 5);
                    }
                    catch (Exception)
                    {

                    }
                }

                string tarjetas = "";
                XmlNode nodoTrajetasCredito = root.SelectSingleNode("TarjetasCredito"); //<TARJETAS>

                if (nodoTrajetasCredito != null)
                {
                    tarjetas = nodoTrajetasCredito.OuterXml;

                    // Card totals are required when TarjetasCredito exists and are added to
                    // totalActivos with the same conversion as the loan totals.
                    string ACUMULADOCOLONES = nodoTrajetasCredito.SelectSingleNode("ACUMULADOCOLONES").InnerText;  //ACUMULADO COLONES
                    string ACUMULADODOLARES = nodoTrajetasCredito.SelectSingleNode("ACUMULADODOLARES").InnerText;  //ACUMULADO DOLARES
                    double ACUMULADODOLARES_VALUE = (Double.Parse(formatea_coma(ACUMULADODOLARES)));
                    double ACUMULADOCOLONES_VALUE = (Double.Parse(formatea_coma(ACUMULADOCOLONES)) / (double)TipoCambio);
                    totalActivos = totalActivos + ACUMULADOCOLONES_VALUE + ACUMULADODOLARES_VALUE;

                    XmlNode nodoTarjetas = nodoTrajetasCredito.SelectSingleNode("Tarjetas");
                    string TarjetasAvalar = "";

                    for (int i = 0; i < nodoTarjetas.ChildNodes.Count; i++)
                    {
                        XmlNode iDoc = nodoTarjetas.ChildNodes.Item(i);
                        string LIMITE = iDoc.SelectSingleNode("LIMITE").InnerText;  //2000000
                        string MONEDA = iDoc.SelectSingleNode("MONEDA").InnerText;  //COLONES
                        //Colocar $ si es dólares y ¢ si es colones
                        var currency_str = MONEDA.ToUpper() == "DOLARES" ? "$" : "¢";
                        // Each card adds 'Tarjeta de Credito por: ' plus symbol and limit, e.g.
                        // '¢2000000', followed by ' mas '; after trimming, the card text is
                        // appended to the loan summary after ' - '.
                        TarjetasAvalar = TarjetasAvalar + "Tarjeta de Credito por: " + currency_str + LIMITE + " mas ";
                    }

                    try
                    {
                        TarjetasAvalar = TarjetasAvalar.Substring(0, TarjetasAvalar.Length - 5);
                        prestamos = prestamos + " - " + TarjetasAvalar;
                    }
                    catch (Exception)
                    {

                    }
                }

                res.totalAcumuladoCompromisosConBanco = totalActivos;
                #endregion

                #region Scoring
                XmlNode nodoScoring = root.SelectSingleNode("Scoring");
                XmlNode nodoScoringDetalle = root.SelectSingleNode("ScoringDetalle");
                if (nodoScoring != null)
                {
                    // The label-to-text loop replaces the upper-case label with its mixed-case
                    // form, e.g. 'MAYOR A 120 DIAS' becomes 'Mayor a 120 días'; an unmatched value
                    // stays as read, and an empty value matches the first, empty pair.
                    string morosidad = nodoScoring.SelectSingleNode("morosidad").InnerText; //0

                    string[] array_etiquetas = new string[6];
                    string[] array_traduccion = new string[6];

                    array_etiquetas[0] = "";
                    array_traduccion[0] = "";

                    array_etiquetas[1] = "IGUAL O MENOR A 30 DIAS";
                    array_traduccion[1] = "Igual o menor a 30 días";

                    array_etiquetas[2] = "IGUAL O MENOR A 60 DIAS";
                    array_traduccion[2] = "Igual o menor a 60 días";

                    array_etiquetas[3] = "IGUAL O MENOR A 90 DIAS";
                    array_traduccion[3] = "Igual o menor a 90 días";

                    array_etiquetas[4] = "IGUAL O MENOR A 120 DIAS";
                    array_traduccion[4] = "Igual o menor a 120 días";

                    array_etiquetas[5] = "MAYOR A 120 DIAS";
                    array_traduccion[5] = "Mayor a 120 días";

                    for (int e = 0; e < array_etiquetas.Length; e++)
                    {
                        if (morosidad == array_etiquetas[e])
                        {
                            morosidad = array_traduccion[e];
                            break;
                        }
                    }
                }
                #endregion

                //Preparar datos de multiples scorings realizados en consulta de Cobis
                XmlDocument doc_fake2 = new XmlDocument();
                doc_fake2.XmlResolver = null;
                // PrestamosToSave is either empty (the reply had no Activos) or the wrapped
                // document, so root_fake2 is null exactly when there were no Activos.
                if (!string.IsNullOrEmpty(PrestamosToSave))
                    doc_fake2.LoadXml(PrestamosToSave);
                XmlElement root_fake2 = doc_fake2.DocumentElement;

                // The participant and person types must be set before saving, because
                // GuardarParticipante derives the applicant type from them.
                res.TipoParticipante = TipoParticipante;
                res.TipoPersona = TipoPersona;
                // Argument order matters: root_fake2 goes to the CIC loans slot, null to the CIC
                // cards slot, and the raw Activos, Pasivos and TarjetasCredito nodes to the three
                // position slots.
                JsonGuardarParticipanteResponse respSave = GuardarParticipanteConsultaCobis(res, _modelLaboral, nodoScoring, nodoScoringDetalle, root_fake2, null, nodoActivos, nodoPasivos, nodoTrajetasCredito);

                res.idCliente = respSave.IdCliente;
                // A save error becomes an exception only when no client id came back; an error
                // raised after the client was stored leaves the code set so far, EXITOSO or
                // ADVERTENCIA.
                if (respSave.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString() && respSave.IdCliente == 0)
                {
                    throw new Exception(respSave.DescripcionRespuesta);
                }

                // An ADVERTENCIA set by the state check is kept; EXITOSO is set only when no code
                // was set earlier.
                if (string.IsNullOrEmpty(res.CodigoRespuesta))
                    res.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();

                #endregion
            }
            catch (Exception ex)
            {
                res.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                res.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return res;
        }

        /// <summary>
        /// Saves the mapped participant through GuardarParticipante, which uses its own context,
        /// then, in this method's context, attaches labor data, scoring, scoring detail and
        /// financial positions to the returned client id. Scoring and new position rows are queued
        /// and written by the final SaveChanges, while old detail and position rows are deleted
        /// with immediate saves before their replacements are added.
        /// </summary>
        private JsonGuardarParticipanteResponse GuardarParticipanteConsultaCobis(JsonParticipante _modelParticipante,
        JsonInfoLaboralDetalle _modelLaboral, XmlNode nodoScoring, XmlNode nodoScoringDetalle, XmlNode nodoActivosToSaveCIC,
        XmlNode nodoTarjetasToSaveCIC, XmlNode nodoActivosToSavePosicionCliente, XmlNode nodoPasivosToSavePosicionCliente, XmlNode nodoTarjetasToSavePosicionCliente)
        {
            JsonGuardarParticipanteResponse resp = null;
            InfoLaboralAPIController infoLaboralApiController = null;
            try
            {
                resp = new JsonGuardarParticipanteResponse();
                infoLaboralApiController = new InfoLaboralAPIController();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Any ERROR from GuardarParticipante is rethrown, so this method also reports
                    // ERROR, with IdCliente left at 0.
                    JsonGuardarParticipanteResponse respSave = GuardarParticipante(_modelParticipante);
                    if (respSave.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                    {
                        throw new Exception(respSave.DescripcionRespuesta);
                    }

                    resp.IdCliente = respSave.IdCliente;

                    Cliente _modelCliente = context.Cliente
                        .Include(x => x.DataScoring)
                        .Include(x => x.DataScoringDetalle)
                        .Where(x => x.IdCliente == respSave.IdCliente).FirstOrDefault();

                    // GuardarInformacion de Informacion Laboral, en caso de que exista
                    InformacionLaboralCliente _modelInformacionLaboral = context.InformacionLaboralCliente.Where(q => q.IdCliente == resp.IdCliente).FirstOrDefault();
                    // If the client already has an InformacionLaboralCliente row, its
                    // IdInfoLaboral is copied onto the imported record; the imported data is
                    // always marked Valido false.
                    if (_modelInformacionLaboral != null)
                    {
                        if(_modelLaboral.InformacionLaboralCliente != null)
                        _modelLaboral.InformacionLaboralCliente.IdInfoLaboral = _modelInformacionLaboral.IdInfoLaboral;
                    }
                    if (_modelLaboral.InformacionLaboralCliente != null)
                    {
                        _modelLaboral.InformacionLaboralCliente.IdCliente = resp.IdCliente;
                        _modelLaboral.InformacionLaboralCliente.Valido = false;
                    }
                    // The work address, phone, fax and email were built with the IdCliente from
                    // the request, which is 0 for a new client; each one present is re-pointed to
                    // the id just saved.
                    if (_modelLaboral.Direccion != null)
                        _modelLaboral.Direccion.IdCliente = resp.IdCliente;
                    if (_modelLaboral.Telefono != null)
                        _modelLaboral.Telefono.IdCliente = resp.IdCliente;
                    if (_modelLaboral.Fax != null)
                        _modelLaboral.Fax.IdCliente = resp.IdCliente;
                    if (_modelLaboral.Email != null)
                        _modelLaboral.Email.IdCliente = resp.IdCliente;
                    // GuardarInfoLaboralDetalle runs on another controller instance, so its writes
                    // are not part of this context's final SaveChanges.
                    infoLaboralApiController.GuardarInfoLaboralDetalle(_modelLaboral);

                    // Guardar Scoring
                    if (nodoScoring != null)
                    {
                        // '//Scoring' searches from the document root, so it returns the first
                        // Scoring element anywhere in the reply, which is the same node only when
                        // the reply has just one.
                        XmlNode Scoring = nodoScoring.SelectSingleNode("//Scoring");
                        if (Scoring.ChildNodes.Count > 0)
                        {
                            bool isAdd = false;
                            // Each client keeps one DataScoring row: the first existing one is
                            // updated, otherwise a new one gets the table's largest IdDataScoring
                            // plus one, or 1 on an empty table.
                            DataScoring data = _modelCliente.DataScoring.FirstOrDefault();
                            if (data == null)
                            {
                                isAdd = true;
                                data = new DataScoring();
                                data.IdDataScoring = 1;
                                if (context.DataScoring.Count() > 0)
                                    data.IdDataScoring = context.DataScoring.Max(q => q.IdDataScoring) + 1;
                            }

                            data.IdCliente = _modelCliente.IdCliente;
                            data.IdSolicitud = _modelParticipante.idSolicitud;
                            // Every scoring child read below is required; a missing one throws,
                            // and the method reports ERROR, with none of the still-queued rows
                            // written.
                            data.FeCreacionEnte = Scoring.SelectSingleNode("fe_creacion").InnerText; // Fecha de creacion del ente
                            data.FeUltProducto = Scoring.SelectSingleNode("fe_ultimo_producto").InnerText; //Fecha de último producto de cliente
                            data.OperCanceladas = GlobalAPIController.StringToInteger(Scoring.SelectSingleNode("creditos_cancelados").InnerText); // Cantidad de operaciones canceladas
                            data.ChequesDevueltos = GlobalAPIController.StringToInteger(Scoring.SelectSingleNode("cheques_devueltos").InnerText); //Cantidad de cheques
                            data.Castigado = Scoring.SelectSingleNode("castigado").InnerText;// Fe_cierre Is Not Null ? 'Si' : 'No'
                            data.MaxAtrasoHist = GlobalAPIController.StringToDecimal(Scoring.SelectSingleNode("max_atraso_historico").InnerText); //Máximo atraso histórico
                            data.MaxAtraso12m = GlobalAPIController.StringToDecimal(Scoring.SelectSingleNode("max_atraso_12m").InnerText); //Máximo atraso de últimos 12 meses
                            data.MaxAtraso6m = GlobalAPIController.StringToDecimal(Scoring.SelectSingleNode("max_atraso_6m").InnerText); //máximo atraso últimos 6 meses
                            data.MaxAtraso3m = GlobalAPIController.StringToDecimal(Scoring.SelectSingleNode("max_atraso_3m").InnerText); //Maximo atraso de ultimos 3 meses
                            data.OperCanceladas6m = GlobalAPIController.StringToInteger(Scoring.SelectSingleNode("operaciones_canceladas_6m").InnerText); //cantidad oper. canceladas últimos 6 meses
                            data.Atrasos30d = GlobalAPIController.StringToInteger(Scoring.SelectSingleNode("atrasos_30dias").InnerText); //Cantidad de atrasos últimos 30 días
                            data.Morosidad = Scoring.SelectSingleNode("morosidad").InnerText; //Max_atraso_historico
                            data.Reestructurado = GlobalAPIController.StringToInteger(Scoring.SelectSingleNode("reestructurado").InnerText); //Si último atraso corresponde a oper. Reestructurada

                            if (isAdd)
                            {
                                context.DataScoring.Add(data);
                            }
                            else
                            {
                                context.Entry(data).State = EntityState.Detached;
                                context.DataScoring.Attach(data);
                                context.Entry(data).State = EntityState.Modified;
                            }
                        }
                    }

                    // Guardar Scoring Detalle
                    if (nodoScoringDetalle != null)
                    {
                        XmlNode ScoringDetalle = nodoScoringDetalle.SelectSingleNode("//ScoringDetalle");
                        if (ScoringDetalle.ChildNodes.Count > 0)
                        {
                            // Old detail rows are deleted and saved at once, and this SaveChanges
                            // also writes the DataScoring change queued above. New rows are then
                            // numbered from the remaining maximum plus one; with maximum 40 and
                            // three detail nodes they get 41, 42 and 43.
                            List<DataScoringDetalle> list = _modelCliente.DataScoringDetalle.ToList();
                            context.DataScoringDetalle.RemoveRange(list);
                            context.SaveChanges();

                            int Id = 1;
                            if (context.DataScoringDetalle.Count() > 0)
                                Id = context.DataScoringDetalle.Max(q => q.IdDataScoringDetalle) + 1;

                            foreach (XmlNode iDoc in ScoringDetalle.ChildNodes)
                            {
                                DataScoringDetalle _model = new DataScoringDetalle();
                                _model.IdDataScoringDetalle = Id;
                                _model.IdCliente = _modelCliente.IdCliente;
                                _model.IdSolicitud = _modelParticipante.idSolicitud;
                                _model.TOperacion = iDoc.SelectSingleNode("toperacion").InnerText; //Tipo de operación crediticia
                                _model.MaxAtrasoHist = GlobalAPIController.StringToInteger(iDoc.SelectSingleNode("max_atraso_hist").InnerText); //Máximo Atraso Histórico
                                _model.MaxAtraso3m = GlobalAPIController.StringToInteger(iDoc.SelectSingleNode("max_atraso_3m").InnerText); //Máximo Atraso últimos 3 meses
                                _model.MaxAtraso6m = GlobalAPIController.StringToInteger(iDoc.SelectSingleNode("max_atraso_6m").InnerText); //Máximo Atraso últimos 6 meses
                                _model.MaxAtraso12m = GlobalAPIController.StringToInteger(iDoc.SelectSingleNode("max_atraso_12m").InnerText); //Máximo Atraso últimos 12 meses
                                _model.MaxAtrasoAct = GlobalAPIController.StringToInteger(iDoc.SelectSingleNode("max_atraso_act").InnerText); //Máximo atraso de operaciones actuales
                                _model.Atraso30d = GlobalAPIController.StringToInteger(iDoc.SelectSingleNode("ds_atraso_30d").InnerText); //Cantidad de atrasos últimos 30 días
                                _model.ProdCastigado = GlobalAPIController.StringToInteger(iDoc.SelectSingleNode("prod_castigado").InnerText); //fe_cierre Is Not Null ? Si : No
                                context.DataScoringDetalle.Add(_model);
                                Id++;
                            }
                        }
                    }

                    // Guardar Posicion Financiera

                    #region Activos
                    if (nodoActivosToSavePosicionCliente != null)
                    {
                        // Loan positions are replaced: existing rows are deleted and saved, then
                        // one row is added per Prestamos child, and a missing Prestamos child
                        // throws. A loan with a missing node is logged and skipped, but id still
                        // advances, so ids can have gaps.
                        var lstPosicionActivos = _modelCliente.PosicionActivos.ToList();
                        context.PosicionActivos.RemoveRange(lstPosicionActivos);
                        context.SaveChanges();

                        var id = 1;
                        if (context.PosicionActivos.AsNoTracking().Count() > 0)
                            id = context.PosicionActivos.Max(q => q.IdPosicionActivos) + 1;

                        foreach (XmlNode iDoc in nodoActivosToSavePosicionCliente.SelectSingleNode("Prestamos").ChildNodes)
                        {
                            PosicionActivos posicionActivos = new PosicionActivos();
                            try
                            {
                                posicionActivos.IdPosicionActivos = id;
                                posicionActivos.IdCliente = _modelCliente.IdCliente;
                                posicionActivos.IdSolicitud = _modelParticipante.idSolicitud;
                                posicionActivos.TipoOperacion = iDoc.SelectSingleNode("TIPOOPERACION").InnerText;  //HIPOTECARIO
                                posicionActivos.NumOperacion = iDoc.SelectSingleNode("OPERACION").InnerText; //Numero de operacion
                                posicionActivos.FeInicio = iDoc.SelectSingleNode("FECHAINICIO").InnerText;//'--03/11/2015
                                posicionActivos.FeVencimiento = iDoc.SelectSingleNode("FECHAVENCIMIENTO").InnerText;//'--30/06/2023
                                posicionActivos.MontoOriginal = GlobalAPIController.StringToDecimal(iDoc.SelectSingleNode("MONTOORIGINAL").InnerText);//'--36500000
                                posicionActivos.CuotaActual = GlobalAPIController.StringToDecimal(iDoc.SelectSingleNode("CUOTAMENSUAL").InnerText);//'--220407.71
                                posicionActivos.SaldoActual = GlobalAPIController.StringToDecimal(iDoc.SelectSingleNode("SALDOACTUAL").InnerText);//'--0
                                posicionActivos.DiasMora = GlobalAPIController.StringToDecimal(iDoc.SelectSingleNode("DIASMORA").InnerText);//'--0
                                posicionActivos.Estado = iDoc.SelectSingleNode("ESTADO").InnerText;//'--VIGENTE
                                posicionActivos.Moneda = iDoc.SelectSingleNode("MONEDA").InnerText;//'--COLONES
                                context.PosicionActivos.Add(posicionActivos);
                            }
                            catch (Exception ex)
                            {
                                Ultimus.Utilitarios.UltimusLogs.logger.Error(ex);
                            }
                            id++;
                        }
                    }
                    #endregion

                    #region Pasivos
                    // Each direct child of the Pasivos node is one account; old rows are deleted
                    // and saved first, and a child with a missing node is logged and skipped,
                    // while the id still advances.
                    if (nodoPasivosToSavePosicionCliente != null)
                    {
                        var lstPosicionPasivos = _modelCliente.PosicionPasivos.ToList();
                        context.PosicionPasivos.RemoveRange(lstPosicionPasivos);
                        context.SaveChanges();

                        var id = 1;
                        if (context.PosicionPasivos.AsNoTracking().Count() > 0)
                            id = context.PosicionPasivos.Max(q => q.IdPosicionPasivos) + 1;

                        foreach (XmlNode iDoc in nodoPasivosToSavePosicionCliente.ChildNodes)
                        {
                            PosicionPasivos posicionPasivos = new PosicionPasivos();
                            try
                            {
                                posicionPasivos.IdPosicionPasivos = id;
                                posicionPasivos.IdCliente = _modelCliente.IdCliente;
                                posicionPasivos.IdSolicitud = _modelParticipante.idSolicitud;
                                posicionPasivos.CoTipocuenta = iDoc.SelectSingleNode("CODIGOTIPOCUENTA").InnerText; //63
                                posicionPasivos.TipoCuenta = iDoc.SelectSingleNode("TIPOCUENTA").InnerText; //116 REGULAR PLUS
                                posicionPasivos.NumCuenta = iDoc.SelectSingleNode("NUMEROCUENTA").InnerText; //Numero de cuenta
                                posicionPasivos.FeInicio = iDoc.SelectSingleNode("FECHAINICIO").InnerText;//'--03/11/2015
                                posicionPasivos.SaldoPromedio = GlobalAPIController.StringToDecimal(iDoc.SelectSingleNode("SALDOPROMEDIO").InnerText);//'--36500000
                                posicionPasivos.CreditoPromedio = GlobalAPIController.StringToDecimal(iDoc.SelectSingleNode("CREDITOPROMEDIO").InnerText);//'--220407.71
                                posicionPasivos.DebitosPromedio = GlobalAPIController.StringToDecimal(iDoc.SelectSingleNode("DEBITOPROMEDIO").InnerText);//'--0
                                posicionPasivos.Disponible = GlobalAPIController.StringToDecimal(iDoc.SelectSingleNode("DISPONIBLE").InnerText);//'--0
                                posicionPasivos.Moneda = iDoc.SelectSingleNode("MONEDA").InnerText;//'--COLONES
                                context.PosicionPasivos.Add(posicionPasivos);
                            }
                            catch (Exception ex)
                            {
                                Ultimus.Utilitarios.UltimusLogs.logger.Error(ex);
                            }
                            id++;
                        }
                    }
                    #endregion

                    #region Tarjetas
                    // Card positions come from the Tarjetas child; amounts are kept as strings,
                    // and an empty minimum payment or last payment amount is stored as '0'.
                    if (nodoTarjetasToSavePosicionCliente != null)
                    {
                        var lstPosicionTarjetas = _modelCliente.PosicionTarjetas.ToList();
                        context.PosicionTarjetas.RemoveRange(lstPosicionTarjetas);
                        context.SaveChanges();

                        var id = 1;
                        if (context.PosicionTarjetas.AsNoTracking().Count() > 0)
                            id = context.PosicionTarjetas.Max(q => q.IdPosicionTarjetas) + 1;
                        foreach (XmlNode iDoc in nodoTarjetasToSavePosicionCliente.SelectSingleNode("Tarjetas").ChildNodes)
                        {
                            PosicionTarjetas posicionTarjetas = new PosicionTarjetas();
                            try
                            {
                                posicionTarjetas.IdPosicionTarjetas = id;
                                posicionTarjetas.IdCliente = _modelCliente.IdCliente;
                                posicionTarjetas.IdSolicitud = _modelParticipante.idSolicitud;
                                posicionTarjetas.TitularTarjeta = iDoc.SelectSingleNode("TITULARTARJETA").InnerText;//Nombre del titular
                                posicionTarjetas.LimiteCredito = iDoc.SelectSingleNode("LIMITE").InnerText;//'--2900000'

                                posicionTarjetas.Saldo = iDoc.SelectSingleNode("SALDO").InnerText;//'--0
                                posicionTarjetas.PagoMinimo = String.IsNullOrEmpty(iDoc.SelectSingleNode("PAGOMINIMO").InnerText) ? "0" : iDoc.SelectSingleNode("PAGOMINIMO").InnerText;//'--0
                                posicionTarjetas.ClasificacionPago = iDoc.SelectSingleNode("CLASIFICACIONPAGO").InnerText;//'--12
                                posicionTarjetas.Estado = iDoc.SelectSingleNode("ESTADO").InnerText;//'--Sin Morosidad

                                posicionTarjetas.DiasAtraso = GlobalAPIController.StringToInteger(iDoc.SelectSingleNode("DIASATRASO").InnerText);//'--0
                                posicionTarjetas.FeApertura = iDoc.SelectSingleNode("FECHAAPERTURA").InnerText;//'--24/09/2015
                                posicionTarjetas.FeUltimoPago = iDoc.SelectSingleNode("FECHAULTIMOPAGO").InnerText;//'--
                                posicionTarjetas.Moneda = iDoc.SelectSingleNode("MONEDA").InnerText;//'--COLONES

                                posicionTarjetas.MontoUltimoPago = String.IsNullOrEmpty(iDoc.SelectSingleNode("MONTOULTIMOPAGO").InnerText) ? "0" : iDoc.SelectSingleNode("MONTOULTIMOPAGO").InnerText; //'--0
                                context.PosicionTarjetas.Add(posicionTarjetas);
                            }
                            catch (Exception ex)
                            {
                                Ultimus.Utilitarios.UltimusLogs.logger.Error(ex);
                            }

                            id++;
                        }
                    }
                    #endregion

                    // Writes the queued scoring and position rows in one call; the earlier
                    // immediate deletes are already committed, so a failure here leaves the client
                    // without those rows.
                    context.SaveChanges();
                }

                resp.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                resp.DescripcionRespuesta = "EXITOSO";
            }
            catch (DbEntityValidationException ex)
            {
                // Retrieve the error messages as a list of strings.
                var errorMessages = ex.EntityValidationErrors
                        .SelectMany(x => x.ValidationErrors)
                        .Select(x => x.ErrorMessage);

                // Join the list to a single string.
                var fullErrorMessage = string.Join("; ", errorMessages);

                // Combine the original exception message with the new one.
                var exceptionMessage = ex.Message + " The validation errors are: " + fullErrorMessage;
                // The validation text is logged through the static logger and also returned as the
                // description, so GuardarParticipante and ObtenerInfoParticipanteCobis can surface
                // it.
                Ultimus.Utilitarios.UltimusLogs.logger.Error(exceptionMessage);

                resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resp.DescripcionRespuesta = exceptionMessage;
            }
            catch (Exception ex)
            {
                resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resp.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos",ex);
            }

            return resp;
        }

        /// <summary>
        /// Strips thousands separators so the amount can be parsed: '1,250,000.50' becomes
        /// '1250000.50'. A null input makes Replace throw, and the catch returns '0.00', so a null
        /// amount counts as zero.
        /// </summary>
        private string formatea_coma(string val)
        {
            string result = string.Empty;
            try
            {
                result = val.Replace(",", "");
            }
            catch (Exception)
            {
                result = "0.00";
            }
            return result;
        }

        /// <summary>
        /// Valida que el estado obtenido por lectura en cobis este aceptado por Banco o no
        /// </summary>
        /// <param name="estado">Estado que retorna Cobis</param>
        /// <param name="warning">Advertencia asociada al estado</param>
        /// <returns>
        /// True: Estado no admitido en el Banco como operar, Cliente no debe pasar al siguiente flujo.
        /// False: Estado permitido en el Banco, puede avanzar
        /// </returns>
        private bool Valida_Estado_Cliente(string estado, out string warning)
        {
            // Codes '3' and '5' are invalid with no warning; '9' is invalid with a warning; any
            // other non-blank code except '1' stays valid but produces a warning; '1' or a blank
            // code is valid with no warning. A null code makes Trim throw, and the catch returns
            // false, treating it as allowed.
            warning = string.Empty;
            bool estado_invalido = false;
            try
            {

                // 3- Cancelado, 5- Inactivo 
                if (estado == "3" || estado == "5")
                {
                    estado_invalido = true;
                    // 9- Simplificado
                }
                else if (estado == "9")
                {
                    warning = "Cliente señalizado como Simplificado.<br>No podrá avanzar el trámite";
                    estado_invalido = true;
                    // 1- Activo (Condición deseada para continuar con el trámite)
                }
                else if (estado != "1" && estado.Trim().Length > 0)
                {
                    warning = "Ente con estado diferente de activo, debe activarse centralizadamente";
                }

                // Se regresa si el estado es invalido para determinar el proceso a seguir
                return estado_invalido;
            }
            catch (Exception)
            {
                estado_invalido = false;
            }
            return estado_invalido;
        }

        /// <summary>
        /// Queries ServiciosClient by search type and identification and copies the person's data
        /// into JsonInformacionCliente. Free-text place, nationality, gender, marital status and
        /// address names are then resolved to local catalog rows by case-insensitive substring
        /// match, taking the first hit. errCode '00' counts as success; any other code returns
        /// ERROR with the service message.
        /// </summary>
        [HttpGet]
        public JsonInformacionCliente ObtenerInformacionCliente(string tipoBusqueda, string cedula, int idTipoIdentificacion)
        {
            string CedulaCompleta = string.Empty;
            JsonInformacionCliente respuesta = new JsonInformacionCliente();
            try
            {
                using (ServiciosClient wcfControllerClient = new ServiciosClient()) // SERVICIO QUE CONECTA A ZENROLIX
                {
                    // For identification type 1, dashes are removed and the first character is
                    // dropped: '1-0234-0567' becomes '102340567' and then '02340567'. An input
                    // that is empty after removing dashes makes Substring throw and the call
                    // returns ERROR.
                    if (idTipoIdentificacion == 1)
                    {
                        CedulaCompleta = cedula.Replace("-", "");
                        CedulaCompleta = CedulaCompleta.Substring(1, CedulaCompleta.Length - 1);
                    }
                    else
                        CedulaCompleta = cedula;

                    ObtenerInformacionClienteResponse result = wcfControllerClient.ObtenerInformacionCliente(new ObtenerInformacionClienteRequest() { TipoBusqueda = tipoBusqueda, Cedula = CedulaCompleta });
                    if (result.errCode == "00")
                    {
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        respuesta.Identificacion = result.cliente.Identificacion;
                        respuesta.PrimerNombre = result.cliente.PrimerNombre;
                        respuesta.SegundoNombre = result.cliente.SegundoNombre;
                        respuesta.PrimerApellido = result.cliente.PrimerApellido;
                        respuesta.SegundoApellido = result.cliente.SegundoApellido;
                        respuesta.LugarNacimiento = result.cliente.LugarNacimiento;
                        respuesta.FechaNacimiento = result.cliente.FechaNacimiento;
                        respuesta.FechaExpiracionCedula = result.cliente.FechaExpiracionCedula;
                        respuesta.Genero = result.cliente.Genero;
                        respuesta.Nacionalidad = result.cliente.Nacionalidad;
                        respuesta.Dependientes = result.cliente.Dependientes;
                        respuesta.EstadoCivil = result.cliente.EstadoCivil;
                        // Counting before FirstOrDefault ensures a matching phone exists before
                        // numero is read; result.telefonos itself must be non-null, or this throws
                        // into the ERROR path.
                        if (result.telefonos.Count(t => t.tipo == "Celular") > 0)
                            respuesta.telefonoCelular = result.telefonos.FirstOrDefault(t => t.tipo == "Celular").numero;
                        if (result.telefonos.Count(t => t.tipo == "Residencial") > 0)
                            respuesta.telefonoResidencial = result.telefonos.FirstOrDefault(t => t.tipo == "Residencial").numero;
                        // Only the first address is used, both for the text returned and for the
                        // catalog matching below.
                        if (result.direcciones != null && result.direcciones.Count > 0)
                            respuesta.direccion = result.direcciones[0].direccionSena;
                        using (PrendarioContext _context = new PrendarioContext())
                        {
                            // Contains on lower-cased names means a short value can match several
                            // catalog rows, and the first row the query returns wins; no match
                            // leaves the field null.
                            if (result.cliente != null && !string.IsNullOrEmpty(result.cliente.LugarNacimiento))
                                respuesta.lugarNacimiento = _context.Nacionalidad.Where(t => t.Pais.ToLower().Contains(result.cliente.LugarNacimiento.ToLower())).FirstOrDefault();
                            if (result.cliente != null && !string.IsNullOrEmpty(result.cliente.Nacionalidad))
                                respuesta.nacionalidad = _context.Nacionalidad.Where(t => t.Pais.ToLower().Contains(result.cliente.Nacionalidad.ToLower())).FirstOrDefault();
                            if (result.cliente != null && !string.IsNullOrEmpty(result.cliente.Genero))
                                respuesta.genero = _context.Genero.Where(t => t.Descripcion.ToLower().Contains(result.cliente.Genero.ToLower())).FirstOrDefault();
                            if (result.cliente != null && !string.IsNullOrEmpty(result.cliente.EstadoCivil))
                                respuesta.estadoCivil = _context.EstadoCivil.Where(t => t.Descripcion.ToLower().Contains(result.cliente.EstadoCivil.ToLower())).FirstOrDefault();
                            if (result.direcciones != null && result.direcciones.Count > 0)
                            {
                                ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales.Direccion direccionCobis = result.direcciones[0];
                                if (!string.IsNullOrEmpty(direccionCobis.provincia))
                                    respuesta.provincia = _context.Provincia.Where(t => t.Descripcion.ToLower().Contains(direccionCobis.provincia.ToLower())).FirstOrDefault();
                                // The canton is searched only within the matched province and the
                                // district only within the matched canton, so a failed province
                                // match leaves both null.
                                if (!string.IsNullOrEmpty(direccionCobis.canton) && respuesta.provincia != null)
                                    respuesta.canton = _context.Canton.Where(t => t.IdProvincia == respuesta.provincia.IdProvincia && t.Descripcion.ToLower().Contains(direccionCobis.canton.ToLower())).FirstOrDefault();
                                if (!string.IsNullOrEmpty(direccionCobis.distrito) && respuesta.canton != null)
                                    respuesta.distrito = _context.Distrito.Where(t => t.IdCanton == respuesta.canton.IdCanton && t.Descripcion.ToLower().Contains(direccionCobis.distrito.ToLower())).FirstOrDefault();
                            }
                        }
                    }
                    else
                    {
                        respuesta.CodigoRespuesta = ZENVEFEN.Zenrolix.PrestamoAutos.Json.TipoCodigoRespuesta.ERROR.ToString();
                        respuesta.DescripcionRespuesta = result.errMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                respuesta.DescripcionRespuesta = ex.Message;
            }
            return respuesta;

        }
    }
}
