/*
 * Builds and sends a request for a used-car quote PDF. Each scalar property of the incoming model
 * becomes a named merge field, and each payment-schedule row becomes a six-column row in a
 * "tabla_pagos" table. The request goes to the document WCF service, which returns the virtual and
 * physical paths of the file. A service-side failure is turned into an exception, so one catch
 * block sets the error code and writes the log. A second method reads the analyst decision for a
 * request from the Prendario database, returning 0 when no row exists and -1 on any exception.
 */
using NLog;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Ultimus.Interfaces;
using Ultimus.Utilitarios;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        [HttpPost]
        public JsonDocumentoResponse ImprimirCotizacionAutoUsado(PlantillaCotizacionAutoUsado entrada)
        {
            // Created before the try so that every outcome, success or failure, returns this same
            // object.
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                // The using block disposes the client after GenerarDocumento, including when the
                // result check below throws.
                using (WCFDocumentosClient wcfDocs = new WCFDocumentosClient())
                {
                    Entrada objEntrada = new Entrada();

                    objEntrada.TipoDb = TipoDB.SQLServer;
                    objEntrada.Formato = FormatoSalida.pdf;
                    // The request sends no connection string, source, filter, signatures, images
                    // or plain tables. The values reach the template only through
                    // CamposAdicionales and TablasAdicionales.
                    objEntrada.ConnectionString = null;

                    DocumentoDB Documento = new DocumentoDB();

                    // The file name is appended with its own leading backslash, so the base folder
                    // is expected without a trailing separator.
                    Documento.Ruta = this.getRutaPlantillasDocumentos() + @"\Cotizador Auto Usado.docx";
                    Documento.NumeroCopias = 1;
                    Documento.Fuente = null;
                    Documento.Filtro = null;
                    // Each Nombre string is the merge-field key inside the .docx. A Campo whose
                    // name does not match the template has no place to land.
                    Documento.CamposAdicionales = new System.Collections.Generic.List<Campo>();
                    // A null entrada throws NullReferenceException on this first dereference, and
                    // the caller gets the ERROR response.
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "condiciones_credito", Valor = entrada.condiciones_credito });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "correo_ejecutivo", Valor = entrada.correo_ejecutivo });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "desglose_cuota_seguro_vehiculo_1", Valor = entrada.desglose_cuota_seguro_vehiculo_1 });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "desglose_cuota_seguro_vehiculo_2", Valor = entrada.desglose_cuota_seguro_vehiculo_2 });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "desglose_cuota_sin_seguros_1", Valor = entrada.desglose_cuota_sin_seguros_1 });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "desglose_cuota_sin_seguros_2", Valor = entrada.desglose_cuota_sin_seguros_2 });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "desglose_cuota_total_1", Valor = entrada.desglose_cuota_total_1 });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "desglose_cuota_total_2", Valor = entrada.desglose_cuota_total_2 });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "detalles_deducciones_comision", Valor = entrada.detalles_deducciones_comision });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "detalles_deducciones_constitucion_prenda", Valor = entrada.detalles_deducciones_constitucion_prenda });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "detalles_deducciones_desembolso_neto_ap", Valor = entrada.detalles_deducciones_desembolso_neto_ap });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "detalles_deducciones_seguro_desempleo", Valor = entrada.detalles_deducciones_seguro_desempleo });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "detalles_deducciones_seguro_primer_mes", Valor = entrada.detalles_deducciones_seguro_primer_mes });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "detalles_deducciones_total_deducciones", Valor = entrada.detalles_deducciones_total_deducciones });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "detalles_deducciones_traspaso", Valor = entrada.detalles_deducciones_traspaso });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "ejecutivo", Valor = entrada.ejecutivo });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "fecha", Valor = entrada.fecha });
                    // The template fields are named ingreso_neto_* but take their values from the
                    // model's ingreso_requerido_* properties. A rename on either side must keep
                    // this pairing.
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "ingreso_neto_colones", Valor = entrada.ingreso_requerido_colones });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "ingreso_neto_dolares", Valor = entrada.ingreso_requerido_dolares });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "modelo_vehiculo", Valor = entrada.modelo_vehiculo });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "moneda", Valor = entrada.moneda });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "monto_credito", Valor = entrada.monto_credito });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "nombre_cliente", Valor = entrada.nombre_cliente });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "numero_cedula", Valor = entrada.numero_cedula });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "plazo_meses", Valor = entrada.plazo_meses });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "poliza_adicionales_desempleo", Valor = entrada.poliza_adicionales_desempleo });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "poliza_adicionales_vida", Valor = entrada.poliza_adicionales_vida });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "prima", Valor = entrada.prima });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "prima_requerida", Valor = entrada.prima_requerida });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "telefono", Valor = entrada.telefono });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "telefonos", Valor = entrada.telefonos });
                    Documento.CamposAdicionales.Add(new Campo { Nombre = "valor_vehiculo", Valor = entrada.valor_vehiculo });
                    Documento.Firmas = null;
                    Documento.Imagenes = null;
                    Documento.Tablas = null;

                    Documento.TablasAdicionales = new System.Collections.Generic.List<Tabla>();

                    Tabla tablaAdic = new Tabla();
                    // Puntero names the table anchor in the template that these rows are written
                    // into.
                    tablaAdic.Puntero = "tabla_pagos";
                    tablaAdic.FilasResultado = new System.Collections.Generic.List<FilaResultado>();

                    // An empty tabla_pagos produces a table with no rows. A null one throws inside
                    // the try and ends as an ERROR response.
                    foreach(PlantillaCotizacionAutoUsadoTablaPagos registro in entrada.tabla_pagos)
                    {
                        FilaResultado fila = new FilaResultado();
                        fila.Columnas = new System.Collections.Generic.List<ColumnaResultado>();
                        // Columns carry no names, only position. The order Periodo, SaldoInicial,
                        // Capital, InteresMensual, Mensualidad, SaldoFinal must match the
                        // template's column order, or values shift into the wrong columns.
                        fila.Columnas.Add(new ColumnaResultado { Valor = registro.Periodo });
                        fila.Columnas.Add(new ColumnaResultado { Valor = registro.SaldoInicial });
                        fila.Columnas.Add(new ColumnaResultado { Valor = registro.Capital });
                        fila.Columnas.Add(new ColumnaResultado { Valor = registro.InteresMensual });
                        fila.Columnas.Add(new ColumnaResultado { Valor = registro.Mensualidad });
                        fila.Columnas.Add(new ColumnaResultado { Valor = registro.SaldoFinal });
                        tablaAdic.FilasResultado.Add(fila);
                    }

                    Documento.TablasAdicionales.Add(tablaAdic);
                    // Exactly one template, with its one additional table, is sent per call.
                    objEntrada.Plantillas = new System.Collections.Generic.List<DocumentoDB>() { Documento };
                    
                    ResultadoGeneracion resultado;

                    resultado = wcfDocs.GenerarDocumento(objEntrada);

                    // A false Resultado is rethrown with the service's Error text, so it takes the
                    // same logging and ERROR path as a transport or mapping exception.
                    if (resultado.Resultado)
                    {
                        response.url = resultado.RutaVirtual;
                        response.path = resultado.RutaFisica;

                        // The code is sent as the enum member's name, for example "EXITOSO", not
                        // as its numeric value.
                        response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    else
                    {
                        throw new Exception(resultado.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                // The caller gets a generic description in DescripcionRespuesta and the full
                // exception text goes to the log; url and path stay unset on every error path.
                response.DescripcionRespuesta = "Error al generar el documento.";
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }
            return response;
        }

        /// <summary>
        /// Returns the IdDecision of the DatosAprobacion row for IdSolicitud. The result is 0 when
        /// no row matches and -1 when any exception occurs, so callers must tell "no decision yet"
        /// apart from failure.
        /// </summary>
        public int ObtenerDecisionAnalista(int IdSolicitud) {

            int Devolver = 0;
            DatosAprobacion objDatosAprobacion;

            try
            {
                using (PrendarioContext Foo = new PrendarioContext())
                {
                    // No ordering is applied, so when several rows share the IdSolicitud, the row
                    // used is whichever the query returns first.
                    objDatosAprobacion = Foo.DatosAprobacion.Where(a => a.IdSolicitud == IdSolicitud).FirstOrDefault();

                    // IdDecision is nullable. A matching row whose IdDecision is null makes .Value
                    // throw InvalidOperationException, and the result becomes -1 rather than 0.
                    if (objDatosAprobacion != null) Devolver = objDatosAprobacion.IdDecision.Value;
                }
            }
            catch (Exception ex) {

                // -1 is the failure marker. The exception is only logged, not rethrown, so the
                // caller sees nothing but this value.
                Devolver = -1;
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }

            return Devolver;
                
        }


    }
}
