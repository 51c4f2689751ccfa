/*
 * Serves HTTP actions that save, read and delete a client's employment record with its income
 * figures and its work phone, fax, email and address rows, and that fetch salary and
 * social-stratum data through InterfacesAPIController. Each database action opens its own
 * PrendarioContext, and each writing action commits with one SaveChanges. The only instance fields
 * are two utility objects, so no request data is kept between calls. ObtenerSalario turns the CIC
 * XML into a starting income record and a pipe-delimited breakdown, and GuardarInfoLaboralDetalle
 * keeps a stored breakdown when a save sends it blank. Failures are caught and reported through
 * CodigoRespuesta and DescripcionRespuesta.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos.Controllers;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales;
using System.Text;
using System.Data.Entity.Validation;
using System.Xml;
using System.Data.Entity;
using EnumeradorTipoSolicitante = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumTipoSolicitante;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    /// <summary>
    /// Every action creates its own PrendarioContext or InterfacesAPIController, so nothing read
    /// from the database or the services outlives a single request.
    /// </summary>
    public class InfoLaboralAPIController : ApiController
    {
        Ultimus.Utilitarios.Crypt crypt = new Ultimus.Utilitarios.Crypt();
        /// <summary>
        /// Common error sink: every catch block in the class passes its message or exception to
        /// EscribirArchivo with the same source string as the first argument.
        /// </summary>
        Ultimus.Utilitarios.LogFile log = new Ultimus.Utilitarios.LogFile();

        /// <summary>
        /// Metodo que permite guardar la informacion laboral del cliente solicitante o deudor
        /// </summary>
        /// <param name="Model"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonInfoLaboralDetalle GuardarInfoLaboralDetalle([FromBody] JsonInfoLaboralDetalle Model)
        {
            // Upserts the employment record, then the income record, then the client's work phone
            // (type "DC"), fax ("DCF"), email (type 2) and work address ("DC"). All of this runs
            // in one context and is committed by a single SaveChanges at the end. Each contact
            // block runs only when its part of Model is non-null. The returned object echoes
            // Model.InformacionLaboralCliente, including any IdInfoLaboral assigned here.
            JsonInfoLaboralDetalle resultado = new JsonInfoLaboralDetalle();
            try
            {
                using (PrendarioContext entity = new PrendarioContext())
                {
                    // insert is shared by the contact blocks below and reset at the start of each,
                    // so one block's choice never carries into the next.
                    bool insert;
                    // Stays 0 unless a new employment row is inserted below.
                    int IdInfo = 0;

                    if (Model.InformacionLaboralCliente != null)
                    {
                        // A null Valido is stored as false; a value the caller sent is kept
                        // unchanged.
                        Model.InformacionLaboralCliente.Valido = !Model.InformacionLaboralCliente.Valido.HasValue ? false : Model.InformacionLaboralCliente.Valido;

                        // The existing row must match both IdInfoLaboral and IdCliente, so an id
                        // that belongs to a different client is treated as new and gets a fresh
                        // id.
                        ZENVEFEN.Zenrolix.PrendarioModel.Prendario.InformacionLaboralCliente item =
                            ((from q in entity.InformacionLaboralCliente
                              where (q.IdInfoLaboral == Model.InformacionLaboralCliente.IdInfoLaboral
                              && q.IdCliente == Model.InformacionLaboralCliente.IdCliente)
                              select q).FirstOrDefault());

                        // New ids are the table-wide maximum plus one, not a per-client count:
                        // with rows 4, 7 and 9 in the table the new row gets 10, and an empty
                        // table gives 1.
                        if (item == null)
                        {
                            // Insert
                            IdInfo = 1;
                            // Count() guards the Max() call, which fails on an empty set of
                            // non-nullable ints.
                            if (entity.InformacionLaboralCliente.Count() > 0)
                                IdInfo = ((from q in entity.InformacionLaboralCliente select q.IdInfoLaboral).Max()) + 1;
                            Model.InformacionLaboralCliente.IdInfoLaboral = IdInfo;
                            // The caller's object itself is added, so the id written into it above
                            // is what the response returns.
                            entity.InformacionLaboralCliente.Add(Model.InformacionLaboralCliente);
                        }
                        else //Update
                        {
                            // The row loaded above is tracked under the same key as the incoming
                            // object. It is detached first because the context cannot track two
                            // instances with one key, and Attach would fail. Marking the incoming
                            // object Modified then writes all of its columns, so fields the caller
                            // leaves null replace the stored values.
                            entity.Entry(item).State = EntityState.Detached;

                            entity.InformacionLaboralCliente.Attach(Model.InformacionLaboralCliente);
                            entity.Entry(Model.InformacionLaboralCliente).State = EntityState.Modified;
                        }
                        // Income data is saved only inside this branch. The row is looked up by
                        // IdCliente alone and the first match is used.
                        if (Model.InformacionIngresosCliente != null)
                        {
                            ZENVEFEN.Zenrolix.PrendarioModel.Prendario.InformacionIngresosCliente item3 =
                            ((from q in entity.InformacionIngresosCliente
                              where (q.IdCliente == Model.InformacionIngresosCliente.IdCliente)
                              select q).FirstOrDefault());

                            if (item3 == null)
                            {
                                //Insert
                                entity.InformacionIngresosCliente.Add(Model.InformacionIngresosCliente);
                            }
                            else //Update
                            {
                                // Because the whole row is marked Modified below, a blank
                                // RubrosModeloSalario would erase the stored breakdown text. The
                                // stored value is therefore copied in first; a non-empty incoming
                                // value replaces it.
                                if (string.IsNullOrEmpty(Model.InformacionIngresosCliente.RubrosModeloSalario)) {
                                    Model.InformacionIngresosCliente.RubrosModeloSalario = item3.RubrosModeloSalario; //Se setea rubros solo si es nulo
                                }

                                // Same detach-then-attach swap as for the employment row, for the
                                // same reason.
                                entity.Entry(item3).State = EntityState.Detached;

                                entity.InformacionIngresosCliente.Attach(Model.InformacionIngresosCliente);
                                entity.Entry(Model.InformacionIngresosCliente).State = EntityState.Modified;
                            }
                        }
                    }
                    else
                    {
                        // Caught by the general handler below, which returns ERROR with this
                        // message; nothing has been added to the context at this point.
                        throw new Exception("No fue posible obtener el parámetro de entrada de la información laboral");
                    }

                    insert = false;
                    // Reached only when InformacionLaboralCliente is non-null, since the null case
                    // threw above.
                    int idCliente = Model.InformacionLaboralCliente.IdCliente;
                    // Next free phone id for this client, computed once and shared by phone and
                    // fax. With existing ids 1 and 2 it is 3, and DefaultIfEmpty(0) makes a client
                    // with no phones start at 1. If both phone and fax are inserted, the phone
                    // takes 3 and the fax 4 through id++.
                    int id =
                        ((from t in entity.TelefonoCliente where (t.IdCliente == idCliente) select t.IdTelefono).DefaultIfEmpty(0).Max()) + 1;

                    if (Model.Telefono != null)
                    {
                        insert = false;
                        // The client's first phone row of type "DC" is the one updated; when none
                        // exists, a new one is built with the shared counter.
                        TelefonoCliente telefonoTrabajo =
                            ((from t in entity.TelefonoCliente where (t.IdCliente == idCliente && t.IdTipoTelefono == "DC") select t).FirstOrDefault());

                        if (telefonoTrabajo == null)
                        {
                            insert = true;
                            telefonoTrabajo = new TelefonoCliente();
                            telefonoTrabajo.IdCliente = idCliente;
                            telefonoTrabajo.IdTipoTelefono = "DC";
                            telefonoTrabajo.IdTelefono = id++;
                        }

                        // Secuencial and CodigoArea are overwritten only when supplied, while
                        // Telefono and Extension always take the incoming values, null included.
                        if (Model.Telefono.Secuencial.HasValue)
                            telefonoTrabajo.Secuencial = Model.Telefono.Secuencial;
                        if (Model.Telefono.CodigoArea != null)
                            telefonoTrabajo.CodigoArea = Model.Telefono.CodigoArea;
                        telefonoTrabajo.Telefono = Model.Telefono.Telefono;
                        telefonoTrabajo.Extension = Model.Telefono.Extension;

                        // The flag set above decides between Add for a new row and re-attaching
                        // the loaded row as Modified.
                        if (insert)
                        {
                            entity.TelefonoCliente.Add(telefonoTrabajo);
                        }
                        else
                        {
                            // telefonoTrabajo is the instance the context already tracks from the
                            // query. Detaching and re-attaching it as Modified marks every column
                            // for update rather than only the changed ones.
                            entity.Entry(telefonoTrabajo).State = EntityState.Detached;

                            entity.TelefonoCliente.Attach(telefonoTrabajo);
                            entity.Entry(telefonoTrabajo).State = EntityState.Modified;
                        }
                    }
                    // Same flow as the phone block, for type "DCF". It continues the shared id
                    // counter, so a new fax id comes after any id just given to the phone.
                    if (Model.Fax != null)
                    {
                        insert = false;
                        TelefonoCliente faxTrabajo =
                        ((from t in entity.TelefonoCliente where (t.IdCliente == idCliente && t.IdTipoTelefono == "DCF") select t).FirstOrDefault());
                        if (faxTrabajo == null)
                        {
                            insert = true;
                            faxTrabajo = new TelefonoCliente();
                            faxTrabajo.IdCliente = idCliente;
                            faxTrabajo.IdTipoTelefono = "DCF";
                            faxTrabajo.IdTelefono = id++;
                        }

                        if (Model.Fax.Secuencial.HasValue)
                            faxTrabajo.Secuencial = Model.Fax.Secuencial;
                        if (Model.Fax.CodigoArea != null)
                            faxTrabajo.CodigoArea = Model.Fax.CodigoArea;
                        faxTrabajo.Telefono = Model.Fax.Telefono;
                        faxTrabajo.Extension = Model.Fax.Extension;

                        if (insert)
                        {
                            entity.TelefonoCliente.Add(faxTrabajo);
                        }
                        else
                        {
                            entity.Entry(faxTrabajo).State = EntityState.Detached;

                            entity.TelefonoCliente.Attach(faxTrabajo);
                            entity.Entry(faxTrabajo).State = EntityState.Modified;
                        }
                    }

                    if (Model.Email != null)
                    {
                        insert = false;
                        // Email rows use numeric type 2 and their own id sequence: the client's
                        // maximum IdEmail plus one, or 1 when the client has none.
                        EmailCliente email =
                        ((from t in entity.EmailCliente where (t.IdCliente == idCliente && t.IdTipoEmail == 2) select t).FirstOrDefault());
                        if (email == null)
                        {
                            insert = true;
                            email = new EmailCliente();
                            email.IdCliente = idCliente;
                            email.IdTipoEmail = 2;
                            email.IdEmail = ((from t in entity.EmailCliente where (t.IdCliente == idCliente) select t.IdEmail).DefaultIfEmpty(0).Max()) + 1;
                        }

                        if (Model.Email.Secuencial.HasValue)
                            email.Secuencial = Model.Email.Secuencial;
                        // Stored lower-cased. Null or empty is kept as is, because ToLower on null
                        // would throw.
                        email.Email = string.IsNullOrEmpty(Model.Email.Email) ? Model.Email.Email : Model.Email.Email.ToLower();

                        if (insert)
                        {
                            entity.EmailCliente.Add(email);
                        }
                        else
                        {
                            entity.Entry(email).State = EntityState.Detached;

                            entity.EmailCliente.Attach(email);
                            entity.Entry(email).State = EntityState.Modified;
                        }
                    }
                    if (Model.Direccion != null)
                    {
                        insert = false;
                        DireccionCliente direccion =
                        ((from t in entity.DireccionCliente where (t.IdCliente == idCliente && t.IdTipoDireccion == "DC") select t).FirstOrDefault());
                        if (direccion == null)
                        {
                            insert = true;
                            direccion = new DireccionCliente();
                            direccion.IdCliente = idCliente;
                            direccion.IdTipoDireccion = "DC";
                            direccion.IdDireccion = ((from t in entity.DireccionCliente where (t.IdCliente == idCliente) select t.IdDireccion).DefaultIfEmpty(0).Max()) + 1;
                        }

                        if (Model.Direccion.Secuencial.HasValue)
                            direccion.Secuencial = Model.Direccion.Secuencial;
                        // Province, canton and district always take the incoming values; only
                        // Secuencial is kept when not supplied.
                        direccion.IdProvincia = Model.Direccion.IdProvincia;
                        direccion.IdCanton = Model.Direccion.IdCanton;
                        direccion.IdDistrito = Model.Direccion.IdDistrito;
                        // Upper-cased for storage, with null or empty left unchanged so ToUpper is
                        // never called on null.
                        direccion.DirExacta = string.IsNullOrEmpty(Model.Direccion.DirExacta) ? Model.Direccion.DirExacta : Model.Direccion.DirExacta.ToUpper();

                        if (insert)
                        {
                            entity.DireccionCliente.Add(direccion);
                        }
                        else
                        {
                            entity.Entry(direccion).State = EntityState.Detached;

                            entity.DireccionCliente.Attach(direccion);
                            entity.Entry(direccion).State = EntityState.Modified;
                        }
                    }

                    // All inserts and updates above go out in this one call, which Entity
                    // Framework runs in a single transaction, so a failure stores none of them.
                    entity.SaveChanges();

                    // Returning the saved entity gives the caller the IdInfoLaboral assigned to a
                    // new row.
                    resultado.InformacionLaboralCliente = Model.InformacionLaboralCliente;
                }
                resultado.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (DbEntityValidationException ex)
            {
                // Flattens every property error of every failing entity into one string joined by
                // "; ". For example, two errors "A" and "B" give ex.Message followed by " The
                // validation errors are: A; B".
                var errorMessages = ex.EntityValidationErrors
               .SelectMany(x => x.ValidationErrors)
               .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);

                var exceptionMessage = ex.Message + " The validation errors are: " + fullErrorMessage;
                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = ex.Message;
                // Both the inner exception, which can be null, and the outer one are passed to the
                // logger.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex.InnerException);
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return resultado;
        }

        /// <summary>
        /// Metodo que permite obtener la lista de información laboral de un cliente deudor o solicitante
        /// </summary>
        /// <param name="IdCliente"></param>
        /// <returns></returns>
        [HttpGet]
        public JsonInfoLaboral ObtenerInfoLaboral(int IdCliente)
        {
            // Returns every employment row stored for IdCliente. A client with none gets an empty
            // list and still EXITOSO.
            JsonInfoLaboral resultado = new JsonInfoLaboral();
            try
            {
                using (PrendarioContext entity = new PrendarioContext())
                {
                    resultado.InformacionLaboralClienteList =
                    (from q in entity.InformacionLaboralCliente
                     where q.IdCliente == IdCliente
                     select q).ToList();
                }
                resultado.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = ex.EntityValidationErrors
               .SelectMany(x => x.ValidationErrors)
               .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);

                var exceptionMessage = ex.Message + " The validation errors are: " + fullErrorMessage;

                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return resultado;
        }

        /// <summary>
        /// Metodo que permite obtener los detalles de la información laboral de un cliente solicitante o deudor
        /// </summary>
        /// <param name="IdInfoLaboral"></param>
        /// <param name="IdCliente"></param>
        /// <param name="IdSolicitud"></param>
        /// <param name="TipoCambio"></param>
        /// <returns></returns>
        [HttpGet]
        public JsonInfoLaboralDetalle ObtenerInfoLaboralDetalle(int IdInfoLaboral, int IdCliente, int IdSolicitud, decimal TipoCambio)
        {
            // Assembles the employment detail: the client with its Solicitante rows, the currency
            // of the request's quotation, the employment row with its lookups, the work contact
            // rows, the resolved address names and the income row. Missing employment and income
            // rows are replaced by blank objects carrying the requested ids, so those parts of the
            // response are not null.
            JsonInfoLaboralDetalle respuesta = new JsonInfoLaboralDetalle();

            try
            {
                using (PrendarioContext entity = new PrendarioContext())
                {
                    // Include loads the client's Solicitante navigation in the same query.
                    respuesta.Cliente = (from c in entity.Cliente.Include(j => j.Solicitante) where c.IdCliente == IdCliente select c).FirstOrDefault();
                    var solicitid = (from s in entity.Solicitud.Include(p => p.Cotizacion) where s.IdSolicitud == IdSolicitud select s).FirstOrDefault();

                    respuesta.TasaTipoCambioDolar = TipoCambio;
                    // The currency comes from the quotation linked to IdSolicitud, not from the
                    // client.
                    respuesta.IdMoneda = solicitid.Cotizacion.IdMoneda;

                    // Looked up by IdInfoLaboral only; IdCliente is not part of this filter.
                    respuesta.InformacionLaboralCliente =
                             (from q in entity.InformacionLaboralCliente.Include(q => q.TipoFuenteIngreso)
                                                  .Include(q => q.TipoEmpleador)
                                                  .Include(q => q.PuestoActual)
                              where (q.IdInfoLaboral == IdInfoLaboral)
                              select q).FirstOrDefault();

                    // When no row matches, a blank record with the requested ids and empty lookup
                    // objects is returned. Code that reads TipoFuenteIngreso, TipoEmpleador or
                    // PuestoActual then finds an object instead of null.
                    if(respuesta.InformacionLaboralCliente == null)
                    {
                        respuesta.InformacionLaboralCliente = new InformacionLaboralCliente();
                        respuesta.InformacionLaboralCliente.IdInfoLaboral = IdInfoLaboral;
                        respuesta.InformacionLaboralCliente.IdCliente = IdCliente;
                        respuesta.InformacionLaboralCliente.TipoFuenteIngreso = new TipoFuenteIngreso();
                        respuesta.InformacionLaboralCliente.TipoEmpleador = new TipoEmpleador();
                        respuesta.InformacionLaboralCliente.PuestoActual = new PuestoActual();
                    }
                    else
                    {
                        // PuestoActual is reassigned by its own query on IdPuestoActual and
                        // becomes null when no match exists.
                        respuesta.InformacionLaboralCliente.PuestoActual = (from x in entity.PuestoActual
                                                                            where x.IdPuestoActual == respuesta.InformacionLaboralCliente.IdPuestoActual 
                                                                            select x).FirstOrDefault();
                    }

                    // Uses the same type filters as GuardarInfoLaboralDetalle ("DC" phone, "DCF"
                    // fax, email type 2, "DC" address), so the two actions read and write the same
                    // rows.
                    respuesta.Telefono =
                        (from t in entity.TelefonoCliente where (t.IdCliente == IdCliente && t.IdTipoTelefono == "DC") select t).FirstOrDefault();
                    respuesta.Fax =
                        (from t in entity.TelefonoCliente where (t.IdCliente == IdCliente && t.IdTipoTelefono == "DCF") select t).FirstOrDefault();

                    respuesta.Email =
                        (from t in entity.EmailCliente where (t.IdCliente == IdCliente && t.IdTipoEmail == 2) select t).FirstOrDefault();
                    respuesta.Direccion =
                        (from t in entity.DireccionCliente where (t.IdCliente == IdCliente && t.IdTipoDireccion == "DC") select t).FirstOrDefault();

                    // Place names are resolved only when an address exists; otherwise Provincia,
                    // Canton and Distrito stay unset.
                    if (respuesta.Direccion != null)
                    {
                        respuesta.Provincia = (from t in entity.Provincia where t.IdProvincia == respuesta.Direccion.IdProvincia select t).FirstOrDefault();
                        respuesta.Canton = (from t in entity.Canton where t.IdCanton == respuesta.Direccion.IdCanton select t).FirstOrDefault();
                        // Districts are matched on both IdDistrito and IdCanton, while canton and
                        // province use their own id alone.
                        respuesta.Distrito = (from t in entity.Distrito where t.IdDistrito == respuesta.Direccion.IdDistrito && t.IdCanton == respuesta.Direccion.IdCanton select t).FirstOrDefault();
                    }

                    respuesta.InformacionIngresosCliente = (from q in entity.InformacionIngresosCliente
                                                 where (q.IdCliente == IdCliente)
                                                 select q).FirstOrDefault();

                    // A client without income data gets a blank income object keyed to IdCliente.
                    if (respuesta.InformacionIngresosCliente == null)
                    {
                        respuesta.InformacionIngresosCliente = new InformacionIngresosCliente();
                        respuesta.InformacionIngresosCliente.IdCliente = IdCliente;
                    }
                }
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = ex.EntityValidationErrors
               .SelectMany(x => x.ValidationErrors)
               .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);

                var exceptionMessage = ex.Message + " The validation errors are: " + fullErrorMessage;
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                respuesta.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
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
        /// Metodo que retorna el salario registrado en el sistema del CIC del cliente
        /// </summary>
        /// <param name="IdCliente"></param>
        /// <param name="Identificacion"></param>
        /// <param name="Incidente"></param>
        /// <param name="Proceso"></param>
        /// <param name="Solicitud"></param>
        /// <param name="TipoCambio"></param>
        /// <returns></returns>
        [HttpGet]
        public JsonInfoLaboralDetalle ObtenerSalario(int IdCliente, string Identificacion, int Incidente, string Proceso, int Solicitud, decimal TipoCambio)
        {
            // Queries the CIC service through InterfacesAPIController and reads the returned XML
            // into a starting income record and a pipe-delimited breakdown text. It then asks the
            // same controller for the social stratum of those totals. Nothing is written to the
            // database here.
            JsonInfoLaboralDetalle resultado = null;
            InterfacesAPIController ctrl = null;
            ObtenerDatosCICBDResponse respuesta = null;
            ObtenerEstratoSocialResponse respuestaEstrato = null;
            System.Xml.XmlDocument documento = null;
            StringBuilder sbResultado = new StringBuilder();

            try
            {
                documento = new System.Xml.XmlDocument();
                ctrl = new InterfacesAPIController();
                resultado = new JsonInfoLaboralDetalle() { TasaTipoCambioDolar = TipoCambio };

                // Every amount starts at 0 and EstratoSocial at "D". Fields the XML does not
                // supply keep these values, and EstratoSocial is replaced by the service result
                // when that call succeeds.
                resultado.InformacionIngresosCliente = new InformacionIngresosCliente() { IdCliente = IdCliente, SalarioBrutoCol = 0, SalarioBrutoDol = 0, SalarioNetoCol = 0, SalarioNetoDol = 0, VariableBrutoCol = 0, 
                    VariableBrutoDol = 0, VariableNetoCol = 0, VariableNetoDol = 0, OffShoreNetoCol = 0, OffShoreNetoDol = 0, OtrosNetoCol = 0, OtrosNetoDol = 0, EstratoSocial = "D" };

                // The identification is normalised before the call: hyphens are removed, and a
                // 10-character result loses its first character. For example, "01-2345-6789"
                // becomes "0123456789" and then "123456789"; other lengths are sent as they are.
                Identificacion = Identificacion.Replace("-", "");
                if (Identificacion.Length == 10)
                {
                    Identificacion = Identificacion.Substring(1, Identificacion.Length - 1);
                }

                respuesta = ctrl.ObtenerDatosCICBD(new ObtenerDatosCICBDRequest() { idcliente = IdCliente, identificacion = Identificacion, incidente = Incidente.ToString(), opcion = "2", proceso = EnumeradorProcesoUltimus.PrestamoPrendario, solicitud = Solicitud.ToString() });
                // The service reports failure through errCode instead of throwing. That code is
                // turned into an exception so the catch below sets ERROR with errMessage.
                if (respuesta.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(respuesta.errMessage);
                }
                // Without this check an empty result would reach LoadXml, which throws on empty
                // input with a less specific message.
                if (string.IsNullOrEmpty(respuesta.resultado))
                {
                    throw new Exception("No fue posible obtener el resultado de la consulta al sistema del CIC.");
                }

                documento.LoadXml(respuesta.resultado);

                // These hold the Respuesta5 values and stay empty when that section is absent.
                // tipoDeudor in particular is then empty, which sends the Respuesta4 switch below
                // to its default branch.
                string salarioB = string.Empty;
                string otrosIns = string.Empty;
                string salarioNeto = string.Empty;
                string tranAnt = string.Empty;
                string ant = string.Empty;
                string actual = string.Empty;
                string ingrBruto = string.Empty;
                string ingrNeto = string.Empty;
                string tipoDeudor = string.Empty;
                if (documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5") != null)
                {
                    salarioB = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5/Constancia_Sal_Bruto").InnerText;
                    otrosIns = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5/Constancia_Otros_Ing").InnerText;
                    salarioNeto = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5/Constancia_Sal_Neto").InnerText;
                    tranAnt = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5/TransAnterior").InnerText;
                    ant = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5/Anterior").InnerText;
                    actual = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5/Actual").InnerText;
                    ingrBruto = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5/IngBrutoCPA").InnerText;
                    ingrNeto = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5/IngNetoCPA").InnerText;
                    tipoDeudor = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta5/TipoCliente").InnerText;

                    // Names and values are kept as two parallel pipe-delimited strings of eight
                    // entries each and split so the loop can pair them by index. The loop runs
                    // over the names, so the order of both strings must match.
                    string nombreCampos = "Constancia Salario Bruto|Constancia Otros Ingresos|Constancia Salario Neto|Orden Salario Trasanterior|Orden Salario Anterior|Orden Salario Actual|Ingreso Bruto CPA|Ingreso Neto CPA";
                    string valoresCampos = salarioB + "|" + otrosIns + "|" + salarioNeto + "|" + tranAnt + "|" + ant + "|" + actual + "|" + ingrBruto + "|" + ingrNeto;

                    string[] arrNombreCampos = nombreCampos.Split('|');
                    string[] arrValorCampos = valoresCampos.Split('|');

                    for (int i = 0; i < arrNombreCampos.Length; i++)
                    {
                        // Each value is shown as a formatted number, or "0.00" when it is not
                        // numeric. The "##,###.#0" pattern turns 1234567.5 into "1,234,567.50"
                        // and, because the integer digits are optional, 0.5 into ".50".
                        string strValorCampo = GlobalAPIController.IsNumeric(arrValorCampos[i]) ? (GlobalAPIController.StringToDecimal(arrValorCampos[i]).Value).ToString("##,###.#0") : "0.00";

                        // Each pair is written as name|value|, so the text alternates names and
                        // values, e.g. "Constancia Salario Bruto|1,234.00|".
                        sbResultado.Append(arrNombreCampos[i]);
                        sbResultado.Append("|");
                        sbResultado.Append(strValorCampo);
                        sbResultado.Append("|");
                    }
                }

                string modeloS = string.Empty;
                string nivelE = string.Empty;
                string cic = string.Empty;
                string pagoHistorico = string.Empty;
                string totalBrutoS = string.Empty;

                // Respuesta4 supplies the model salary totals that go into the income record.
                if (documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta4") != null)
                {
                    modeloS = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta4/Modelo_Salario").InnerText;
                    nivelE = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta4/Nivel_Endeudamiento").InnerText;
                    cic = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta4/CIC").InnerText;
                    pagoHistorico = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta4/Pago_Historico").InnerText;
                    totalBrutoS = documento.DocumentElement.SelectSingleNode("//Resultado/Respuesta4/tot_salario_bru").InnerText;

                    // tipoDeudor comes from Respuesta5. "1" fills the salary colón fields, "2"
                    // fills the variable colón fields from the CPA income values, and "3" fills
                    // both; any other value, empty included, throws. The dollar fields stay 0 in
                    // every case.
                    switch (tipoDeudor)
                    {
                        case "1":  //Asalariado
                            // ToDecimal turns a missing or non-numeric value into 0 instead of
                            // failing.
                            resultado.InformacionIngresosCliente.SalarioBrutoCol = ToDecimal(totalBrutoS);
                            resultado.InformacionIngresosCliente.SalarioNetoCol = ToDecimal(modeloS);
                            break;
                        case "2": //Independinete - Ingreso variable
                            resultado.InformacionIngresosCliente.VariableBrutoCol = ToDecimal(ingrBruto);
                            resultado.InformacionIngresosCliente.VariableNetoCol = ToDecimal(ingrNeto);
                            break;
                        case "3": //Mixto
                            resultado.InformacionIngresosCliente.SalarioBrutoCol = ToDecimal(totalBrutoS);
                            resultado.InformacionIngresosCliente.SalarioNetoCol = ToDecimal(modeloS);
                            resultado.InformacionIngresosCliente.VariableBrutoCol = ToDecimal(ingrBruto);
                            resultado.InformacionIngresosCliente.VariableNetoCol = ToDecimal(ingrNeto);
                            break;
                        default:
                            throw new Exception("El tipo de deudor obtenido no se encuentra parametrizado en el sistema.");
                    }


                    // The two model totals are appended last without a trailing separator. With
                    // both sections present the text ends in a value; with only Respuesta5 it ends
                    // in "|".
                    sbResultado.Append("Modelo Salario Bruto");
                    sbResultado.Append("|");
                    sbResultado.Append((GlobalAPIController.StringToDecimal(totalBrutoS).Value).ToString("##,###.#0"));
                    sbResultado.Append("|");
                    sbResultado.Append("Modelo Salario Neto");
                    sbResultado.Append("|");
                    sbResultado.Append((GlobalAPIController.StringToDecimal(modeloS).Value).ToString("##,###.#0"));
                }

                // The breakdown is empty when neither section was present in the XML.
                resultado.InformacionIngresosCliente.RubrosModeloSalario = sbResultado.ToString();

                // The stratum is requested with the totals read from resultado after the income
                // fields above are set, together with the exchange rate passed in.
                respuestaEstrato = ctrl.ObtenerEstratoSocial(new ObtenerEstratoSocialRequest() {
                    Proceso = EnumeradorProcesoUltimus.PrestamoPrendario, TasaCambio = TipoCambio, TotalIngresoBrutoCol = resultado.TotalIngresosNetosColones, TotalIngresoBrutoDol = resultado.TotalIngresosNetosDolares });

                if (respuestaEstrato.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(respuestaEstrato.errMessage);
                }

                resultado.InformacionIngresosCliente.EstratoSocial = respuestaEstrato.EstratoSocial;


                resultado.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                // Every failure ends here with ERROR and its message, including the CIC and
                // stratum error codes turned into exceptions above. Income fields already filled
                // before the failure stay in the returned object.
                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return resultado;
        }

        /// <summary>
        /// Metodo que permite eliminar la información laboral del cliente
        /// </summary>
        /// <param name="IdInfoLaboral"></param>
        /// <returns></returns>
        [HttpGet]
        public JsonInfoLaboral EliminarInfoLaboral(int IdInfoLaboral)
        {
            // Removes the employment row with IdInfoLaboral. An id with no row is not an error:
            // the action still saves and answers EXITOSO.
            JsonInfoLaboral resultado = new JsonInfoLaboral();
            try
            {
                using (PrendarioContext entity = new PrendarioContext())
                {
                    ZENVEFEN.Zenrolix.PrendarioModel.Prendario.InformacionLaboralCliente item =
                                ((from q in entity.InformacionLaboralCliente
                                  where (q.IdInfoLaboral == IdInfoLaboral)
                                  select q).FirstOrDefault());
                    if (item != null)
                    {
                        entity.InformacionLaboralCliente.Remove(item);
                    }
                    // Called even when nothing was removed; with no pending changes it writes
                    // nothing.
                    entity.SaveChanges();
                }
                resultado.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = ex.EntityValidationErrors
               .SelectMany(x => x.ValidationErrors)
               .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);

                var exceptionMessage = ex.Message + " The validation errors are: " + fullErrorMessage;

                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return resultado;
        }


        /// <summary>
        /// Metodo que permite detallar la información de los ingresos de un cliente
        /// </summary>
        /// <param name="IdCliente"></param>
        /// <returns></returns>
        [HttpGet]
        public JsonInfoLaboralDetalle ObtenerInfoIngresosClinte(int IdSolicitud, int IdCliente, decimal TipoCambio, int? IdMoneda, bool Unificado)
        {
            // Builds an income view for IdCliente. With Unificado false, it is that client's
            // income row alone. With Unificado true, it loads the income rows of the request's
            // Deudor and Solicitante members, takes IdCliente's as the answer, and adds to it the
            // amounts of the first other member found.
            List<JsonInfoLaboralDetalle> solicitantes = new List<JsonInfoLaboralDetalle>();
            JsonInfoLaboralDetalle respuesta = new JsonInfoLaboralDetalle();
            try
            {

                using (PrendarioContext entity = new PrendarioContext())
                {
                    //Consultar cuadro de ingresos
                    if (Unificado)
                    {
                        List<Solicitante> solicitantesEconomicos = (from q in entity.Solicitante
                                                         where (q.IdSolicitud == IdSolicitud)
                                                         select q).ToList();
                        foreach(Solicitante sol in solicitantesEconomicos)
                        {
                            // Only members whose IdTipoSolicitante is Deudor or Solicitante take
                            // part; other member types are skipped.
                            if (sol.IdTipoSolicitante == (int)EnumeradorTipoSolicitante.Deudor || sol.IdTipoSolicitante == (int)EnumeradorTipoSolicitante.Solicitante)
                            {
                                JsonInfoLaboralDetalle deudorSolicitante = new JsonInfoLaboralDetalle()
                                {
                                    TasaTipoCambioDolar = TipoCambio,
                                    IdMoneda = IdMoneda
                                };

                                deudorSolicitante.InformacionIngresosCliente = (from q in entity.InformacionIngresosCliente
                                                                                where (q.IdCliente == sol.IdCliente)
                                                                                select q).FirstOrDefault();
                                // Members without an income row are left out of the list, so every
                                // entry in solicitantes has a non-null InformacionIngresosCliente.
                                // The requested client still becomes respuesta whether or not it
                                // was added.
                                if (deudorSolicitante.InformacionIngresosCliente != null)
                                    solicitantes.Add(deudorSolicitante);
                                if (sol.IdCliente == IdCliente)
                                {
                                    respuesta = deudorSolicitante;
                                }
                            }

                        }
                    }
                    else
                    {
                        respuesta = new JsonInfoLaboralDetalle()
                        {
                            TasaTipoCambioDolar = TipoCambio,
                            IdMoneda = IdMoneda
                        };

                        respuesta.InformacionIngresosCliente = (from q in entity.InformacionIngresosCliente
                                                                where (q.IdCliente == IdCliente)
                                                                select q).FirstOrDefault();
                    }

                    if (Unificado)
                    {
                        // The first list entry that does not belong to IdCliente is the one
                        // combined. With three or more qualifying members, only that first one is
                        // added.
                        JsonInfoLaboralDetalle codeudor = solicitantes.Where(j => !(j.InformacionIngresosCliente.IdCliente == IdCliente)).FirstOrDefault();
                        if(codeudor != null)
                        {
                            // Each of the twelve amounts is summed field by field; for example,
                            // SalarioNetoCol of 500000 for the client and 300000 for the other
                            // member gives 800000. The sums are made on an object obtained from
                            // the context, and this action never calls SaveChanges.
                            respuesta.InformacionIngresosCliente.OffShoreNetoCol = respuesta.InformacionIngresosCliente.OffShoreNetoCol + codeudor.InformacionIngresosCliente.OffShoreNetoCol;
                            respuesta.InformacionIngresosCliente.OffShoreNetoDol = respuesta.InformacionIngresosCliente.OffShoreNetoDol + codeudor.InformacionIngresosCliente.OffShoreNetoDol;

                            respuesta.InformacionIngresosCliente.OtrosNetoCol = respuesta.InformacionIngresosCliente.OtrosNetoCol + codeudor.InformacionIngresosCliente.OtrosNetoCol;
                            respuesta.InformacionIngresosCliente.OtrosNetoDol = respuesta.InformacionIngresosCliente.OtrosNetoDol + codeudor.InformacionIngresosCliente.OtrosNetoDol;

                            respuesta.InformacionIngresosCliente.SalarioBrutoCol = respuesta.InformacionIngresosCliente.SalarioBrutoCol + codeudor.InformacionIngresosCliente.SalarioBrutoCol;
                            respuesta.InformacionIngresosCliente.SalarioBrutoDol = respuesta.InformacionIngresosCliente.SalarioBrutoDol + codeudor.InformacionIngresosCliente.SalarioBrutoDol;

                            respuesta.InformacionIngresosCliente.SalarioNetoCol = respuesta.InformacionIngresosCliente.SalarioNetoCol + codeudor.InformacionIngresosCliente.SalarioNetoCol;
                            respuesta.InformacionIngresosCliente.SalarioNetoDol = respuesta.InformacionIngresosCliente.SalarioNetoDol + codeudor.InformacionIngresosCliente.SalarioNetoDol;

                            respuesta.InformacionIngresosCliente.VariableBrutoCol = respuesta.InformacionIngresosCliente.VariableBrutoCol + codeudor.InformacionIngresosCliente.VariableBrutoCol;
                            respuesta.InformacionIngresosCliente.VariableBrutoDol = respuesta.InformacionIngresosCliente.VariableBrutoDol + codeudor.InformacionIngresosCliente.VariableBrutoDol;

                            respuesta.InformacionIngresosCliente.VariableNetoCol = respuesta.InformacionIngresosCliente.VariableNetoCol + codeudor.InformacionIngresosCliente.VariableNetoCol;
                            respuesta.InformacionIngresosCliente.VariableNetoDol = respuesta.InformacionIngresosCliente.VariableNetoDol + codeudor.InformacionIngresosCliente.VariableNetoDol;
                        }
                    }


                    // The income row for IdCliente is queried again from the same context and
                    // assigned as the returned income object.
                    respuesta.InformacionIngresosCliente = (from q in entity.InformacionIngresosCliente
                                                            where (q.IdCliente == IdCliente)
                                                            select q).FirstOrDefault();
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
        /// Relays gross salaries in both currencies, the currency id and the exchange rate to
        /// InterfacesAPIController.ObtenerSalarioNeto and returns its net salaries. An ERROR
        /// errCode from that call becomes an exception so the catch reports errMessage.
        /// </summary>
        [HttpGet]
        public JsonObtenerSalarioNetoResponse ObtenerSalarioNeto(decimal SalarioBrutoColones, decimal SalarioBrutoDolares, int IdMoneda, decimal TipoCambio)
        {
            JsonObtenerSalarioNetoResponse resultado = null;
            InterfacesAPIController ctrl = null;
            try
            {
                ctrl = new InterfacesAPIController();
                resultado = new JsonObtenerSalarioNetoResponse();

                var respuestaWCF = ctrl.ObtenerSalarioNeto(new ObtenerSalarioNetoRequest() { IdMoneda = IdMoneda, SalarioBrutoCol = SalarioBrutoColones, SalarioBrutoDol = SalarioBrutoDolares, TasaCambio = TipoCambio });
                if(respuestaWCF.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(respuestaWCF.errMessage);
                }

                resultado.SalarioNetoColones = respuestaWCF.SalarioNetoColones;
                resultado.SalarioNetoDolares = respuestaWCF.SalarioNetoDolares;

                resultado.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return resultado;
        }




        /// <summary>
        /// Recomputes the social stratum for income figures edited by the caller. The twelve
        /// amounts are copied into a new income object that is never saved, the totals read from
        /// that object go to ObtenerEstratoSocial, and the answer's stratum is set on it. Fields
        /// other than those amounts, IdCliente included, are not copied.
        /// </summary>
        [HttpPost]
        public JsonInfoLaboralDetalle CalcularTotalCuadroIngresos(JsonInfoLaboralDetalle req)
        {
            JsonInfoLaboralDetalle resultado = null;
            InterfacesAPIController ctrl = null;
            try
            {
                ctrl = new InterfacesAPIController();

                resultado = new JsonInfoLaboralDetalle()
                {
                    TasaTipoCambioDolar = req.TasaTipoCambioDolar,
                    IdMoneda = req.IdMoneda
                };

                resultado.InformacionIngresosCliente = new InformacionIngresosCliente()
                {
                    OffShoreNetoCol = req.InformacionIngresosCliente.OffShoreNetoCol,
                    OffShoreNetoDol = req.InformacionIngresosCliente.OffShoreNetoDol,
                    OtrosNetoCol = req.InformacionIngresosCliente.OtrosNetoCol,
                    OtrosNetoDol = req.InformacionIngresosCliente.OtrosNetoDol,
                    SalarioBrutoCol = req.InformacionIngresosCliente.SalarioBrutoCol,
                    SalarioBrutoDol = req.InformacionIngresosCliente.SalarioBrutoDol,
                    SalarioNetoCol = req.InformacionIngresosCliente.SalarioNetoCol,
                    SalarioNetoDol = req.InformacionIngresosCliente.SalarioNetoDol,
                    VariableBrutoCol = req.InformacionIngresosCliente.VariableBrutoCol,
                    VariableBrutoDol = req.InformacionIngresosCliente.VariableBrutoDol,
                    VariableNetoCol = req.InformacionIngresosCliente.VariableNetoCol,
                    VariableNetoDol = req.InformacionIngresosCliente.VariableNetoDol
                };

                var respuestaEstrato = ctrl.ObtenerEstratoSocial(new ObtenerEstratoSocialRequest()
                {
                    Proceso = EnumeradorProcesoUltimus.PrestamoPrendario,
                    TasaCambio = req.TasaTipoCambioDolar,
                    TotalIngresoBrutoCol = resultado.TotalIngresosNetosColones,
                    TotalIngresoBrutoDol = resultado.TotalIngresosNetosDolares
                });

                if (respuestaEstrato.errCode == TipoCodigoRespuesta.ERROR.ToString())
                {
                    throw new Exception(respuestaEstrato.errMessage);
                }

                resultado.InformacionIngresosCliente.EstratoSocial = respuestaEstrato.EstratoSocial;

                resultado.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return resultado;
        }


        /// <summary>
        /// Converts a service value to decimal, giving 0 for null, empty or non-numeric text:
        /// "1500.75" gives 1500.75 and "abc" gives 0. Decimal.Parse uses the current culture, so
        /// the decimal separator follows the server's settings.
        /// </summary>
        private decimal ToDecimal(string val)
        {
            decimal resultado = 0;
            try
            {
                resultado = IsNumeric(val) ? Decimal.Parse(val) : decimal.Zero;

            }
            catch (Exception)
            {
                resultado = 0;
            }
            return resultado;
        }

        /// <summary>
        /// Reports whether Decimal.Parse accepts val by trying the parse and catching any failure.
        /// Null throws ArgumentNullException, "" and "12a" throw FormatException, and a value
        /// beyond the decimal range throws OverflowException; all of these give false. The parsed
        /// value is discarded.
        /// </summary>
        private bool IsNumeric(string val)
        {
            decimal resultado = 0;
            bool retVal = true;

            try
            {
                resultado = Decimal.Parse(val);

            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

    }
}
