/*
 * Builds a PDF authorization document for one loan request by loading its linked records from
 * PrendarioContext and sending a Word template with filled-in fields to the WCFDocumentos service.
 * The lookups run in a fixed chain (request, quote, applicant, client, vehicle brand, collateral),
 * each keyed on values from an earlier row. The first missing record ends the call with an
 * ADVERTENCIA response and a message naming that record. On success the response carries the
 * virtual and physical paths of the generated file. Any exception, including a failure reported by
 * the service, becomes an ERROR response and is written to the log along with its inner
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using System.Data.SqlClient;
using System.Data.Entity.Core.Objects;
using System.Data;
using System.Globalization;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        [HttpGet]
        public JsonDocumentoResponse ImprimirAutorizacionExclusionFlotillaINS(int IdSolicitud)
        {
            // This response is filled in along every path and returned whether the call succeeds,
            // stops early or fails.
            JsonDocumentoResponse jsonDocumento = new JsonDocumentoResponse();

            try
            {
                // Read once, so the year, day and month fields all come from the same moment even
                // if the call crosses midnight.
                var fechaActual = DateTime.Now; ;

                Cliente cli;
                MarcaVehiculo mv;
                Garantia garantia;

                using (var penta = new PrendarioContext())
                {
                    // FirstOrDefault yields null when no row matches, and that null drives the
                    // early return below.
                    var solicitud = penta.Solicitud.Where(q => q.IdSolicitud == IdSolicitud).FirstOrDefault();
                    if (solicitud == null)
                    {
                        jsonDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumento.DescripcionRespuesta = "IdSolicitud no existe";
                        return jsonDocumento;
                    }

                    // The quote is reached through the request's IdCotizacion, so the request must
                    // be found first.
                    var cotizacion = penta.Cotizacion.Where(q => q.IdCotizacion == solicitud.IdCotizacion).FirstOrDefault();
                    if (cotizacion == null)
                    {
                        jsonDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumento.DescripcionRespuesta = "Cotizacion no existe";
                        return jsonDocumento;
                    }


                    // Only applicants with IdTipoSolicitante 5, 6 or 7 qualify. If several match,
                    // the first row the query returns is used.
                    var soli = penta.Solicitante.Where(q => q.IdSolicitud == solicitud.IdSolicitud && (q.IdTipoSolicitante == 5 || q.IdTipoSolicitante == 6 || q.IdTipoSolicitante == 7)).FirstOrDefault();
                    if (soli == null)
                    {
                        jsonDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumento.DescripcionRespuesta = "Solicitante no existe";
                        return jsonDocumento;
                    }


                    // The client row is only checked for existence. The identification and name
                    // written into the document come from the quote.
                    cli = penta.Cliente.Where(q => q.IdCliente == soli.IdCliente).FirstOrDefault();
                    if (cli == null)
                    {
                        jsonDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumento.DescripcionRespuesta = "Cliente no existe";
                        return jsonDocumento;
                    }

                    mv = penta.MarcaVehiculo.Where(q => q.IdMarcaVehiculo == cotizacion.IdMarcaVehiculo).FirstOrDefault();
                    if (mv == null)
                    {
                        jsonDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumento.DescripcionRespuesta = "MarcaVehiculo no existe";
                        return jsonDocumento;
                    }

                    // Matched on the method argument. It supplies the chassis, engine and plate
                    // fields.
                    garantia = penta.Garantia.Where(t => t.IdSolicitud == IdSolicitud).FirstOrDefault();
                    if (garantia == null)
                    {
                        jsonDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumento.DescripcionRespuesta = "Garantia no existe";
                        return jsonDocumento;
                    }

                    // The using block disposes the service client once generation finishes or
                    // throws.
                    using (WCFDocumentosClient cliente = new WCFDocumentosClient())
                    {
                        Entrada entrada = new Entrada();
                        entrada.TipoDb = TipoDB.SQLServer;
                        entrada.Formato = FormatoSalida.pdf;
                        entrada.ConnectionString = null;
                        DocumentoDB plantilla1 = new DocumentoDB();
                        // The file name is appended to the folder from getRutaPlantillasDocumentos
                        // with a backslash separator.
                        plantilla1.Ruta = getRutaPlantillasDocumentos() + "\\Autorización Exclusión Flotilla.docx";
                        plantilla1.NumeroCopias = 1;
                        plantilla1.Fuente = null;
                        plantilla1.Filtro = null;
                        plantilla1.CamposAdicionales = new List<Campo>();
                        // Year and day are plain integer strings, so the 5th is written as "5",
                        // not "05".
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "Año", Valor = fechaActual.Year.ToString() });
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "Dia", Valor = fechaActual.Day.ToString() });

                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "IdCliente", Valor = cotizacion.Identificacion });
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "MarcaVehiculo", Valor = mv.Descripcion });
                        // The month name follows the server thread's current culture. Month 3
                        // gives "March" under en-US and "marzo" under es-CR.
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "Meses", Valor = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(fechaActual.Month) });
                        // Each non-empty name part gets a leading space, so the result starts with
                        // a space. For example, "Ana", null, "Mora", "Solís" gives " Ana Mora
                        // Solís".
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "NomCliente", Valor = (String.IsNullOrEmpty(cotizacion.PrimerNombre) ? "" : " " + cotizacion.PrimerNombre) + (String.IsNullOrEmpty(cotizacion.SegundoNombre) ? "" : " " + cotizacion.SegundoNombre) + (String.IsNullOrEmpty(cotizacion.PrimerApellido) ? "" : " " + cotizacion.PrimerApellido) + (String.IsNullOrEmpty(cotizacion.SegundoApellido) ? "" : " " + cotizacion.SegundoApellido) });
                        // This value and NumFlotilla are fixed literals, not read from any record.
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "NomSeguro", Valor = "INS Calidad" });
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "NumChasis", Valor = garantia.Chasis });
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "NumFlotilla", Valor = "0112ICG 04" });
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "NumMotor", Valor = garantia.Motor });
                        plantilla1.CamposAdicionales.Add(new Campo { Nombre = "NumPlaca", Valor = garantia.Placa });
                        plantilla1.Firmas = null;
                        plantilla1.Imagenes = null;
                        plantilla1.Tablas = null;
                        plantilla1.TablasAdicionales = new List<Tabla>();
                        entrada.Plantillas = new List<DocumentoDB>();
                        entrada.Plantillas.Add(plantilla1);

                        // A blocking call. The template list holds only plantilla1, so the service
                        // renders one document.
                        ResultadoGeneracion resultadoClt = cliente.GenerarDocumento(entrada);

                        if (resultadoClt.Resultado)
                        {
                            jsonDocumento.url = resultadoClt.RutaVirtual;
                            jsonDocumento.path = resultadoClt.RutaFisica;
                            jsonDocumento.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        }
                        else
                        {
                            // The service's failure is rethrown so it reaches the same catch,
                            // response code and logging as any other error.
                            throw new Exception(resultadoClt.Error);
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // The caller only gets this generic text. The details go to the log.
                jsonDocumento.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                jsonDocumento.DescripcionRespuesta = "Error al generar el documento.";

                // Each inner exception is logged from the outermost inward, then the outer stack
                // trace, then the outer exception itself.
                Exception ex2 = ex.InnerException;
                while (ex2 != null)
                {
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex2);
                    ex2 = ex2.InnerException;
                }
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex.StackTrace);
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }

            // Reached after success or after the catch. The ADVERTENCIA cases have already
            // returned inside the context block.
            return jsonDocumento;
        }
    }
}
