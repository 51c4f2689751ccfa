/*
 * Holds private helpers of the Informa API controller in two groups. The update helpers each open
 * a short-lived PrendarioContext and find the stored row for the incoming model by IdCliente, and
 * for addresses, phones and e-mails also by type id. They detach that row, attach the model as
 * Modified and save, so the incoming values overwrite the stored ones. Validation failures are
 * flattened into one message for UltimusLogs, other exceptions go to the file log, and both are
 * rethrown to the caller. The utility helpers turn client data and description strings into short
 * codes, and sum nullable net incomes per currency.
 */
using System;
using System.Linq;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrendarioModel;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class InformaAPIController : ApiController
    {
        private Crypt crypt = new Crypt();
        /// <summary>
        /// Shared by the general catch blocks below, which write the exception to a file under the
        /// namespace string before rethrowing it.
        /// </summary>
        private LogFile log = new LogFile();

        #region ACTUALIZAR DATOS

        /// <summary>
        /// Overwrites the stored Cliente whose IdCliente matches the model with the model's mapped
        /// values, using a context that lives only for this call. The model must carry the key of a
        /// row that already exists, since the lookup result is passed straight to Entry.
        /// </summary>
        private void ActualizarDatosCliente(Cliente Model)
        {
            try
            {
                using (var db = new PrendarioContext())
                {
                    // Loading the current row makes the context track an entity with the same key
                    // as Model.
                    var prevEntry = db.Cliente.Where(x => x.IdCliente == Model.IdCliente).FirstOrDefault();
                    // Detaching first is needed because Entity Framework will not attach a second
                    // instance with a key it already tracks; without this step the Attach below
                    // would throw.
                    db.Entry(prevEntry).State = System.Data.Entity.EntityState.Detached;
                    db.Cliente.Attach(Model);
                    // Marking the entity Modified makes SaveChanges write an UPDATE of all its
                    // mapped columns, not only the changed ones, so null or default properties in
                    // Model replace the stored values.
                    db.Entry(Model).State = System.Data.Entity.EntityState.Modified;

                    db.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Flattens the errors of every failing entity into one list of messages. For
                // example, two errors become "A is required; B is too long", appended after the
                // exception's own message.
                var errorMessages = dbEx.EntityValidationErrors
                    .SelectMany(x => x.ValidationErrors)
                    .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);

                // Written to UltimusLogs rather than the file log, then the exception is rethrown
                // so the caller still sees the failure.
                UltimusLogs.logger.Error(exceptionMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a database error raised by SaveChanges, goes to the
                // file log and is rethrown.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same overwrite as for Cliente, but an address is identified by the pair IdCliente and
        /// IdTipoDireccion. Each address type is therefore updated by its own call, and only the
        /// first matching row is detached.
        /// </summary>
        private void ActualizaDireccion(DireccionCliente Model)
        {
            try
            {
                using (var db = new PrendarioContext())
                {
                    // The lookup has to find the row with the same key as Model, so that detaching
                    // it clears the tracked copy Attach would clash with.
                    var prevEntry = (from x in db.DireccionCliente
                                     .Where(x => x.IdCliente == Model.IdCliente && x.IdTipoDireccion == Model.IdTipoDireccion)
                                     select x).FirstOrDefault();

                    db.Entry(prevEntry).State = System.Data.Entity.EntityState.Detached;
                    db.DireccionCliente.Attach(Model);
                    db.Entry(Model).State = System.Data.Entity.EntityState.Modified;

                    db.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var errorMessages = dbEx.EntityValidationErrors
                    .SelectMany(x => x.ValidationErrors)
                    .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);

                UltimusLogs.logger.Error(exceptionMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates one phone per call, matched by IdCliente and IdTipoTelefono, with the same
        /// detach, attach and Modified sequence and the same error handling as the other update
        /// helpers.
        /// </summary>
        private void AtualizarTelefonos(TelefonoCliente Model)
        {
            try
            {
                using (var db = new PrendarioContext())
                {
                    var prevEntry = (from x in db.TelefonoCliente
                                     .Where(x => x.IdCliente == Model.IdCliente && x.IdTipoTelefono == Model.IdTipoTelefono)
                                     select x).FirstOrDefault();

                    db.Entry(prevEntry).State = System.Data.Entity.EntityState.Detached;
                    db.TelefonoCliente.Attach(Model);
                    db.Entry(Model).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var errorMessages = dbEx.EntityValidationErrors
                    .SelectMany(x => x.ValidationErrors)
                    .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);

                UltimusLogs.logger.Error(exceptionMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Employment data is looked up by IdCliente alone, so only the first row found for the
        /// client is detached before the model is attached; the rest follows the other update
        /// helpers.
        /// </summary>
        private void ActualizaInfolaboral(InformacionLaboralCliente Model)
        {
            try
            {
                using (var db = new PrendarioContext())
                {
                    var prevEntry = (from x in db.InformacionLaboralCliente
                                     .Where(x => x.IdCliente == Model.IdCliente)
                                     select x).FirstOrDefault();

                    db.Entry(prevEntry).State = System.Data.Entity.EntityState.Detached;
                    db.InformacionLaboralCliente.Attach(Model);
                    db.Entry(Model).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var errorMessages = dbEx.EntityValidationErrors
                    .SelectMany(x => x.ValidationErrors)
                    .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);

                UltimusLogs.logger.Error(exceptionMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates one e-mail per call, matched by IdCliente and IdTipoEmail, in the same way as
        /// the phone and address helpers.
        /// </summary>
        private void ActualizarEmail(EmailCliente Model)
        {
            try
            {
                using (var db = new PrendarioContext())
                {
                    var prevEntry = (from x in db.EmailCliente
                                     .Where(x => x.IdCliente == Model.IdCliente && x.IdTipoEmail == Model.IdTipoEmail)
                                     select x).FirstOrDefault();

                    db.Entry(prevEntry).State = System.Data.Entity.EntityState.Detached;
                    db.EmailCliente.Attach(Model);
                    db.Entry(Model).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var errorMessages = dbEx.EntityValidationErrors
                    .SelectMany(x => x.ValidationErrors)
                    .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);

                UltimusLogs.logger.Error(exceptionMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }
        }
        #endregion

        #region UTILIDADES
        /// <summary>
        /// Builds a JsonIdentificacion from the client's identification type and number. The type
        /// picks a pair of codes, and co_tipo_id then decides whether the number goes into the
        /// cedula fields or the passport field.
        /// </summary>
        private JsonIdentificacion TipoIdentificacion(Cliente cliente)
        {
            var model = new JsonIdentificacion();
            try
            {
                //FISICO
                model.co_tipo_id = "C";
                model.co_tipo_persona = "N";

                // Matching on the text form of the type id means only the exact strings below
                // select a case.
                switch (cliente.IdTipoIdentificacion.ToString())
                {
                    //CEDULA FISICA
                    case "1":
                        model.co_tipo_id = "C";
                        model.co_tipo_persona = "N";
                        break;
                    //CEDULA JURIDICA
                    case "2":
                        model.co_tipo_id = "C";
                        model.co_tipo_persona = "R";
                        break;
                    //CEDULA RESIDENTE
                    case "3":
                        model.co_tipo_id = "C";
                        model.co_tipo_persona = "T";
                        break;
                    //D-IER
                    case "4":
                        model.co_tipo_id = "C";
                        model.co_tipo_persona = "A";
                        break;
                    //IAFA
                    case "5":
                        model.co_tipo_id = "C";
                        model.co_tipo_persona = "L";
                        break;
                    //OTRO
                    case "6":
                        model.co_tipo_id = "C";
                        model.co_tipo_persona = "X";
                        break;
                    //PASAPORTE FISICO
                    case "7":
                        model.co_tipo_id = "P";
                        model.co_tipo_persona = "F";
                        break;
                    //PASAPORTE JURIDICO
                    case "8":
                        model.co_tipo_id = "P";
                        model.co_tipo_persona = "E";
                        break;
                    //NITE
                    case "11":
                        model.co_tipo_id = "C";
                        model.co_tipo_persona = "U";
                        break;
                }

                // Every type except 7 and 8 reaches this branch, unlisted ones included.
                if (model.co_tipo_id == "C")
                {
                    model.de_cedula = cliente.Identificacion;

                    if (!string.IsNullOrEmpty(cliente.Identificacion))
                    {
                        // Dashes are removed and the first character is dropped: "1-2345-6789"
                        // becomes "123456789" and then "23456789" for cedula_sugef, while
                        // de_cedula keeps the original text.
                        var cedula = cliente.Identificacion.Replace("-", "");
                        cedula = cedula.Substring(1, cedula.Length - 1);
                        model.cedula_sugef = cedula;
                    }
                    else
                    {
                        // A null or empty identification gives an empty cedula_sugef instead of
                        // leaving the field unset.
                        model.cedula_sugef = string.Empty;
                    }
                }

                if (model.co_tipo_id == "P")
                {
                    // Passport types leave both cedula fields unset.
                    model.de_pasaporte = cliente.Identificacion;
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }

            return model;
        }

        /// <summary>
        /// Maps the exact, case-sensitive description to a one-character code. Any other text,
        /// including a different spelling, case or a null value, falls to "4".
        /// </summary>
        private string GeneradorMoneda(string de_generador_moneda)
        {
            var generador_moneda = string.Empty;

            try
            {
                switch (de_generador_moneda)
                {
                    case "GENERADOR DE MONEDA EXTRANJERA":
                        generador_moneda = "1";
                        break;
                    case "NO GENERADOR DE MONEDA EXTRANJERA DE BAJO RIESGO":
                        generador_moneda = "2";
                        break;
                    case "NO GENERADOR DE MONEDA EXTRANJERA DE ALTO RIESGO":
                        generador_moneda = "3";
                        break;
                    default:
                        generador_moneda = "4";
                        break;
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }

            return generador_moneda;
        }

        /// <summary>
        /// Codes "ph1" and "ph2" become "1" and "2". Anything else becomes "0", so "0" also stands
        /// for unknown input.
        /// </summary>
        private string ComportamientoPago(string de_comportamiento_pago)
        {
            var comportamiento_pago = string.Empty;

            try
            {
                switch (de_comportamiento_pago)
                {
                    case "ph1":
                        comportamiento_pago = "1";
                        break;
                    case "ph2":
                        comportamiento_pago = "2";
                        break;
                    default:
                        comportamiento_pago = "0";
                        break;
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }

            return comportamiento_pago;
        }

        /// <summary>
        /// Maps the four known codes by explicit cases, so "cp3" gives "3", but "cp5" or "CP3"
        /// gives "0".
        /// </summary>
        private string CapacidadPago(string de_capacidad_pago)
        {
            var capacidad_pago = string.Empty;

            try
            {
                switch (de_capacidad_pago)
                {
                    case "cp1":
                        capacidad_pago = "1";
                        break;
                    case "cp2":
                        capacidad_pago = "2";
                        break;
                    case "cp3":
                        capacidad_pago = "3";
                        break;
                    case "cp4":
                        capacidad_pago = "4";
                        break;
                    default:
                        capacidad_pago = "0";
                        break;
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }

            return capacidad_pago;
        }

        /// <summary>
        /// Only the exact text "ALQUILADA" gives "S"; every other value, lowercase forms included,
        /// gives "N".
        /// </summary>
        private string Alquila(string de_alquilada)
        {
            var alquila = string.Empty;

            try
            {
                switch (de_alquilada)
                {
                    case "ALQUILADA":
                        alquila = "S";
                        break;
                    default:
                        alquila = "N";
                        break;
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }

            return alquila;
        }

        /// <summary>
        /// Sums the four net dollar incomes, counting missing values as zero. For example, salary
        /// 1500, variable null, offshore 200 and other null give 1700, and a null info gives 0.
        /// </summary>
        private decimal TotalIngresosNetosDolares(InformacionIngresosCliente info)
        {
            decimal TotalNetoDolares;

            TotalNetoDolares = 0m;

            if (info != null)
            {
                if (info.SalarioNetoDol.HasValue)
                    TotalNetoDolares += info.SalarioNetoDol.Value;

                if (info.VariableNetoDol.HasValue)
                    TotalNetoDolares += info.VariableNetoDol.Value;

                if (info.OffShoreNetoDol.HasValue)
                    TotalNetoDolares += info.OffShoreNetoDol.Value;

                if (info.OtrosNetoDol.HasValue)
                    TotalNetoDolares += info.OtrosNetoDol.Value;
            }

            return TotalNetoDolares;
        }

        /// <summary>
        /// Same sum over the colón fields. It never mixes currencies, so a caller needing both
        /// totals calls both methods.
        /// </summary>
        private decimal TotalIngresosNetosColones(InformacionIngresosCliente info)
        {
            decimal TotalNetoColones;

            TotalNetoColones = 0m;

            if (info != null)
            {
                if (info.SalarioNetoCol.HasValue)
                    TotalNetoColones += info.SalarioNetoCol.Value;

                if (info.VariableNetoCol.HasValue)
                    TotalNetoColones += info.VariableNetoCol.Value;

                if (info.OffShoreNetoCol.HasValue)
                    TotalNetoColones += info.OffShoreNetoCol.Value;

                if (info.OtrosNetoCol.HasValue)
                    TotalNetoColones += info.OtrosNetoCol.Value;
            }

            return TotalNetoColones;
        }

        /// <summary>
        /// The argument is trimmed before matching, so " PENS " still gives "2". Three codes share
        /// "6", and unknown codes give "0".
        /// </summary>
        private string TipoEmpleo(string de_tipo_empleo)
        {
            var tipo_empleo = string.Empty;

            try
            {
                switch (de_tipo_empleo.Trim())
                {
                    case "AEPR":
                        tipo_empleo = "6";
                        break;
                    case "AEPU":
                        tipo_empleo = "6";
                        break;
                    case "MIXT":
                        tipo_empleo = "6";
                        break;
                    case "INDP":
                        tipo_empleo = "4";
                        break;
                    case "INDN":
                        tipo_empleo = "7";
                        break;
                    case "PENS":
                        tipo_empleo = "2";
                        break;
                    default:
                        tipo_empleo = "0";
                        break;
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                throw ex;
            }

            return tipo_empleo;
        }

        #endregion
    }
}
