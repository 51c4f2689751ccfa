/*
 * Two HTTP GET actions each build a single PDF letter from a Word template for a loan request.
 * Each opens a PrendarioContext and loads the linked request, quote, applicant and client rows;
 * the first action also loads the vehicle brand and guarantee. If a record is missing, the action
 * stops with an ADVERTENCIA response that names the first one not found. Otherwise it fills a list
 * of named Campo values, picks a policy number from app settings by the quote's currency, and
 * sends one template to WCFDocumentosClient.GenerarDocumento. A successful result puts the
 * generated file's virtual and physical paths in the response, while a failed result or any
 * exception yields ERROR with the message and logs the exception chain.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using Ultimus.Utilitarios;
using TipoMoneda = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumMoneda;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        /// <summary>
        /// Takes a request id and returns EXITOSO with url and path filled in, ADVERTENCIA with a
        /// not-found description, or ERROR with an exception message. Lookup and generation
        /// failures are caught and turned into the response instead of reaching the caller.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse ImprimirCartaExclusionFlotillaMAPFRE(int IdSolicitud)
        {
            JsonDocumentoResponse jsonResponse = new JsonDocumentoResponse();

            try
            {
                // The clock is read once so that year, day and month all come from the same
                // instant. Three separate reads of DateTime.Now could mix years if a call ran
                // across midnight at year end.
                DateTime fechaActual = DateTime.Now;

                // The using block disposes the context on every exit, including the early returns
                // below.
                using (PrendarioContext db = new PrendarioContext())
                {
                    // No ordering is applied, so if several rows matched, the database decides
                    // which one FirstOrDefault takes.
                    Solicitud sol = db.Solicitud.Where(q => q.IdSolicitud == IdSolicitud).FirstOrDefault();

                    if (sol == null)
                    {
                        // Warning responses set only the code and description, leaving url and
                        // path unset for the caller to check.
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "IdSolicitud no existe";

                        return jsonResponse;
                    }

                    Cotizacion cot = db.Cotizacion.Where(q => q.IdCotizacion == sol.IdCotizacion).FirstOrDefault();

                    if (cot == null)
                    {
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "Cotizacion no existe";

                        return jsonResponse;
                    }

                    // Only applicants whose IdTipoSolicitante is 5, 6 or 7 qualify, and the first
                    // such row for the request is used.
                    Solicitante solic = db.Solicitante.Where(q => q.IdSolicitud == sol.IdSolicitud
                        && (q.IdTipoSolicitante == 5 || q.IdTipoSolicitante == 6 || q.IdTipoSolicitante == 7)).FirstOrDefault();

                    if (solic == null)
                    {
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "Solicitante no existe";

                        return jsonResponse;
                    }

                    // Here the client row only gates the response with its null check. The letter
                    // fields below read the client through solic.Cliente instead.
                    Cliente cliente = db.Cliente.Where(q => q.IdCliente == solic.IdCliente).FirstOrDefault();

                    if (cliente == null)
                    {
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "Cliente no existe";

                        return jsonResponse;
                    }

                    MarcaVehiculo marca = db.MarcaVehiculo.Where(q => q.IdMarcaVehiculo == cot.IdMarcaVehiculo).FirstOrDefault();

                    if (marca == null)
                    {
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "MarcaVehiculo no existe";

                        return jsonResponse;
                    }

                    // The guarantee is looked up by the IdSolicitud parameter and supplies the
                    // chasis, motor and placa fields.
                    Garantia gar = db.Garantia.Where(t => t.IdSolicitud == IdSolicitud).FirstOrDefault();

                    if (gar == null)
                    {
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "Garantia no existe";

                        return jsonResponse;
                    }

                    // The service client is disposed when this block ends, whether generation
                    // succeeds or throws.
                    using (WCFDocumentosClient wcfClient = new WCFDocumentosClient())
                    {
                        Entrada entrada = new Entrada();
                        entrada.TipoDb = TipoDB.SQLServer;
                        entrada.Formato = FormatoSalida.pdf;
                        entrada.ConnectionString = null;

                        DocumentoDB docu = new DocumentoDB();
                        // The template file name is appended after a backslash to the folder
                        // returned by getRutaPlantillasDocumentos.
                        docu.Ruta = getRutaPlantillasDocumentos() + "\\Autorizacion Exclusion Flotilla MAPFRE.docx";
                        docu.NumeroCopias = 1;
                        docu.Fuente = null;
                        docu.Filtro = null;
                        docu.CamposAdicionales = new List<Campo>();
                        // Day and year are written without padding, so day 5 becomes "5", not
                        // "05".
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "ano_fecha", Valor = fechaActual.Year.ToString() });
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "dia_fecha", Valor = fechaActual.Day.ToString() });
                        // The month name comes from the current thread culture, so its language
                        // follows the server's culture settings.
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "mes_fecha", Valor = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(fechaActual.Month) });
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "cedula", Valor = solic.Cliente.Identificacion });
                        // Each non-empty name part is trimmed and prefixed with a space, then the
                        // whole string is upper-cased. For example, "Ana", null, "Mora " and
                        // "Solis" give " ANA MORA SOLIS", with a leading space whenever any part
                        // exists.
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "nombre_completo", Valor = ((string.IsNullOrEmpty(solic.Cliente.PrimerNombre) ? "" : " " + solic.Cliente.PrimerNombre.Trim())
                                                                                                    + (string.IsNullOrEmpty(solic.Cliente.SegundoNombre) ? "" : " " + solic.Cliente.SegundoNombre.Trim())
                                                                                                    + (string.IsNullOrEmpty(solic.Cliente.PrimerApellido) ? "" : " " + solic.Cliente.PrimerApellido.Trim())
                                                                                                    + (string.IsNullOrEmpty(solic.Cliente.SegundoApellido) ? "" : " " + solic.Cliente.SegundoApellido.Trim()))
                                                                                                    .ToUpper()});
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "chasis", Valor = gar.Chasis });
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "marca", Valor = marca.Descripcion });
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "motor", Valor = gar.Motor });
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "placa", Valor = gar.Placa });

                        // Only Colones and Dolares set a value; any other IdMoneda leaves poliza
                        // as "". A missing app-settings key returns null, which is then passed on
                        // as the field value.
                        string poliza = "";
                        switch (cot.IdMoneda)
                        {
                            case (int)TipoMoneda.Colones:
                                poliza = ConfigurationManager.AppSettings["Seguro.PolizaColonesMAPFRE"];
                                break;
                            case (int)TipoMoneda.Dolares:
                                poliza = ConfigurationManager.AppSettings["Seguro.PolizaDolaresMAPFRE"];
                                break;
                        }
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "poliza", Valor = poliza });

                        docu.Firmas = null;
                        docu.Imagenes = null;
                        docu.Tablas = null;
                        docu.TablasAdicionales = new List<Tabla>();

                        entrada.Plantillas = new List<DocumentoDB>() { docu };

                        // The whole Entrada, holding one template and its fields, goes to the
                        // document service in a single call.
                        ResultadoGeneracion resultado = wcfClient.GenerarDocumento(entrada);

                        if (resultado.Resultado)
                        {
                            jsonResponse.url = resultado.RutaVirtual;
                            jsonResponse.path = resultado.RutaFisica;
                            jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        }
                        else{
                            // A failed generation is turned into an exception so the catch block
                            // below reports resultado.Error as DescripcionRespuesta with the ERROR
                            // code.
                            throw new Exception(resultado.Error);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                jsonResponse.DescripcionRespuesta = ex.Message;

                // Inner exceptions are logged from the outermost to the innermost, then the top
                // exception's stack trace, then the top exception itself, all under the same
                // controller tag.
                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", inner);
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex.StackTrace);
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }

            // On success DescripcionRespuesta is never assigned, so only the code, url and path
            // carry information.
            return jsonResponse;
        }

        /// <summary>
        /// Builds the descriptive policy letter for a quote id and returns the same three kinds of
        /// responses as the exclusion letter. It needs no vehicle or guarantee data.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse ImprimirCartaDescriptivaPolizaMAPFRE(int IdCotizacion)
        {
            JsonDocumentoResponse jsonResponse = new JsonDocumentoResponse();

            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    // The request is found through its IdCotizacion, so the first request that
                    // references the quote is used. The not-found message still names IdSolicitud.
                    Solicitud sol = db.Solicitud.Where(q => q.IdCotizacion == IdCotizacion).FirstOrDefault();

                    if (sol == null)
                    {
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "IdSolicitud no existe";

                        return jsonResponse;
                    }

                    // The quote is read by the parameter directly rather than through the request,
                    // and its IdMoneda later drives the policy choice.
                    Cotizacion cot = db.Cotizacion.Where(q => q.IdCotizacion == IdCotizacion).FirstOrDefault();

                    if (cot == null)
                    {
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "Cotizacion no existe";

                        return jsonResponse;
                    }

                    // The applicant rule matches the first action: types 5, 6 or 7 on the request
                    // found above.
                    Solicitante solic = db.Solicitante.Where(q => q.IdSolicitud == sol.IdSolicitud
                        && (q.IdTipoSolicitante == 5 || q.IdTipoSolicitante == 6 || q.IdTipoSolicitante == 7)).FirstOrDefault();

                    if (solic == null)
                    {
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "Solicitante no existe";

                        return jsonResponse;
                    }

                    // Unlike the first action, this client row itself supplies the cedula and name
                    // fields.
                    Cliente cliente = db.Cliente.Where(q => q.IdCliente == solic.IdCliente).FirstOrDefault();

                    if (cliente == null)
                    {
                        jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonResponse.DescripcionRespuesta = "Cliente no existe";

                        return jsonResponse;
                    }

                    using (WCFDocumentosClient wcfClient = new WCFDocumentosClient())
                    {
                        Entrada entrada = new Entrada();
                        entrada.TipoDb = TipoDB.SQLServer;
                        entrada.Formato = FormatoSalida.pdf;
                        entrada.ConnectionString = null;

                        DocumentoDB docu = new DocumentoDB();
                        // This template is a .doc file, while the exclusion letter uses .docx.
                        // Both are rendered to PDF through Formato.
                        docu.Ruta = getRutaPlantillasDocumentos() + "\\Carta Descriptiva MAPFRE.doc";
                        docu.NumeroCopias = 1;
                        docu.Fuente = null;
                        docu.Filtro = null;
                        docu.CamposAdicionales = new List<Campo>();
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "cedula", Valor = cliente.Identificacion });
                        // Name parts are joined with a leading space each but are not trimmed. For
                        // example, "Ana", "", "Mora " and "Solis" give " ANA MORA  SOLIS", keeping
                        // the stored trailing space.
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "nombre", Valor = ((string.IsNullOrEmpty(cliente.PrimerNombre) ? "" : " " + cliente.PrimerNombre)
                                                                                                            + (string.IsNullOrEmpty(cliente.SegundoNombre) ? "" : " " + cliente.SegundoNombre)
                                                                                                            + (string.IsNullOrEmpty(cliente.PrimerApellido) ? "" : " " + cliente.PrimerApellido)
                                                                                                            + (string.IsNullOrEmpty(cliente.SegundoApellido) ? "" : " " + cliente.SegundoApellido))
                                                                                                            .ToUpper()});

                        string poliza = "";
                        switch (cot.IdMoneda)
                        {
                            case (int)TipoMoneda.Colones:
                                poliza = ConfigurationManager.AppSettings["Seguro.PolizaColonesMAPFRE"];
                                break;
                            case (int)TipoMoneda.Dolares:
                                poliza = ConfigurationManager.AppSettings["Seguro.PolizaDolaresMAPFRE"];
                                break;
                        }
                        // The same currency-based policy value as in the first action is sent here
                        // under the field name "numeracion" instead of "poliza".
                        docu.CamposAdicionales.Add(new Campo() { Nombre = "numeracion", Valor = poliza });

                        docu.Firmas = null;
                        docu.Imagenes = null;
                        docu.Tablas = null;
                        docu.TablasAdicionales = new List<Tabla>();

                        entrada.Plantillas = new List<DocumentoDB>() { docu };

                        // As above, the one-template request is sent in a single service call, and
                        // its Resultado flag decides between filling the paths and throwing.
                        ResultadoGeneracion resultado = wcfClient.GenerarDocumento(entrada);

                        if (resultado.Resultado)
                        {
                            jsonResponse.url = resultado.RutaVirtual;
                            jsonResponse.path = resultado.RutaFisica;
                            jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        }
                        else
                        {
                            throw new Exception(resultado.Error);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                jsonResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                jsonResponse.DescripcionRespuesta = ex.Message;

                // Logging follows the same order as the first action, so both letters write
                // identical entries under the same tag.
                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", inner);
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex.StackTrace);
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }

            // Reached after success or after the catch has set ERROR. The early warning returns
            // leave the method before this line.
            return jsonResponse;
        }
    }
}
