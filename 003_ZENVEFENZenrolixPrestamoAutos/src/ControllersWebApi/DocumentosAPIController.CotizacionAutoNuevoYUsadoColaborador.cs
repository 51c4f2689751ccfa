/*
 * Two Web API POST actions turn a car-loan quote request into a PDF. Each copies the request's
 * fields into one request for the WCFDocumentos service and returns where the generated file can
 * be found. Each action builds one Entrada holding a single DocumentoDB template: a fixed .docx
 * file under the folder from getRutaPlantillasDocumentos, a list of named Campo values read from
 * the request, and one extra table tagged tabla_pagos with a row per payment. GenerarDocumento is
 * called once inside a using block, and its virtual and physical paths are copied into a
 * JsonDocumentoResponse. Any exception inside the try, including a service failure rethrown as an
 * Exception, marks the response ERROR and is logged.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using Newtonsoft.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        #region Endpoints
        /// <summary>
        /// Endpoint para imprimir la cotizacion
        /// </summary>
        /// <param name="entrada"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonDocumentoResponse ImprimirCotizacionAutoNuevo(PlantillaCotizacionAutoNuevo entrada)
        {
            // Created before the try so that one object is returned on both the success and the
            // error path. url and path keep their default values unless the success branch further
            // down runs.
            JsonDocumentoResponse respuesta = new JsonDocumentoResponse();

            // Everything that can fail sits inside this try: reading entrada, building the
            // request, the service call and disposing the client. So a null entrada or a null
            // entrada.tabla_pagos raises a NullReferenceException that becomes an ERROR response
            // instead of leaving the action.
            try
            {
                //Hace la llamada al WCF de generar documento.
                using (WCFDocumentos.WCFDocumentosClient wcf = new WCFDocumentos.WCFDocumentosClient())
                {
                   
                   // Request envelope. The database kind is SQL Server, the output format is PDF
                   // and ConnectionString stays null. Fuente and Filtro on the template are null
                   // as well, so every value this request passes travels in CamposAdicionales and
                   // TablasAdicionales.
                   WCFDocumentos.Entrada entradaWCFDocumentosGen = new WCFDocumentos.Entrada();
                    entradaWCFDocumentosGen.TipoDb = WCFDocumentos.TipoDB.SQLServer;
                    entradaWCFDocumentosGen.Formato = WCFDocumentos.FormatoSalida.pdf;
                    entradaWCFDocumentosGen.ConnectionString = null;

                    WCFDocumentos.DocumentoDB parametrosPlantilla = new DocumentoDB();
                    // The template path is the configured folder, then a backslash, then the fixed
                    // file name. A folder value X gives X\Cotizador Auto Nuevo.docx. The separator
                    // is always added here, so a folder value that already ends in one produces
                    // two. Renaming the template file means changing this literal.
                    parametrosPlantilla.Ruta = getRutaPlantillasDocumentos() + "\\" + "Cotizador Auto Nuevo.docx";
                    parametrosPlantilla.NumeroCopias = 1;
                    parametrosPlantilla.Fuente = null;
                    parametrosPlantilla.Filtro = null;
                    // Each Campo pairs a literal Nombre with a value copied unchanged from
                    // entrada. Nothing is validated or formatted here, so a null property is sent
                    // as a null Valor. The Nombre strings are separate from the C# property names
                    // and can differ from them, so a key must be edited as a string, not by
                    // renaming the property.
                    parametrosPlantilla.CamposAdicionales = new List<WCFDocumentos.Campo>();
                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "comision",
                        Valor = entrada.comision
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "condiciones_credito",
                        Valor = entrada.condiciones_credito
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "correo_ejecutivo",
                        Valor = entrada.correo_ejecutivo
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_1",
                        Valor = entrada.desglose_cuota_1
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_2",
                        Valor = entrada.desglose_cuota_2
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_seguro_vehiculo_1",
                        Valor = entrada.desglose_cuota_seguro_vehiculo_1
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_seguro_vehiculo_2",
                        Valor = entrada.desglose_cuota_seguro_vehiculo_2
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_seguro_vehiculo_3",
                        Valor = entrada.desglose_cuota_seguro_vehiculo_3
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_sin_seguros_1",
                        Valor = entrada.desglose_cuota_sin_seguros_1
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_sin_seguros_2",
                        Valor = entrada.desglose_cuota_sin_seguros_2
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_sin_seguros_3",
                        Valor = entrada.desglose_cuota_sin_seguros_3
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_total_1",
                        Valor = entrada.desglose_cuota_total_1
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_total_2",
                        Valor = entrada.desglose_cuota_total_2
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_total_3",
                        Valor = entrada.desglose_cuota_total_3
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_comision",
                        Valor = entrada.detalles_deducciones_comision
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_desembolso_neto",
                        Valor = entrada.detalles_deducciones_desembolso_neto
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_seguro_vehicuo",
                        Valor = entrada.detalles_deducciones_seguro_vehicuo
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_seguros_adicionales",
                        Valor = entrada.detalles_deducciones_seguros_adicionales
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_traspaso",
                        Valor = entrada.detalles_deducciones_traspaso
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "ejecutivo",
                        Valor = entrada.ejecutivo
                    });

                    // fecha is passed exactly as the caller supplied it; no date formatting
                    // happens in this action.
                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "fecha",
                        Valor = entrada.fecha
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "ingreso_requerido_colones",
                        Valor = entrada.ingreso_requerido_colones
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "ingreso_requerido_dolares",
                        Valor = entrada.ingreso_requerido_dolares
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "modalidad",
                        Valor = entrada.modalidad
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "moneda",
                        Valor = entrada.moneda
                    });

                    // This entry and the next one both read entrada.monto_credito, so the same
                    // amount is sent under two keys, detalle_monto_credito and monto_credito.
                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalle_monto_credito",
                        Valor = entrada.monto_credito
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "monto_credito",
                        Valor = entrada.monto_credito
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "nombre_cliente",
                        Valor = entrada.nombre_cliente
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "numero_cedula",
                        Valor = entrada.numero_cedula
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "plazo_meses",
                        Valor = entrada.plazo_meses
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "poliza_adicionales_desempleo",
                        Valor = entrada.poliza_adicionales_desempleo
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "poliza_adicionales_vida",
                        Valor = entrada.poliza_adicionales_vida
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "prima",
                        Valor = entrada.prima
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "prima_minima",
                        Valor = entrada.prima_minima
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "programa",
                        Valor = entrada.programa
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "telefono",
                        Valor = entrada.telefono
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "telefonos",
                        Valor = entrada.telefonos
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "valor_vehiculo",
                        Valor = entrada.valor_vehiculo
                    });

                    // Signatures, images and the plain Tablas list are left null. Only
                    // TablasAdicionales is filled, and it receives exactly one table.
                    parametrosPlantilla.Firmas = null;
                    parametrosPlantilla.Imagenes = null;
                    parametrosPlantilla.Tablas = null;
                    parametrosPlantilla.TablasAdicionales = new List<WCFDocumentos.Tabla>();

                    // The service receives the table under its Puntero string tabla_pagos. Rows
                    // are added in the same order as the elements of entrada.tabla_pagos, so the
                    // caller's order is the printed order.
                    WCFDocumentos.Tabla tablaPagos = new WCFDocumentos.Tabla();
                    tablaPagos.Puntero = "tabla_pagos";
                    tablaPagos.FilasResultado = new List<WCFDocumentos.FilaResultado>();

                    // One FilaResultado is built per element. An empty tabla_pagos still sends the
                    // table, just with zero rows. A null tabla_pagos throws here, before the
                    // service is called, and ends in the catch.
                    foreach (PlantillaCotizacionAutoNuevoTablaPagos elem in entrada.tabla_pagos)
                    {
                        WCFDocumentos.FilaResultado fila = new WCFDocumentos.FilaResultado();
                        // Cells carry only a Valor and no name, so their position in this list is
                        // all that tells them apart. The seven columns are Periodo, SaldoInicial,
                        // PorcentajeInteresMensual, InteresMensual, Capital, Mensualidad and
                        // SaldoFinal. For example, three payment periods give three rows of seven
                        // cells each. Adding or reordering a cell here shifts every cell after it
                        // by one place.
                        fila.Columnas = new List<WCFDocumentos.ColumnaResultado>();

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.Periodo
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.SaldoInicial
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.PorcentajeInteresMensual
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.InteresMensual
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.Capital
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.Mensualidad
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.SaldoFinal
                        });

                        // The row joins the table only after all seven of its cells have been
                        // added.
                        tablaPagos.FilasResultado.Add(fila);
                    }

                    // The table is attached only once the loop has filled it.
                    parametrosPlantilla.TablasAdicionales.Add(tablaPagos);

                    // Plantillas is a one-element list, so each call asks for a single document
                    // built from this one template.
                    entradaWCFDocumentosGen.Plantillas = new List<WCFDocumentos.DocumentoDB>() { parametrosPlantilla };

                    //Llama al WCF.
                    WCFDocumentos.ResultadoGeneracion resultado = wcf.GenerarDocumento(entradaWCFDocumentosGen);
                    // Only a Resultado equal to true counts as success. Otherwise the service's
                    // Error text becomes the message of a new Exception, and the catch logs that
                    // message through ex.ToString(). If GenerarDocumento returned null, reading
                    // Resultado throws a NullReferenceException that reaches the same catch.
                    if (resultado.Resultado == true)
                    {
                        //Construye la respuesta.
                        respuesta.url = resultado.RutaVirtual;
                        // RutaVirtual and RutaFisica are copied unchanged into url and path, and
                        // always together. The code is the enum member's name as text, so EXITOSO
                        // is sent as that word.
                        respuesta.path = resultado.RutaFisica;
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    else
                        throw new Exception(resultado.Error);
                }
            }
            catch (Exception ex)
            {
                // The code is the text of the ERROR enum member. Any url or path fields stay at
                // their defaults, because they are assigned only in the success branch.
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                // The caller gets a generic description in DescripcionRespuesta. The exception
                // details are not returned.
                respuesta.DescripcionRespuesta = "Error al generar el documento.";
                // The full exception text, with type, message and stack trace, is written to the log.
                UltimusLogs.Error(ex.ToString());
            }
            // Returned on both paths. Exceptions raised in the try do not leave the action, so
            // callers must check CodigoRespuesta instead of relying on an HTTP error.
            return respuesta;
        }


        /// <summary>
        /// Endpoint para imprimir la cotizacion
        /// </summary>
        /// <param name="entrada"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonDocumentoResponse ImprimirCotizacionAutoUsadoColaborador(PlantillaCotizacionAutoUsadoColaborador entrada)
        {
            // Same flow as the new-vehicle action. Only the template file, the field keys and the
            // table columns differ, so a change to the shared steps usually has to be made in both
            // methods.
            JsonDocumentoResponse respuesta = new JsonDocumentoResponse();

            // As in the first action, a null entrada or a null tabla_pagos throws inside this try
            // and comes back as an ERROR response.
            try
            {
                //Hace la llamada al WCF de generar documento.
                using (WCFDocumentos.WCFDocumentosClient wcf = new WCFDocumentos.WCFDocumentosClient())
                {

                    // Same envelope settings as the first action: SQL Server, PDF output and a
                    // null ConnectionString, with Fuente and Filtro also null on the template.
                    WCFDocumentos.Entrada entradaWCFDocumentosGen = new WCFDocumentos.Entrada();
                    entradaWCFDocumentosGen.TipoDb = WCFDocumentos.TipoDB.SQLServer;
                    entradaWCFDocumentosGen.Formato = WCFDocumentos.FormatoSalida.pdf;
                    entradaWCFDocumentosGen.ConnectionString = null;

                    WCFDocumentos.DocumentoDB parametrosPlantilla = new DocumentoDB();
                    // Same folder-plus-backslash rule as the first action. A folder value X gives
                    // X\Cotizador Auto Usado Colaborador.docx.
                    parametrosPlantilla.Ruta = getRutaPlantillasDocumentos() + "\\" + "Cotizador Auto Usado Colaborador.docx";
                    parametrosPlantilla.NumeroCopias = 1;
                    parametrosPlantilla.Fuente = null;
                    parametrosPlantilla.Filtro = null;
                    // This field list differs from the new-vehicle one. It has no comision,
                    // modalidad, programa, prima_minima, detalle_monto_credito, desglose_cuota_1
                    // or desglose_cuota_2 entries, and each desglose group stops at index 2. It
                    // adds modelo_vehiculo, prima_requerida and other detalles_deducciones keys.
                    // Values are copied unchanged, with no null checks.
                    parametrosPlantilla.CamposAdicionales = new List<WCFDocumentos.Campo>();
					
					parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "condiciones_credito",
                        Valor = entrada.condiciones_credito
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "correo_ejecutivo",
                        Valor = entrada.correo_ejecutivo
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_seguro_vehiculo_1",
                        Valor = entrada.desglose_cuota_seguro_vehiculo_1
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_seguro_vehiculo_2",
                        Valor = entrada.desglose_cuota_seguro_vehiculo_2
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_sin_seguros_1",
                        Valor = entrada.desglose_cuota_sin_seguros_1
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_sin_seguros_2",
                        Valor = entrada.desglose_cuota_sin_seguros_2
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_total_1",
                        Valor = entrada.desglose_cuota_total_1
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "desglose_cuota_total_2",
                        Valor = entrada.desglose_cuota_total_2
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_comision",
                        Valor = entrada.detalles_deducciones_comision
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_constitucion_prenda",
                        Valor = entrada.detalles_deducciones_constitucion_prenda
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_desembolso_neto_ap",
                        Valor = entrada.detalles_deducciones_desembolso_neto_ap
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_seguro_desempleo",
                        Valor = entrada.detalles_deducciones_seguro_desempleo
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_seguro_primer_mes",
                        Valor = entrada.detalles_deducciones_seguro_primer_mes
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_total_deducciones",
                        Valor = entrada.detalles_deducciones_total_deducciones
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "detalles_deducciones_traspaso",
                        Valor = entrada.detalles_deducciones_traspaso
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "ejecutivo",
                        Valor = entrada.ejecutivo
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "fecha",
                        Valor = entrada.fecha
                    });

                    // The keys ingreso_neto_colones and ingreso_neto_dolares are filled from the
                    // ingreso_requerido_colones and ingreso_requerido_dolares properties. The
                    // figure sent under each neto key is therefore the caller's ingreso_requerido
                    // value.
                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "ingreso_neto_colones",
                        Valor = entrada.ingreso_requerido_colones
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "ingreso_neto_dolares",
                        Valor = entrada.ingreso_requerido_dolares
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "modelo_vehiculo",
                        Valor = entrada.modelo_vehiculo
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "moneda",
                        Valor = entrada.moneda
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "monto_credito",
                        Valor = entrada.monto_credito
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "nombre_cliente",
                        Valor = entrada.nombre_cliente
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "numero_cedula",
                        Valor = entrada.numero_cedula
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "plazo_meses",
                        Valor = entrada.plazo_meses
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "poliza_adicionales_desempleo",
                        Valor = entrada.poliza_adicionales_desempleo
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "poliza_adicionales_vida",
                        Valor = entrada.poliza_adicionales_vida
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "prima",
                        Valor = entrada.prima
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "prima_requerida",
                        Valor = entrada.prima_requerida
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "telefono",
                        Valor = entrada.telefono
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "telefonos",
                        Valor = entrada.telefonos
                    });

                    parametrosPlantilla.CamposAdicionales.Add(new WCFDocumentos.Campo
                    {
                        Nombre = "valor_vehiculo",
                        Valor = entrada.valor_vehiculo
                    });

                    // Signatures, images and the plain Tablas list are null here too, and
                    // TablasAdicionales again receives a single table.
                    parametrosPlantilla.Firmas = null;
                    parametrosPlantilla.Imagenes = null;
                    parametrosPlantilla.Tablas = null;
                    parametrosPlantilla.TablasAdicionales = new List<WCFDocumentos.Tabla>();

                    // Same Puntero string as the new-vehicle table, tabla_pagos. The rows follow
                    // the order of entrada.tabla_pagos.
                    WCFDocumentos.Tabla tablaPagos = new WCFDocumentos.Tabla();
                    tablaPagos.Puntero = "tabla_pagos";
                    tablaPagos.FilasResultado = new List<WCFDocumentos.FilaResultado>();

                    // One row per element. An empty list sends a table with zero rows, and a null
                    // list throws into the catch before the service is called.
                    foreach (PlantillaCotizacionAutoUsadoColaboradorTablaPagos elem in entrada.tabla_pagos)
                    {
                        WCFDocumentos.FilaResultado fila = new WCFDocumentos.FilaResultado();
                        // Six positional cells in the order Periodo, SaldoInicial, Capital,
                        // InteresMensual, Mensualidad and SaldoFinal. Unlike the new-vehicle
                        // table, Capital comes before InteresMensual and there is no
                        // PorcentajeInteresMensual. For example, twelve payment periods give
                        // twelve rows of six cells each. Reordering these Add calls changes which
                        // value lands in each column position.
                        fila.Columnas = new List<WCFDocumentos.ColumnaResultado>();

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.Periodo
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.SaldoInicial
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.Capital
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.InteresMensual
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.Mensualidad
                        });

                        fila.Columnas.Add(new WCFDocumentos.ColumnaResultado
                        {
                            Valor = elem.SaldoFinal
                        });

                        // The row joins the table only after its six cells are in place.
                        tablaPagos.FilasResultado.Add(fila);
                    }

                    // The table is attached after the loop, and the template is then sent as the
                    // only entry of Plantillas.
                    parametrosPlantilla.TablasAdicionales.Add(tablaPagos);

                    entradaWCFDocumentosGen.Plantillas = new List<WCFDocumentos.DocumentoDB>() { parametrosPlantilla };

                    //Llama al WCF.
                    WCFDocumentos.ResultadoGeneracion resultado = wcf.GenerarDocumento(entradaWCFDocumentosGen);
                    // Only Resultado equal to true is success. Any other value turns the service's
                    // Error text into an exception for the catch below. A null result throws a
                    // NullReferenceException and follows the same route.
                    if (resultado.Resultado == true)
                    {
                        //Construye la respuesta.
                        respuesta.url = resultado.RutaVirtual;
                        // url and path are set together, from RutaVirtual and RutaFisica, and only
                        // on this branch.
                        respuesta.path = resultado.RutaFisica;
                        respuesta.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    else
                        throw new Exception(resultado.Error);
                }
            }
            catch (Exception ex)
            {
                // Every failure in the block is reported as ERROR. The full exception text,
                // including the stack trace, is written to the log. The caller gets a generic
                // description in DescripcionRespuesta.
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                respuesta.DescripcionRespuesta = "Error al generar el documento.";
                UltimusLogs.Error(ex.ToString());
            }
            // Returned on both paths. The caller tells success from failure only by
            // CodigoRespuesta.
            return respuesta;
        }
        #endregion
    }
}
