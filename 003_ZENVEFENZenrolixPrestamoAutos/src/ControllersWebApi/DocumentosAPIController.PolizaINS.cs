/*
 * Three HTTP GET endpoints build PDF documents for the INS insurer from a quotation's data. Each
 * one opens a PrendarioContext and loads the records it needs by IdCotizacion, returning a warning
 * response as soon as one of them is missing. It then fills the merge fields of one Word template
 * and sends the template to the WCF document service. A successful generation puts the service's
 * virtual and physical paths into the response. A failed one is raised as an exception, so the
 * shared catch path marks the response as an error and logs it, while the using blocks dispose the
 * database context and the service client.
 */
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using System.Data.SqlClient;
using TipoAseguradora = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumAseguradora;
using TipoRubroSeguro = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumTipoRubroSeguro;
using TipoSolicitante = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumTipoSolicitante;
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        //ImprimirDeberInformacionINS?IdCotizacion=1
        [HttpGet]
        public JsonDocumentoResponse ImprimirDeberInformacionINS(int IdCotizacion)
        {
            // The response is created outside the try so the catch block can fill it and the
            // single return at the end always has an object to send.
            var response = new JsonDocumentoResponse();
            try
            {
                using (var context = new PrendarioContext())
                {
                    // FirstOrDefault yields null for an unknown id, which the next check turns
                    // into a warning rather than an error.
                    Cotizacion cotizacion = context.Cotizacion.Where(q => q.IdCotizacion == IdCotizacion).FirstOrDefault();
                    if (cotizacion == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "Cotización no existe";
                        return response;
                    }

                    // Takes the first insurance agent registered for INS; no OrderBy is applied,
                    // so with several rows the one used depends on the order the database returns.
                    AgenteSeguro intermediario = context.AgenteSeguro.Where(q => q.IdAseguradora == (int)TipoAseguradora.INS).FirstOrDefault();
                    if (intermediario == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "AgenteSeguro no existe";
                        return response;
                    }

                    // The service client is disposed when the block ends, after its result has
                    // been copied into the response.
                    using (WCFDocumentosClient clientDoc = new WCFDocumentosClient())
                    {
                        Entrada entrada = new Entrada();
                        entrada.TipoDb = TipoDB.SQLServer;
                        entrada.Formato = FormatoSalida.pdf;
                        // The connection string, data source and filter stay null, so the
                        // template's values come only from the additional fields added below.
                        entrada.ConnectionString = null;
                        DocumentoDB documento = new DocumentoDB();
                        // The template file name is appended with a backslash to the folder
                        // returned by getRutaPlantillasDocumentos.
                        documento.Ruta = getRutaPlantillasDocumentos() + "\\Deber Información.docx";
                        documento.NumeroCopias = 1;
                        documento.Fuente = null;
                        documento.Filtro = null;
                        documento.CamposAdicionales = new List<Campo>();
                        // The four name parts are joined with single spaces and no null checks, so
                        // a missing middle name leaves a double space, e.g. "Ana", null, "Mora",
                        // "Soto" becomes "Ana  Mora Soto".
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "NombreAsegurado", Valor = $"{cotizacion.PrimerNombre} {cotizacion.SegundoNombre} {cotizacion.PrimerApellido} {cotizacion.SegundoApellido}" });
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "NombreAgente", Valor = intermediario.NombreCompleto });
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "NumeroLicencia", Valor = intermediario.NumLicencia });
                        documento.Firmas = null;
                        documento.Imagenes = null;
                        documento.Tablas = null;
                        // TablasAdicionales gets an empty list while Firmas, Imagenes and Tablas
                        // stay null.
                        documento.TablasAdicionales = new List<Tabla>();
                        entrada.Plantillas = new List<DocumentoDB>() { documento };
                        // The call is synchronous, so the request waits for the service to finish
                        // generating the PDF.
                        ResultadoGeneracion result = clientDoc.GenerarDocumento(entrada);
                        if (result.Resultado == true)
                        {
                            response.url = result.RutaVirtual;
                            response.path = result.RutaFisica;
                            response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        }
                        else
                        {
                            // Raising the service's error text sends this failure through the same
                            // catch as database errors, which sets the ERROR code and writes the
                            // message to the log.
                            throw new Exception(result.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Whatever the source of the exception, the caller only sees a generic message;
                // the exception details go to the log file alone.
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = "Error al generar el documento.";
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }
            return response;
        }

        //ImprimirComprobanteEntregaDocumentosINS?IdCotizacion=1
        [HttpGet]
        public JsonDocumentoResponse ImprimirComprobanteEntregaDocumentosINS(int IdCotizacion)
        {
            var response = new JsonDocumentoResponse();
            try
            {
                using (var context = new PrendarioContext())
                {
                    Cotizacion cotizacion = context.Cotizacion.Where(q => q.IdCotizacion == IdCotizacion).FirstOrDefault();
                    if (cotizacion == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "Cotizacion no existe";
                        return response;
                    }

                    // Loads this quotation's INS insurances whose item type is approved or
                    // optional; Include brings RubroSeguro along, so the type checks further down
                    // read it without extra queries.
                    List<SegurosCotizacion> segurosAdic = context.SegurosCotizacion.Include(q => q.RubroSeguro).
                             Where(q => q.IdCotizacion == IdCotizacion && (q.RubroSeguro.IdTipoRubroSeguro == (int)TipoRubroSeguro.SEGUROSAPROBADOS || q.RubroSeguro.IdTipoRubroSeguro == (int)TipoRubroSeguro.SEGUROSOPCIONALES) && q.RubroSeguro.IdAseguradora == (int)TipoAseguradora.INS).ToList();
                    using (WCFDocumentosClient clientDoc = new WCFDocumentosClient())
                    {
                        Entrada entrada = new Entrada();
                        entrada.TipoDb = TipoDB.SQLServer;
                        entrada.Formato = FormatoSalida.pdf;
                        entrada.ConnectionString = null;
                        DocumentoDB documento = new DocumentoDB();                        
                        documento.Ruta = getRutaPlantillasDocumentos() + "\\Comprobante de entrega de documentos.docx";
                        documento.NumeroCopias = 1;
                        documento.Fuente = null;
                        documento.Filtro = null;
                        documento.CamposAdicionales = new List<Campo>();
                        // The image list is created before the SetImagenSiNo calls, which all
                        // receive this documento.
                        documento.Imagenes = new List<Imagen>();

                        // Each call passes a yes/no flag for a named template field; of the three
                        // recipients, only the insured party is marked as receiving the documents.
                        SetImagenSiNo(false, "RecibeDocumentos_TomadorSeguro", 20, 20, documento);
                        SetImagenSiNo(true, "RecibeDocumentos_Asegurado", 20, 20, documento);
                        SetImagenSiNo(false, "RecibeDocumentos_Intermediario", 20, 20, documento);
                        // With one row, an optional type gives "Seguro Desempleo" and an approved
                        // type gives "Seguro de Vida". Two rows give the combined label whatever
                        // their types. Zero rows, or three or more, add no NombreSeguro field at
                        // all.
                        if (segurosAdic.Count == 1)
                        {
                            if (segurosAdic.First().RubroSeguro.IdTipoRubroSeguro == (int)TipoRubroSeguro.SEGUROSOPCIONALES)
                                documento.CamposAdicionales.Add(new Campo() { Nombre = "NombreSeguro", Valor = "Seguro Desempleo" });
                            else if (segurosAdic.First().RubroSeguro.IdTipoRubroSeguro == (int)TipoRubroSeguro.SEGUROSAPROBADOS)
                                documento.CamposAdicionales.Add(new Campo() { Nombre = "NombreSeguro", Valor = "Seguro de Vida" });

                        }
                        else if (segurosAdic.Count == 2)
                        {
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "NombreSeguro", Valor = "Seguro de Vida y Seguro Desempleo" });
                        }
                        // The policyholder's name and identification are fixed text, not read from
                        // the quotation.
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "TomadorSeguro", Valor = "Banco Zenrolix Costa Rica S.A."});
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "TomadorSeguro_Identificacion", Valor = "3-101-000000"});
                        // Only the first name and first surname are used here, unlike the
                        // four-part name in the duty-of-information document.
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado", Valor = $"{cotizacion.PrimerNombre} {cotizacion.PrimerApellido}" });
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Identificacion", Valor = cotizacion.Identificacion });
                        // Neither delivery method is marked, even though the e-mail address is
                        // filled in just below.
                        SetImagenSiNo(false, "Medio_Correo", 20, 20, documento);
                        SetImagenSiNo(false, "Medio_ApartadoDireccion", 20, 20, documento);
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Email", Valor = cotizacion.Email });
                        // The general conditions and the prior information are marked as received;
                        // the other three items are marked as not received.
                        SetImagenSiNo(true, "Recibido_CondicionesGenerales", 20, 20, documento);
                        SetImagenSiNo(true, "Recibido_InformacionPrevia", 20, 20, documento);
                        SetImagenSiNo(false, "Recibido_Otros", 20, 20, documento);
                        SetImagenSiNo(false, "Recibido_CondicionesParticolares", 20, 20, documento);
                        SetImagenSiNo(false, "Recibido_ReciboPago", 20, 20, documento);
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "Entregado_NombreIntermediario", Valor = "Zenrolix Corredora de Seguros"});
                        // The identification is added a second time under another field name, so
                        // the template can show it in two places.
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Identificacion2", Valor = cotizacion.Identificacion });
                        documento.Firmas = null;
                        documento.Tablas = null;
                        documento.TablasAdicionales = new List<Tabla>();
                        entrada.Plantillas = new List<DocumentoDB>() { documento };
                        ResultadoGeneracion result = clientDoc.GenerarDocumento(entrada);
                        if (result.Resultado == true)
                        {
                            response.url = result.RutaVirtual;
                            response.path = result.RutaFisica;
                            response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        }
                        else
                        {
                            throw new Exception(result.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = "Error al generar el documento.";
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }
            return response;
        }

        /// <summary>
        /// Unlike the two endpoints above, this one reaches the customer through the loan request
        /// and its applicant rather than from the quotation's own name fields.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse ImprimirCartaDescriptivaPolizaINS(int IdCotizacion)
        {
            var response = new JsonDocumentoResponse();
            try
            {
                using (var context = new PrendarioContext())
                {
                    // Finds the loan request tied to the quotation; if several exist, the first
                    // one returned is used.
                    Solicitud sol = context.Solicitud.Where(q => q.IdCotizacion == IdCotizacion).FirstOrDefault();
                    if (sol == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "IdSolicitud no existe";
                        return response;
                    }
                    // Takes the first applicant on the request whose type is TOMADOR, CODEUDOR or
                    // ARRENDANTE; nothing orders the matches, so with more than one the choice is
                    // not fixed.
                    Solicitante solic = context.Solicitante.Where(q => q.IdSolicitud == sol.IdSolicitud && (q.IdTipoSolicitante == (int)TipoSolicitante.TOMADOR || q.IdTipoSolicitante == (int)TipoSolicitante.CODEUDOR || q.IdTipoSolicitante == (int)TipoSolicitante.ARRENDANTE )).FirstOrDefault();
                    if (solic == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "Solicitante no existe";
                        return response;
                    }
                    // The customer record comes from the applicant's IdCliente; a missing row ends
                    // the request with a warning.
                    Cliente cliente = context.Cliente.Where(q => q.IdCliente == solic.IdCliente).FirstOrDefault();
                    if (cliente == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "Cliente no existe";
                        return response;
                    }
                    using (WCFDocumentosClient clientDoc = new WCFDocumentosClient())
                    {
                        Entrada entrada = new Entrada();
                        entrada.TipoDb = TipoDB.SQLServer;
                        entrada.Formato = FormatoSalida.pdf;
                        entrada.ConnectionString = null;
                        DocumentoDB documento = new DocumentoDB();
                        documento.Ruta = getRutaPlantillasDocumentos() + "\\Carta Descriptiva INS Calidad.docx";
                        documento.NumeroCopias = 1;
                        documento.Fuente = null;
                        documento.Filtro = null;
                        documento.CamposAdicionales = new List<Campo>();
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "cedula", Valor = cliente.Identificacion });
                        // Each non-empty name part gets a leading space, so missing parts leave no
                        // double spaces but the result always starts with a space, e.g. "Ana",
                        // null, "Mora", "Soto" gives " ANA MORA SOTO" after ToUpper.
                        documento.CamposAdicionales.Add(new Campo() { Nombre = "nombre", Valor = ((string.IsNullOrEmpty(cliente.PrimerNombre) ? "" : " " + cliente.PrimerNombre) +
                                                                                 (string.IsNullOrEmpty(cliente.SegundoNombre) ? "" : " " + cliente.SegundoNombre) +
                                                                                 (string.IsNullOrEmpty(cliente.PrimerApellido) ? "" : " " + cliente.PrimerApellido) +
                                                                                 (string.IsNullOrEmpty(cliente.SegundoApellido) ? "" : " " + cliente.SegundoApellido)).ToUpper() });
                        documento.Firmas = null;
                        // This template receives no images, signatures or tables, only the
                        // identification and name fields.
                        documento.Imagenes = null;
                        documento.Tablas = null;
                        documento.TablasAdicionales = new List<Tabla>();
                        entrada.Plantillas = new List<DocumentoDB>() { documento };
                        // The same generate-then-check pattern as the other two endpoints: success
                        // fills the paths and the EXITOSO code, and failure is raised into the
                        // catch below.
                        ResultadoGeneracion result = clientDoc.GenerarDocumento(entrada);
                        if (result.Resultado == true)
                        {
                            response.url = result.RutaVirtual;
                            response.path = result.RutaFisica;
                            response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        }
                        else
                        {
                            throw new Exception(result.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = "Error al generar el documento.";
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }
            // A warning return inside the try skips this line, and the using blocks still dispose
            // the context on that path.
            return response;
        }

    }
}
