/*
 * Builds a PDF unemployment-insurance inclusion request for one loan application and returns where
 * the generated file can be found. The quotation, the principal applicant's client record, their
 * latest home address, current job, phones, emails and life-risk beneficiaries are read from
 * PrendarioContext. These values become named text fields and yes/no checkbox images on a single
 * DocumentoDB that points at a .docx template. That template is sent to the WCF document service,
 * and its virtual and physical paths, or a warning or error code, are returned in a
 * JsonDocumentoResponse.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using Ultimus.Utilitarios;
using NLog;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        #region Inclusión Desempleo INS
        /// <summary>
        /// Takes the Solicitud id, loads every value the form needs inside one database context,
        /// and fills the template fields in the order they are added. One service call renders the
        /// document. Every outcome comes back through the same response object: EXITOSO with url
        /// and path, ADVERTENCIA when the quotation is missing, or ERROR for anything that throws.
        /// </summary>
        [HttpGet]
        private JsonDocumentoResponse ImprimirSolicitudInclusionDesempleoINS(int IdSolicitud)
        {
            // Created before the try so that the success path, the warning path and the catch
            // block all fill and return the same instance.
            JsonDocumentoResponse resultado = new JsonDocumentoResponse();
            try
            {
                // The document service call runs inside this using block, so the context stays
                // open until the PDF has been generated.
                using (var db = new PrendarioContext())
                {
                    // First throws when no Solicitud has this id. That case goes to the catch and
                    // comes back as ERROR, not as the ADVERTENCIA used when the quotation itself
                    // is null.
                    var cotizacion = db.Solicitud.Include("Cotizacion").Include("Cotizacion.EjecutivoCotizacion").Include("Cotizacion.Moneda").
                        First(t => t.IdSolicitud == IdSolicitud).Cotizacion;
                    // A Solicitud without a linked Cotizacion skips every other query and returns
                    // a warning at once.
                    if (cotizacion != null)
                    {
                        // Only the applicant flagged EsPrincipal supplies client data. First
                        // throws if the application has no principal applicant, and that case ends
                        // as ERROR.
                        var idCliente = db.Solicitante.First(t => t.IdSolicitud == IdSolicitud && t.EsPrincipal == true).IdCliente;
                        // Marital status, education, profession, nationality, phones and emails
                        // are eager-loaded. This is what makes the EmailCliente count and the
                        // later navigation reads work on the loaded entity.
                        var cliente = db.Cliente.Include("Nacionalidad").Include("EstadoCivil").Include("Profesion").Include(q => q.NivelEducacion).
                            Include(q => q.TelefonoCliente).Include(q => q.EmailCliente).First(t => t.IdCliente == idCliente);
                        // Only addresses of type "DM" count, and the one with the highest
                        // IdDireccion is treated as the latest. FirstOrDefault may give null, so
                        // each address field below checks for that.
                        var direccionCliente = db.DireccionCliente.Include("Provincia").Include("Canton").Include("Distrito")
                            .Where(t => t.IdCliente == idCliente && t.IdTipoDireccion == "DM").OrderByDescending(t => t.IdDireccion).FirstOrDefault();
                        // Takes the current job with the highest IdInfoLaboral. This can be null,
                        // and then the employer and start-date fields print empty.
                        var informacionLaboralCliente = db.InformacionLaboralCliente.Include(x => x.PuestoActual).Where(t => t.IdCliente == idCliente && t.EsEmpleoActual == true)
                            .OrderByDescending(t => t.IdInfoLaboral).FirstOrDefault();
                        // Phones start as empty strings, so a client with no phone of a given type
                        // gets a blank field instead of a null value.
                        var telefonoOficina = string.Empty; var telefonoCelular = string.Empty; var telefonoDomicilio = string.Empty; var fax = string.Empty;
                        var telefonos = db.TelefonoCliente.Where(q => q.IdCliente == idCliente).ToList();
                        // When a client has several phones of the same type, the last one in list
                        // order overwrites the earlier ones. Unknown type codes are ignored. For
                        // example, the rows DC=2222 and DC=3333 leave the office phone as 3333.
                        foreach (var telefono in telefonos)
                        {
                            // Type codes are trimmed before comparison so that padded values still
                            // match.
                            if (telefono.IdTipoTelefono.Trim() == "DC")
                                telefonoOficina = telefono.Telefono;
                            else if (telefono.IdTipoTelefono.Trim() == "DMM")
                                telefonoCelular = telefono.Telefono;
                            else if (telefono.IdTipoTelefono.Trim() == "DM")
                                telefonoDomicilio = telefono.Telefono;
                            else if (telefono.IdTipoTelefono.Trim() == "DMF")
                                fax = telefono.Telefono;
                        }

                        var email = string.Empty;
                        // Only the first email in the collection is used, and it feeds the Email,
                        // MedioNotificado, Email2 and second Email fields. A client with no email
                        // gets empty strings in all of them.
                        if (cliente.EmailCliente.Count > 0)
                            email = cliente.EmailCliente.First().Email;

                        // The service client is disposed when this block ends, after the result
                        // has been copied into the response.
                        using (WCFDocumentos.WCFDocumentosClient proxy = new WCFDocumentos.WCFDocumentosClient())
                        {
                            // The request asks for PDF output, with the database type set to SQL
                            // Server and no connection string passed.
                            WCFDocumentos.Entrada entrada = new WCFDocumentos.Entrada();
                            entrada.TipoDb = WCFDocumentos.TipoDB.SQLServer;
                            entrada.Formato = WCFDocumentos.FormatoSalida.pdf;
                            entrada.ConnectionString = null;

                            WCFDocumentos.DocumentoDB documentoDB = new WCFDocumentos.DocumentoDB();
                            // The template file name is appended to the template folder with a
                            // backslash separator, so the folder value must not already end with
                            // one.
                            documentoDB.Ruta = getRutaPlantillasDocumentos() + "\\Solicitud de Inclusión Desempleo INS.docx";
                            documentoDB.NumeroCopias = 1;
                            documentoDB.Fuente = null;
                            documentoDB.Filtro = null;
                            // The lists that receive entries below are created here, because Add
                            // is called on them. The properties left null are not used for this
                            // form.
                            documentoDB.CamposAdicionales = new List<WCFDocumentos.Campo>();
                            documentoDB.Imagenes = new List<WCFDocumentos.Imagen>();
                            documentoDB.Firmas = null;
                            documentoDB.Tablas = null;
                            documentoDB.TablasAdicionales = new List<WCFDocumentos.Tabla>();

                            #region Sección EstadoCivil
                            // Each checkbox is a 12x12 image set to yes or no by SetImagenSiNo.
                            // The expected marital status codes are S, C, D and V, with
                            // EstadoCivil present. Separado, Celibe and Otro are always unchecked,
                            // so any other code leaves every marital box blank.
                            SetImagenSiNo(cliente.EstadoCivil.IdEstadoCivil.Trim() == "S", "EstadoCivil_Soltero", 12, 12, documentoDB);
                            SetImagenSiNo(cliente.EstadoCivil.IdEstadoCivil.Trim() == "C", "EstadoCivil_Casado", 12, 12, documentoDB);
                            SetImagenSiNo(false, "EstadoCivil_Separado", 12, 12, documentoDB);
                            SetImagenSiNo(cliente.EstadoCivil.IdEstadoCivil.Trim() == "D", "EstadoCivil_Divorciado", 12, 12, documentoDB);
                            SetImagenSiNo(cliente.EstadoCivil.IdEstadoCivil.Trim() == "V", "EstadoCivil_Viudo", 12, 12, documentoDB);
                            SetImagenSiNo(false, "EstadoCivil_Celibe", 12, 12, documentoDB);
                            SetImagenSiNo(false, "EstadoCivil_Otro", 12, 12, documentoDB);
                            #endregion
                            #region Sección Escolaridad
                            // A client with no education level still gets all five images, all
                            // unchecked, so every image name in the template receives a value.
                            if (cliente.NivelEducacion == null)
                            {
                                SetImagenSiNo(false, "Escolaridad_SinGrado", 12, 12, documentoDB);
                                SetImagenSiNo(false, "Escolaridad_Primaria", 12, 12, documentoDB);
                                SetImagenSiNo(false, "Escolaridad_Secundaria", 12, 12, documentoDB);
                                SetImagenSiNo(false, "Escolaridad_Universidad", 12, 12, documentoDB);
                                SetImagenSiNo(false, "Escolaridad_Postgrado", 12, 12, documentoDB);
                            }
                            else
                            {
                                // Levels map by id: 1, 2, 3, 5 and 6. An id of 4, or any other
                                // value, checks none of the boxes.
                                SetImagenSiNo(cliente.NivelEducacion.IdNivelEducacion == 1, "Escolaridad_SinGrado", 12, 12, documentoDB);
                                SetImagenSiNo(cliente.NivelEducacion.IdNivelEducacion == 2, "Escolaridad_Primaria", 12, 12, documentoDB);
                                SetImagenSiNo(cliente.NivelEducacion.IdNivelEducacion == 3, "Escolaridad_Secundaria", 12, 12, documentoDB);
                                SetImagenSiNo(cliente.NivelEducacion.IdNivelEducacion == 5, "Escolaridad_Universidad", 12, 12, documentoDB);
                                SetImagenSiNo(cliente.NivelEducacion.IdNivelEducacion == 6, "Escolaridad_Postgrado", 12, 12, documentoDB);
                            }
                            #endregion

                            // The policyholder is always the bank's fixed name, not taken from
                            // data.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "NombreTomadorSeguro", Valor = "Banco Zenrolix Costa Rica S.A." });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "PrimerApellido", Valor = cotizacion.PrimerApellido });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "SegundoApellido", Valor = cotizacion.SegundoApellido });
                            // Joins the first and second given names with a space. A missing
                            // second name leaves a trailing space; for example, "Ana" and null
                            // give "Ana ".
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "NombreCompleto", Valor = string.Format("{0} {1}", cotizacion.PrimerNombre, cotizacion.SegundoNombre) });

                            #region Sección TipoIdentificacion
                            // LlenarTipoDocumento receives five field names and the quotation's
                            // identification type and marks the matching checkbox. The government
                            // and institution boxes that follow are always unchecked.
                            LlenarTipoDocumento(cotizacion.IdTipoIdentificacion, "TipoIdentificacion_PersonaFisica", "TipoIdentificacion_CedulaResidencia", "TipoIdentificacion_Juridica", "TipoIdentificacion_Pasaporte", "TipoIdentificacion_PermisoTrabajo", 12, 12, documentoDB);
                            SetImagenSiNo(false, "TipoIdentificacion_Gobierno", 12, 12, documentoDB);
                            SetImagenSiNo(false, "TipoIdentificacion_Institucion", 12, 12, documentoDB);
                            #endregion

                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "NumeroIdentificacion", Valor = cotizacion.Identificacion });

                            #region Sección Adicional
                            // Profession and nationality fall back to empty strings when their
                            // related record is absent.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "OcupacionActividadEconomica", Valor = (cliente.Profesion != null ? cliente.Profesion.Descripcion : String.Empty) });
                            // Birth date is printed as dd/MM/yyyy. Age comes from
                            // Utilities.GetEdad, and both fields stay empty when no birth date is
                            // stored.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "FechaNacimiento", Valor = (cliente.FeNacimiento.HasValue ? cliente.FeNacimiento.Value.ToString("dd/MM/yyyy") : string.Empty) });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Edad", Valor = (cliente.FeNacimiento.HasValue ? Convert.ToString(Utilities.GetEdad(cliente.FeNacimiento.Value)) : string.Empty) });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Nacionalidad", Valor = (cliente.Nacionalidad != null ? cliente.Nacionalidad.Descripcion : String.Empty) });
                            #endregion

                            #region Sección Sexo
                            // Gender codes are trimmed and compared with M and F. Any other value
                            // leaves both boxes unchecked.
                            SetImagenSiNo(cliente.IdGenero.Trim() == "M", "Sexo_Masculino", 12, 12, documentoDB);
                            SetImagenSiNo(cliente.IdGenero.Trim() == "F", "Sexo_Femenino", 12, 12, documentoDB);
                            #endregion

                            // Province, canton and district each need both an address and the
                            // related lookup record; otherwise the field is empty.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Provincia", Valor = (direccionCliente != null && direccionCliente.Provincia != null ? direccionCliente.Provincia.Descripcion : string.Empty) });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Canton", Valor = (direccionCliente != null && direccionCliente.Canton != null ? direccionCliente.Canton.Descripcion : string.Empty) });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Distrito", Valor = (direccionCliente != null && direccionCliente.Distrito != null ? direccionCliente.Distrito.Descripcion : string.Empty) });
                            // The exact address joins DirExacta and NumCasaApto with a space.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "DireccionExacta", Valor = (direccionCliente != null ? string.Format("{0} {1}", direccionCliente.DirExacta, direccionCliente.NumCasaApto) : string.Empty) });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Apartado", Valor = (direccionCliente != null ? direccionCliente.ApartadoPostal : string.Empty) });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "TelefonoOficina", Valor = telefonoOficina });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "TelefonoDomicilio", Valor = telefonoDomicilio });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "TelefonoCelular", Valor = telefonoCelular });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Email", Valor = email });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "NombrePatrono", Valor = (informacionLaboralCliente != null ? informacionLaboralCliente.NombreEmpresa : string.Empty) });
                            // The employer phone repeats the client's office phone (type DC); no
                            // separate employer number is read.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "TelefonoPatrono", Valor = telefonoOficina });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "FaxPatrono", Valor = "" });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "FechaIngresoGrupo", Valor = "" });
                            // The job start date uses the current job's FeIngreso in dd/MM/yyyy
                            // form, or an empty string when there is no job or no date.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "FechaInicioLabores", Valor = (informacionLaboralCliente != null && informacionLaboralCliente.FeIngreso.HasValue ? informacionLaboralCliente.FeIngreso.Value.ToString("dd/MM/yyyy") : string.Empty) });

                            #region Sección OtroSeguro
                            // "Other insurance" is always answered No, and its company and policy
                            // fields stay empty.
                            SetImagenSiNo(false, "OtroSeguro_Si", 12, 12, documentoDB);
                            SetImagenSiNo(true, "OtroSeguro_No", 12, 12, documentoDB);
                            #endregion

                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "OtroSeguro_NombreCompania", Valor = "" });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "OtroSeguro_NumeroPoliza", Valor = "" });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "MedioNotificado", Valor = email });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "NumeroIdentificacion2", Valor = cotizacion.Identificacion });
                            // The place-and-date field holds only the server's current date, with
                            // no place.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "LugarFecha", Valor = DateTime.Now.ToString("dd/MM/yyyy") });

                            #region Sección OtraAseguradora
                            // "Other insurer" is always answered No, and its name and policy
                            // fields stay empty.
                            SetImagenSiNo(false, "OtraAseguradora_Si", 12, 12, documentoDB);
                            SetImagenSiNo(true, "OtraAseguradora_No", 12, 12, documentoDB);
                            #endregion

                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "OtraAseguradora_Nombre", Valor = "" });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "OtraAseguradora_NumeroPoliza", Valor = "" });

                            #region Sección FormaAseguramiento
                            // Insurance is always marked as taken on the client's own account.
                            SetImagenSiNo(true, "FormaAseguramiento_CuentaPropria", 12, 12, documentoDB);
                            SetImagenSiNo(false, "FormaAseguramiento_CuentaTercero", 12, 12, documentoDB);
                            #endregion

                            #region Sección MedioNotificacion
                            // The mail, fax and post-office-box delivery boxes are all unchecked;
                            // only the email address is filled in.
                            SetImagenSiNo(false, "MedioCorreo", 12, 12, documentoDB);
                            #endregion

                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Email2", Valor = email });

                            #region Sección MedioNotificacion
                            SetImagenSiNo(false, "MedioFax", 12, 12, documentoDB);
                            SetImagenSiNo(false, "MedioApartado", 12, 12, documentoDB);
                            #endregion

                            // "MedioApartado" is used both as an image name above and as a text
                            // field name here, with an empty value.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "MedioApartado", Valor = "" });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "IngresoMensualAproximado", Valor = "" });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "SitioWeb", Valor = "" });
                            // A second field named Email is added with the same value as the
                            // earlier one, so both entries agree.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Email", Valor = email });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "Fax", Valor = fax });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "CuentaCliente", Valor = "" });
                            // The issuing bank is the same fixed name used for the policyholder.
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "BancoEmisor", Valor = "Banco Zenrolix Costa Rica S.A." });
                            documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "LugarResidencia", Valor = "" });

                            #region Sección BeneficiarioRiesgoVida

                            // Loads this application's beneficiaries for rubro type 1 with the
                            // highest percentage first, so the two printed slots go to the largest
                            // shares.
                            var beneficiarioSeguro = db.BeneficiarioSeguro.Include(q => q.RubroSeguro).
                                OrderByDescending(q => q.Porcentaje).
                                Where(q => q.IdSolicitud == IdSolicitud && q.RubroSeguro.IdTipoRubroSeguro == 1)
                                .ToList();

                            // The form has room for only two beneficiaries. With shares of 50, 30
                            // and 20, slot 1 gets 50 and slot 2 gets 30, and 20 is left out. With
                            // a single beneficiary, no Beneficiario2 fields are added at all.
                            for (int i = 1; i <= 2; i++)
                            {
                                if (beneficiarioSeguro.Count >= i)
                                {
                                    var bSeguro = beneficiarioSeguro[i - 1];
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_Nombre", i), Valor = bSeguro.NombreCompleto });
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_NoDocumento", i), Valor = bSeguro.Identificacion });
                                    // The percentage is printed with the current culture's number
                                    // format, or left empty when null.
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_Porcentaje", i), Valor = (bSeguro.Porcentaje.HasValue ? bSeguro.Porcentaje.Value.ToString() : string.Empty) });
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_Parentesco", i), Valor = bSeguro.Parentesco });
                                    // Sex, province, canton and email for beneficiaries are always
                                    // sent empty.
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_Sexo", i), Valor = string.Empty });
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_Telefono", i), Valor = bSeguro.Telefono });
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_FechaNacimiento", i), Valor = (bSeguro.FechaNacimiento.HasValue ? bSeguro.FechaNacimiento.Value.ToString("dd/MM/yyyy") : string.Empty) });
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_Direccion", i), Valor = bSeguro.Direccion });
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_Provincia", i), Valor = string.Empty });
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_Canton", i), Valor = string.Empty });
                                    documentoDB.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = String.Format("Beneficiario{0}_Email", i), Valor = string.Empty });
                                }
                            }
                            #endregion

                            // The request carries exactly one template, the one built above.
                            entrada.Plantillas = new List<WCFDocumentos.DocumentoDB>() { documentoDB };
                            // Blocking call that renders the template into the requested PDF.
                            var resultadoGeneracion = proxy.GenerarDocumento(entrada);

                            // On failure the service's error text becomes an exception. The catch
                            // turns that into ERROR, so the service message reaches only the log,
                            // not the caller.
                            if (resultadoGeneracion.Resultado)
                            {
                                resultado.url = resultadoGeneracion.RutaVirtual;
                                resultado.path = resultadoGeneracion.RutaFisica;
                                resultado.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                            }
                            else { throw new Exception(resultadoGeneracion.Error); }
                        }
                    }
                    else
                    {
                        // Returned directly from inside the try, so the catch is not involved in
                        // this case.
                        resultado.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        resultado.DescripcionRespuesta = "No se puede generar el documento. no se pudo obtener la cotización";
                        return resultado;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure along the way, such as a missing record, a database error or a
                // service error, ends up here. The caller gets a generic description and the
                // full exception text is written to the log.
                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = "Error al generar el documento.";
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }
            // Reached after success or after the catch; on success only url, path and
            // CodigoRespuesta are set.
            return resultado;
        }

        #endregion

    }
}
