/*
 * Two private actions of the documents API controller each turn one Solicitud into a single PDF
 * built from a Word template by the WCFDocumentos service. One fills the inclusion request form
 * and the other fills the expediente consultation authorization. Both load the Solicitud's
 * Cotizacion through a PrendarioContext, fill a DocumentoDB with named fields and image marks,
 * send it inside an Entrada, and copy the service result into a JsonDocumentoResponse. A missing
 * Cotizacion returns ADVERTENCIA, any exception or a failed generation returns ERROR, and success
 * returns the virtual and physical paths. The inclusion form also reads the main applicant's
 * client record, latest DM address, current job, phones, email and up to two beneficiaries.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

using ZENVEFEN.Zenrolix.PrestamoAutos;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {

        [HttpGet]
        private JsonDocumentoResponse ImprimirSolicitudInclusionVidaINS(int IdSolicitud)
        {
            // The response is filled on every path and returned at the end, so the caller gets a
            // code rather than an exception.
            JsonDocumentoResponse item = new JsonDocumentoResponse();
            try
            {
                // All database reads happen inside this using, before the service call, and the
                // context is disposed on every exit, the early ADVERTENCIA return included.
                using (var _context = new ZENVEFEN.Zenrolix.PrendarioModel.Prendario.PrendarioContext())
                {
                    // First throws when no Solicitud has this id, and the catch turns that into
                    // ERROR. Only a Solicitud that exists but has no Cotizacion reaches the
                    // ADVERTENCIA branch.
                    var _Cotizacion = _context.Solicitud.Include("Cotizacion").Include("Cotizacion.EjecutivoCotizacion").Include("Cotizacion.Moneda").First(t => t.IdSolicitud == IdSolicitud).Cotizacion;

                    if (_Cotizacion != null)
                    {

                        // The client data comes from the applicant flagged EsPrincipal. If there
                        // is none, First throws and the result is ERROR. Names and identification
                        // on the form still come from the Cotizacion, not from this client.
                        int idCliente = _context.Solicitante.First(t => t.IdSolicitud == IdSolicitud && t.EsPrincipal == true).IdCliente;
                        // Nacionalidad and Profesion are null-checked where they are used. The
                        // EmailCliente collection is loaded here so its count and first entry can
                        // be read below.
                        var _cliente = _context.Cliente.Include("Nacionalidad").Include("EstadoCivil").Include("Profesion").Include(q => q.TelefonoCliente).Include(q => q.EmailCliente).First(t => t.IdCliente == idCliente);
                        // Picks the DM address with the highest IdDireccion. The address fields
                        // below dereference _Direccion without a null check, so a client with no
                        // DM address ends in ERROR.
                        var _Direccion = _context.DireccionCliente.Include("Provincia").Include("Canton").Include("Distrito").Where(t => t.IdCliente == idCliente && t.IdTipoDireccion == "DM").OrderByDescending(t => t.IdDireccion).FirstOrDefault();
                        // Takes the current job with the highest IdInfoLaboral. It may be null,
                        // and FechaInicioLabores handles that case.
                        var _informacionLaboralCliente = _context.InformacionLaboralCliente.Include(x => x.PuestoActual).Where(t => t.IdCliente == idCliente && t.EsEmpleoActual == true).OrderByDescending(t => t.IdInfoLaboral).FirstOrDefault();



                        // These empty defaults stay when the client has no phone of the matching
                        // type.
                        string telOficina = "";
                        string telCelular = "";
                        var _telefonos = _context.TelefonoCliente.Where(q => q.IdCliente == idCliente).ToList();

                        // A later match overwrites an earlier one. The query has no ordering, so
                        // when a client has two DC numbers, the one the database returns last is
                        // printed. Type codes are trimmed first, so trailing spaces still match.
                        foreach (var _telefono in _telefonos)
                        {
                            if (_telefono.IdTipoTelefono.Trim() == "DC") telOficina = _telefono.Telefono;
                            else if (_telefono.IdTipoTelefono.Trim() == "DMM") telCelular = _telefono.Telefono;
                        }


                        string Email = "";
                        // Uses the first email of the loaded collection. The same value feeds both
                        // Email and MedioNotificado.
                        if (_cliente.EmailCliente.Count > 0) Email = _cliente.EmailCliente.First().Email;

                        using (WCFDocumentos.WCFDocumentosClient wcfService = new WCFDocumentos.WCFDocumentosClient())
                        {
                            WCFDocumentos.Entrada _entrada = new WCFDocumentos.Entrada();
                            // Only the database type, the output format and Plantillas are set.
                            // There is no connection string, Fuente or Filtro, so the form content
                            // comes only from CamposAdicionales and Imagenes.
                            _entrada.TipoDb = WCFDocumentos.TipoDB.SQLServer;
                            _entrada.Formato = WCFDocumentos.FormatoSalida.pdf;
                            _entrada.ConnectionString = null;


                            var _template = new WCFDocumentos.DocumentoDB();
                            // Appends a fixed file name with a backslash to whatever folder
                            // getRutaPlantillasDocumentos returns.
                            _template.Ruta = getRutaPlantillasDocumentos() + "\\Solicitud de Inclusión Vida INS.docx";
                            _template.NumeroCopias = 1;
                            _template.Fuente = null;
                            _template.Filtro = null;
                            // These lists must exist because every field and mark below is added
                            // to them.
                            _template.CamposAdicionales = new List<WCFDocumentos.Campo>();
                            _template.Imagenes = new List<WCFDocumentos.Imagen>();
                            _template.Firmas = null;
                            _template.Tablas = null;
                            _template.TablasAdicionales = new List<WCFDocumentos.Tabla>();


                            #region Datos Formulario

                            // Of the coverage-type marks, only Tipo_MontoOriginal is passed true.
                            SetImagenSiNo(false, "Tipo_SaldoDeuda", 12, 12, _template);
                            SetImagenSiNo(true, "Tipo_MontoOriginal", 12, 12, _template);
                            SetImagenSiNo(false, "Tipo_TarjetaHabientes", 12, 12, _template);
                            SetImagenSiNo(false, "Tipo_Flexible", 12, 12, _template);
                            SetImagenSiNo(false, "Tipo_Desempleo", 12, 12, _template);

                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "NombreTomadorSeguro", Valor = "Banco Zenrolix Costa Rica S.A." });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "PrimerApellido", Valor = _Cotizacion.PrimerApellido });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "SegundoApellido", Valor = _Cotizacion.SegundoApellido });
                            // NombreCompleto joins only the two given names, and the surnames go
                            // in their own fields. A null SegundoNombre formats as empty, so "Ana"
                            // plus null becomes "Ana " with a trailing space.
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "NombreCompleto", Valor = String.Format("{0} {1}", _Cotizacion.PrimerNombre, _Cotizacion.SegundoNombre) });

                            #region TipoIdenficacion

                            // The fourth slot is passed null, so no field name is given for that
                            // identification type.
                            LlenarTipoDocumento(_Cotizacion.IdTipoIdentificacion,
                                    "TipoIdentificacion_PersonaFisica",
                                    "TipoIdentificacion_CedulaResidencia",
                                    null,
                                    "TipoIdentificacion_Pasaporte",
                                    "TipoIdentificacion_PermisoTrabajo",
                                    12, 12, _template);
                            #endregion

                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "NumeroIdentificacion", Valor = _Cotizacion.Identificacion });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "OcupacionActividadEconomica", Valor = _cliente.Profesion != null ? _cliente.Profesion.Descripcion : string.Empty });

                            // Birth date and age are both empty when FeNacimiento is null.
                            // Otherwise the age is computed by Utilities.GetEdad from that same
                            // date.
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "FechaNacimiento", Valor = _cliente.FeNacimiento == null ? string.Empty : ((DateTime)_cliente.FeNacimiento).ToString("dd/MM/yyyy") });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Edad", Valor = _cliente.FeNacimiento == null ? string.Empty : Convert.ToString(Utilities.GetEdad((DateTime)_cliente.FeNacimiento)) });

                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Nacionalidad", Valor = _cliente.Nacionalidad != null ? _cliente.Nacionalidad.Descripcion : string.Empty });
                            // IdGenero is trimmed before comparing. A code other than M or F
                            // leaves both marks false, and a null IdGenero throws and gives ERROR.
                            SetImagenSiNo(_cliente.IdGenero.Trim() == "M", "Sexo_Masculino", 12, 12, _template);
                            SetImagenSiNo(_cliente.IdGenero.Trim() == "F", "Sexo_Femenino", 12, 12, _template);
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Provincia", Valor = _Direccion.Provincia != null ? _Direccion.Provincia.Descripcion : string.Empty });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Canton", Valor = _Direccion.Canton != null ? _Direccion.Canton.Descripcion : string.Empty });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Distrito", Valor = _Direccion.Distrito != null ? _Direccion.Distrito.Descripcion : string.Empty });
                            // The exact address and the house number are joined with a space, for
                            // example "Calle 5" and "12" give "Calle 5 12".
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "DireccionExacta", Valor = String.Format("{0} {1}", _Direccion.DirExacta, _Direccion.NumCasaApto) });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Apartado", Valor = _Direccion.ApartadoPostal });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "TelefonoOficina", Valor = telOficina });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "TelefonoCelular", Valor = telCelular });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Email", Valor = Email });

                            // This field is always sent blank so the template still receives a
                            // value for it.
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "FechaIngresoGrupo", Valor = "" });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "FechaInicioLabores", Valor = _informacionLaboralCliente == null || _informacionLaboralCliente.FeIngreso == null ? string.Empty : ((DateTime)_informacionLaboralCliente.FeIngreso).ToString("dd/MM/yyyy") });
                            // The form always declares no other insurance: Si is false, No is
                            // true, and the company name and policy number are blank.
                            SetImagenSiNo(false, "OtroSeguro_Si", 12, 12, _template);
                            SetImagenSiNo(true, "OtroSeguro_No", 12, 12, _template);
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "OtroSeguro_NombreCompania", Valor = "" });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "OtroSeguro_NumeroPoliza", Valor = "" });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "MedioNotificado", Valor = Email });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "NumeroIdentificacion2", Valor = _Cotizacion.Identificacion });
                            // LugarFecha holds only the server's current date in dd/MM/yyyy
                            // format.
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "LugarFecha", Valor = DateTime.Now.ToString("dd/MM/yyyy") });

                            // Keeps beneficiaries of this Solicitud whose RubroSeguro has
                            // IdTipoRubroSeguro 1, with the highest Porcentaje first.
                            var _beneficiarios = _context.BeneficiarioSeguro.Include(q => q.RubroSeguro).OrderByDescending(q => q.Porcentaje).Where(q => q.IdSolicitud == IdSolicitud && q.RubroSeguro.IdTipoRubroSeguro == 1).ToList();
                            // The form has exactly two beneficiary slots. With shares 50, 30 and
                            // 20, slot 1 gets 50, slot 2 gets 30, and the 20 beneficiary is not
                            // printed.
                            for (int i = 1; i <= 2; i++)
                            {
                                // When there is only one beneficiary, no Beneficiario2 fields are
                                // added at all, not even empty ones.
                                if (_beneficiarios.Count >= i)
                                {
                                    var _beneficiario = _beneficiarios[i - 1];
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_Nombre", Valor = _beneficiario.NombreCompleto });
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_NoDocumento", Valor = _beneficiario.Identificacion });
                                    // The percentage uses the default ToString of the value, and a
                                    // null percentage becomes an empty string.
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_Porcentaje", Valor = _beneficiario.Porcentaje == null ? string.Empty : _beneficiario.Porcentaje.ToString() });
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_Parentesco", Valor = _beneficiario.Parentesco });
                                    // Sexo, Provincia, Canton and Email of each beneficiary are
                                    // always sent blank.
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_Sexo", Valor = "" });
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_Telefono", Valor = _beneficiario.Telefono });
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_FechaNacimiento", Valor = _beneficiario.FechaNacimiento == null ? string.Empty : ((DateTime)_beneficiario.FechaNacimiento).ToString("dd/MM/yyyy") });
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_Direccion", Valor = _beneficiario.Direccion });
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_Provincia", Valor = "" });
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_Canton", Valor = "" });
                                    _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "Beneficiario" + i + "_Email", Valor = "" });
                                }
                            }

                            #endregion

                            // Each request carries exactly one template, so one output document is
                            // produced.
                            _entrada.Plantillas = new List<WCFDocumentos.DocumentoDB> { _template };

                            // On success the result carries the generated file's virtual and
                            // physical paths. On failure it carries an Error text.
                            var Resultado = wcfService.GenerarDocumento(_entrada);
                            // A failed generation is rethrown as an exception with the service's
                            // error text, so it goes through the same catch as database errors.
                            if (Resultado.Resultado)
                            {
                                item.url = Resultado.RutaVirtual;
                                item.path = Resultado.RutaFisica;
                                item.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                            }
                            else
                                throw new Exception(Resultado.Error);

                        }
                    }
                    else
                    {
                        // The warning is returned immediately. The return leaves the using block,
                        // which disposes the context.
                        item.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        item.DescripcionRespuesta = "No se puede generar el documento. no se pudo obtener la cotización";
                        return item;
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller gets a generic description in DescripcionRespuesta; the whole
                // exception text, stack trace included, is written to the log.
                item.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                item.DescripcionRespuesta = "Error al generar el documento.";
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }
            return item;
        }

        [HttpGet]
        private JsonDocumentoResponse ImprimirAutorizacionConsultaExpedienteINS(int IdSolicitud)
        {
            // Builds the authorization form and needs only the Cotizacion. No client, address or
            // beneficiary data is read.
            JsonDocumentoResponse item = new JsonDocumentoResponse();
            try
            {
                using (var _context = new ZENVEFEN.Zenrolix.PrendarioModel.Prendario.PrendarioContext())
                {
                    // Same lookup as the inclusion form: an unknown id throws and gives ERROR,
                    // while a null Cotizacion gives ADVERTENCIA.
                    var _Cotizacion = _context.Solicitud.Include("Cotizacion").Include("Cotizacion.EjecutivoCotizacion").Include("Cotizacion.Moneda").First(t => t.IdSolicitud == IdSolicitud).Cotizacion;

                    if (_Cotizacion != null)
                    {

                        
                        using (WCFDocumentos.WCFDocumentosClient wcfService = new WCFDocumentos.WCFDocumentosClient())
                        {
                            // The request is set up the same way as in the inclusion form: SQL
                            // Server type, PDF output, and no connection string.
                            WCFDocumentos.Entrada _entrada = new WCFDocumentos.Entrada();
                            _entrada.TipoDb = WCFDocumentos.TipoDB.SQLServer;
                            _entrada.Formato = WCFDocumentos.FormatoSalida.pdf;
                            _entrada.ConnectionString = null;


                            var _template = new WCFDocumentos.DocumentoDB();
                            // Uses a fixed file name for this form under the same template folder.
                            _template.Ruta = getRutaPlantillasDocumentos() + "\\Autorización para consulta de expediente INS.docx";
                            _template.NumeroCopias = 1;
                            _template.Fuente = null;
                            _template.Filtro = null;
                            _template.CamposAdicionales = new List<WCFDocumentos.Campo>();
                            _template.Imagenes = new List<WCFDocumentos.Imagen>();
                            _template.Firmas = null;
                            _template.Tablas = null;
                            _template.TablasAdicionales = new List<WCFDocumentos.Tabla>();


                            #region Datos Formulario

                            // The signer is always marked as Asegurado. The Beneficiario and
                            // Dependiente marks are passed false.
                            SetImagenSiNo(true, "EnCalidad_Asegurado", 12, 12, _template);
                            SetImagenSiNo(false, "EnCalidad_Beneficiario", 12, 12, _template);
                            SetImagenSiNo(false, "EnCalidad_Dependiente", 12, 12, _template);

                            // The four name parts are joined with single spaces. Null parts format
                            // as empty, which leaves doubled spaces, for example "Ana  Mora Soto"
                            // when SegundoNombre is null.
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "NombreAsegurado", Valor = String.Format("{0} {1} {2} {3}",_Cotizacion.PrimerNombre,_Cotizacion.SegundoNombre,_Cotizacion.PrimerApellido,_Cotizacion.SegundoApellido) });
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "NumeroIdentificacion", Valor = _Cotizacion.Identificacion });
                            // NombreProducto is fixed text, not read from the Cotizacion.
                            _template.CamposAdicionales.Add(new WCFDocumentos.Campo { Nombre = "NombreProducto", Valor = "Vida Colectiva" });
                            
                            #endregion

                            _entrada.Plantillas = new List<WCFDocumentos.DocumentoDB> { _template };

                            // Result handling is the same as in the inclusion form: paths on
                            // success, and an exception with the service error otherwise.
                            var Resultado = wcfService.GenerarDocumento(_entrada);
                            if (Resultado.Resultado)
                            {
                                item.url = Resultado.RutaVirtual;
                                item.path = Resultado.RutaFisica;
                                item.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                            }
                            else
                                throw new Exception(Resultado.Error);

                        }
                    }
                    else
                    {
                        // A missing Cotizacion returns this warning before anything is sent to the
                        // service.
                        item.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        item.DescripcionRespuesta = "No se puede generar el documento. no se pudo obtener la cotización";
                        return item;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are handled as in the inclusion form and logged under the same source
                // name, so the log entry alone does not show which form failed.
                item.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                item.DescripcionRespuesta = "Error al generar el documento.";
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }
            return item;
        }


    }
}
