/*
 * Builds loan quote PDFs by filling a Word template through the WCF document service and returns
 * the generated file's virtual and physical paths. ImprimirCotizacion reads a stored quote, its
 * currency, its executive and the first applicant of its linked request from the Prendario
 * context, and turns them into named template fields. ImprimirCotizacionAutoNuevoColaborador takes
 * every field and a payment table from the posted body and uses one fixed template. Both endpoints
 * send a single-template Entrada asking for PDF output, turn a failed generation into an
 * exception, and report success or a generic error in JsonDocumentoResponse. The private helpers
 * turn month numbers and digits into Spanish text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;

using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using EntityData = ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using ZENVEFEN.Zenrolix.PrestamoAutos.CoreComponents;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        #region atributos propios de la clase

        /// <summary>
        /// Holds the logger identifier already wrapped by the IDLogger setter, so reading it back
        /// returns the prefixed form.
        /// </summary>
        private string _IDLogger;

        #endregion


        #region metodos privados de la clase

        /// <summary>
        /// Maps a month number to its Spanish name, so 3 gives "Marzo"; any value outside 1 to 12,
        /// such as 0 or 13, falls to the default and gives "-".
        /// </summary>
        private string getMonthName(int nMes)
        {
            string cMes = string.Empty;
            try
            {
                switch (nMes)
                {
                    case 1:
                        cMes = "Enero"; break;
                    case 2:
                        cMes = "Febrero"; break;
                    case 3:
                        cMes = "Marzo"; break;
                    case 4:
                        cMes = "Abril"; break;
                    case 5:
                        cMes = "Mayo"; break;
                    case 6:
                        cMes = "Junio"; break;
                    case 7:
                        cMes = "Julio"; break;
                    case 8:
                        cMes = "Agosto"; break;
                    case 9:
                        cMes = "Septiembre"; break;
                    case 10:
                        cMes = "Octubre"; break;
                    case 11:
                        cMes = "Noviembre"; break;
                    case 12:
                        cMes = "Diciembre"; break;
                    default:
                        cMes = "-"; break;
                }
            }
            catch (Exception e)
            {
                // Keeps the same "-" placeholder the default case uses, so callers get one
                // fallback value for any failure.
                cMes = "-";
            }

            return cMes;
        }

        /// <summary>
        /// Spells a string character by character: each character goes through getNumberNameUnits,
        /// so digits become a space plus their UNIDADES entry and all other characters are copied
        /// as they are. For "1A" the result is " " + UNIDADES[1] + "A".
        /// </summary>
        private string getNumberName(string datos)
        {
            string ret = "";
            try
            {
                foreach (char c in datos)
                {
                    ret += this.getNumberNameUnits(c.ToString());
                }
            }
            catch(Exception e)
            {
                // Any failure, including a null input that makes the foreach throw, discards the
                // partial text and returns the input unchanged; for null that means null is
                // returned.
                ret = datos;
            }
            return ret;
        }

        /// <summary>
        /// Replaces each run of consecutive digits in a text with its words from
        /// NumLetra.Convertir, upper-cased, and keeps the other characters in place. Digits are
        /// gathered in cNumeros until a character that is not numeric ends the run, and only then
        /// is the whole run converted, so "12" becomes one number and not two digits.
        /// </summary>
        private string getNumberNameInText(string datos)
        {
            string ret = "";
            string cNumeros = "";

            NumLetra letNumeroLetras = new NumLetra();

            bool ExisteNumero = false;

            try 
	        {	        
		        foreach (char c in datos)
                {
                    // IsNumeric is tested on one character at a time, so a sign or decimal
                    // separator ends a digit run rather than joining it.
                    if(GlobalAPIController.IsNumeric(c.ToString()))
                    {
                        cNumeros+=c.ToString();
                        ExisteNumero = true;
                    }
                    else
                    {
                        // A non-numeric character closes the pending run: the number is converted
                        // before the character itself is appended, which keeps the original order.
                        if(ExisteNumero)
                        {
                            ret += letNumeroLetras.Convertir(System.Convert.ToString(cNumeros), false, "", 1).ToUpper();

                            // A separating space is added only when the closing character is not
                            // already a space. For "12-A" the result is the words for 12, then "
                            // -A"; for "12 A" it is the words, then " A", with no doubled space.
                            // No space is inserted before a number, so "AB12" gives "AB" directly
                            // followed by the words.
                            if(c.ToString() != " ")
                                ret+=" ";
                            // Resetting the buffer and flag here means the next digit starts a new
                            // number instead of extending the one just written.
                            cNumeros="";
                            ExisteNumero = false;
                        }
                        ret+=c.ToString();                        
                    }
                }
                // A run that reaches the end of the text has no closing character to trigger
                // conversion, so it is converted here; without this, "Plazo 36" would lose its
                // number.
                if (ExisteNumero)
                    ret += letNumeroLetras.Convertir(System.Convert.ToString(cNumeros), false, "", 1).ToUpper();
		    }
	        catch (Exception)
	        {
		        // On any exception, including from Convertir or a null input, the whole original
		        // text is returned and partial output is dropped.
		        ret = datos;
	        }
            return ret;
        }
       

        /// <summary>
        /// Converts one character's text: when IsNumeric accepts it, it is parsed and used as an
        /// index into UNIDADES, and the entry is returned with a leading space so that consecutive
        /// digits read as separate words. Anything else is returned unchanged.
        /// </summary>
        private string getNumberNameUnits(string datos)
        {
            string ret = null;
            try
            {
                if (GlobalAPIController.IsNumeric(datos))
                {
                    int unidad = int.Parse(datos);
                    ret = " " + UNIDADES[unidad];
                }
                else
                {
                    ret = datos;
                }
            }
            catch (Exception e)
            {
                // If parsing fails or the parsed value is outside UNIDADES, the input comes back
                // as given rather than the error propagating.
                ret = datos;
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// The setter stores the value inside "INCIDENT {0}|", so setting "42" reads back as
        /// "INCIDENT 42|". Assigning the getter's value back wraps it again, giving "INCIDENT
        /// INCIDENT 42||".
        /// </summary>
        public string IDLogger
        {
            get { return _IDLogger; }
            set
            {
                _IDLogger = string.Format("INCIDENT {0}|", value);
            }
        }

        /// <summary>
        /// Generates the quote PDF for quote id. When no quote has that id, nothing is generated
        /// and the response is returned with only the fields its constructor sets. Database,
        /// template and service failures are all caught below, logged, and reported as ERROR.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse ImprimirCotizacion(int id, int colaborador, int tipoVehiculo)
        {
            JsonDocumentoResponse jsonDocumentoResponse = new JsonDocumentoResponse();
            try
            {
                using (var context = new EntityData.PrendarioContext())
                {
                    // Moneda and EjecutivoCotizacion are eager-loaded here because both are read
                    // after the query and used for the moneda and executive fields.
                    var entityCot = context.Cotizacion.Include("Moneda").Include("EjecutivoCotizacion").Where(q => q.IdCotizacion == id).FirstOrDefault();
                    if (entityCot != null)
                    {

                        string strRutaPlantilla = getRutaPlantillasDocumentos();
                        string strNombrePlantilla = string.Empty;

                        #region Nombre Plantilla

                        // The template comes from the stored quote's EsColaborador and
                        // IdTipoVehiculo, where 0 selects the used-vehicle templates and 1 the
                        // new-vehicle ones. Any other IdTipoVehiculo leaves the name empty, so the
                        // path built below ends in the folder separator.
                        if (entityCot.EsColaborador == false && entityCot.IdTipoVehiculo == 0)
                            strNombrePlantilla = "Cotizador Auto Usado.docx";
                        else if (entityCot.EsColaborador == false && entityCot.IdTipoVehiculo == 1)
                            strNombrePlantilla = "Cotizador Auto Nuevo.docx";
                        else if (entityCot.EsColaborador == true && entityCot.IdTipoVehiculo == 0)
                            strNombrePlantilla = "Cotizador Auto Usado Colaborador.docx";
                        else if (entityCot.EsColaborador == true && entityCot.IdTipoVehiculo == 1)
                            strNombrePlantilla = "Cotizador Auto Nuevo Colaborador.docx";

                        #endregion

                        using (WCFDocumentosClient wcf = new WCFDocumentosClient())
                        {
                            Entrada entrada = new Entrada();
                            // ConnectionString, Fuente and Filtro are left null, so the request
                            // carries its data only in the CamposAdicionales list built below.
                            entrada.TipoDb = TipoDB.SQLServer;

                            entrada.Formato = FormatoSalida.pdf;
                            entrada.ConnectionString = null;

                            DocumentoDB documento = new DocumentoDB();
                            // The path is the configured template folder, a backslash and the file
                            // name, for example the folder followed by "\Cotizador Auto
                            // Nuevo.docx".
                            documento.Ruta = string.Format("{0}\\{1}", strRutaPlantilla, strNombrePlantilla);

                            documento.NumeroCopias = 1;
                            documento.Fuente = null;
                            documento.Filtro = null;

                            documento.CamposAdicionales = new List<Campo>();
                            string dia = string.Empty;
                            // The date field defaults to an empty string and, when set, is written
                            // as day/month/four-digit year with two-digit day and month.
                            if(entityCot.FeCotiza!= null)
                            dia = entityCot.FeCotiza.ToString("dd/MM/yyyy");
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "fecha", Valor = dia });
                            // Numeric values pass through Convert.ToString, which formats with the
                            // current thread culture, so the decimal separator in the document
                            // follows the server's culture settings.
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "valor_vehiculo", Valor = System.Convert.ToString(entityCot.ValorVehiculo) });
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "ingreso_requerido_colones", Valor = System.Convert.ToString(entityCot.IngresoMinReqCol) });
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "ingreso_requerido_dolares", Valor = System.Convert.ToString(entityCot.IngresoMInReqDol) });
                            // The percent sign is appended to the raw stored value: a PorcComision
                            // of 3.5 prints as "3.5%" under a culture using a point for decimals.
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "comision", Valor = System.Convert.ToString(entityCot.PorcComision) + "%" });
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "monto_credito", Valor = System.Convert.ToString(entityCot.MontoPrestamo) });
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "prima", Valor = System.Convert.ToString(entityCot.MontoPrima) });
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "valor_vehiculo", Valor = System.Convert.ToString(entityCot.ValorVehiculo) });
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "plazo_meses", Valor = System.Convert.ToString(entityCot.PeriodoMesesCredito) });

                            // Currency and executive fields are added only when the related rows
                            // loaded, so the template receives no value for these names when they
                            // are missing.
                            if (entityCot.Moneda != null)
                            documento.CamposAdicionales.Add(new Campo() { Nombre = "moneda", Valor = entityCot.Moneda.Descripcion });

                            if (entityCot.EjecutivoCotizacion != null)
                            {
                                documento.CamposAdicionales.Add(new Campo() { Nombre = "ejecutivo", Valor = entityCot.EjecutivoCotizacion.NombreEjecutivo });
                                documento.CamposAdicionales.Add(new Campo() { Nombre = "correo_ejecutivo", Valor = entityCot.EjecutivoCotizacion.Email });
                                documento.CamposAdicionales.Add(new Campo() { Nombre = "telefono", Valor = entityCot.EjecutivoCotizacion.Telefono });
                            }

                            if (entityCot.SegurosCotizacion != null)
                            {
                            }

                            // The client data lives on the request created from this quote, found
                            // by IdCotizacion; the include path loads applicants, their clients
                            // and phone numbers in the same query. Without a request, only the
                            // quote fields above are sent.
                            var entityReal = context.Solicitud.Include("Solicitante.Cliente.TelefonoCliente").Where(q => q.IdCotizacion == id).FirstOrDefault();
                            if (entityReal != null)    
                            {
                                // The first applicant in the collection is the one whose identity
                                // and phones are printed.
                                var entityTit = entityReal.Solicitante.FirstOrDefault();
                                if (entityTit != null)
                                {
                                    if (entityTit.Cliente != null)
                                    {
                                        documento.CamposAdicionales.Add(new Campo() { Nombre = "numero_cedula", Valor = entityTit.Cliente.Identificacion });
                                        // The four name parts are joined with single spaces, so a
                                        // missing middle name leaves two spaces in a row.
                                        documento.CamposAdicionales.Add(new Campo() { Nombre = "nombre_cliente", Valor = string.Format("{0} {1} {2} {3}",entityTit.Cliente.PrimerNombre,entityTit.Cliente.SegundoNombre,entityTit.Cliente.PrimerApellido,entityTit.Cliente.SegundoApellido) });
                                        if (entityTit.Cliente.TelefonoCliente != null)
                                        {
									        string telefonos = string.Empty;
									        foreach(var telfonocliente in entityTit.Cliente.TelefonoCliente)
									        {
										        // The first phone is written bare and each later one
										        // is prefixed with ";", so phones A, B and C become
										        // "A;B;C". The position is found by rebuilding the
										        // list and calling IndexOf on each pass.
										        if (entityTit.Cliente.TelefonoCliente.ToList().IndexOf(telfonocliente) == 0)
                                            telefonos += telfonocliente.Telefono;
										        else
											        telefonos += string.Format(";{0}",telfonocliente.Telefono);
									        }
									        documento.CamposAdicionales.Add(new Campo(){Nombre = "telefonos", Valor = telefonos});
                                        }
                                    }
                                }
                            }

                            documento.Firmas = null;
                            documento.Imagenes = null;
                            documento.Tablas = null;

                            // Only one template is sent per request, so the service returns a
                            // single generated file.
                            entrada.Plantillas = new List<DocumentoDB>() { documento };

                            ResultadoGeneracion resultado = wcf.GenerarDocumento(entrada);

                            // A failed generation is rethrown with the service's error text so
                            // that it reaches the same catch, log and ERROR response as any other
                            // failure.
                            if (resultado.Resultado)
                            {
                                jsonDocumentoResponse.url = resultado.RutaVirtual;
                                jsonDocumentoResponse.path = resultado.RutaFisica;
                                jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                            }
                            else
                                throw new Exception(resultado.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception details go only to the log; the caller gets the fixed description
                // below.
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
                jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                jsonDocumentoResponse.DescripcionRespuesta = "Error al generar el documento.";
            }

            return jsonDocumentoResponse;
        }

        /// <summary>
        /// Generates the new-vehicle employee quote from values supplied entirely in the request
        /// body, with no database lookup, so the caller must send every field already formatted as
        /// text. A null body or a null tabla_pagos throws inside the try and is returned as ERROR.
        /// </summary>
        [HttpPost]
        public JsonDocumentoResponse ImprimirCotizacionAutoNuevoColaborador(PlantillaCotizacionAutoNuevoColaborador entrada)
        {
            
            #region [Inicio] Generar PDF con Plantilla WCF Documentos

            JsonDocumentoResponse jsonDocumentoResponse = new JsonDocumentoResponse();
            try
            {
                using (WCFDocumentosClient wcf = new WCFDocumentosClient())
                {
                    WCFDocumentos.Entrada entradaPDF = new WCFDocumentos.Entrada();
                    entradaPDF.TipoDb = WCFDocumentos.TipoDB.SQLServer;

                    entradaPDF.Formato = WCFDocumentos.FormatoSalida.pdf;
                    entradaPDF.ConnectionString = null;

                    WCFDocumentos.DocumentoDB documento = new WCFDocumentos.DocumentoDB();
                    // The template is fixed here regardless of the posted data, unlike
                    // ImprimirCotizacion, which chooses among four templates.
                    documento.Ruta = getRutaPlantillasDocumentos() + "\\Cotizador Auto Nuevo Colaborador.docx";

                    documento.NumeroCopias = 1;
                    documento.Fuente = null;
                    documento.Filtro = null;

                    documento.CamposAdicionales = new List<WCFDocumentos.Campo>();
                    // Each posted property is copied into the template field with the same name,
                    // so the document shows exactly the text the client sent.
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "comision", Valor = entrada.comision });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "condiciones_credito", Valor = entrada.condiciones_credito });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "correo_ejecutivo", Valor = entrada.correo_ejecutivo });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "desglose_cuota_1", Valor = entrada.desglose_cuota_1 });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "desglose_cuota_2", Valor = entrada.desglose_cuota_2 });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "desglose_cuota_seguro_vehiculo_1", Valor = entrada.desglose_cuota_seguro_vehiculo_1 });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "desglose_cuota_seguro_vehiculo_2", Valor = entrada.desglose_cuota_seguro_vehiculo_2 });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "desglose_cuota_total_1", Valor = entrada.desglose_cuota_total_1 });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "desglose_cuota_total_2", Valor = entrada.desglose_cuota_total_2 });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "detalles_deducciones_comision", Valor = entrada.detalles_deducciones_comision });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "detalles_deducciones_desembolso_neto", Valor = entrada.detalles_deducciones_desembolso_neto });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "detalles_deducciones_monto_credito", Valor = entrada.detalles_deducciones_monto_credito });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "detalles_deducciones_seguro_desempleo", Valor = entrada.detalles_deducciones_seguro_desempleo });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "detalles_deducciones_seguro_vehiculo", Valor = entrada.detalles_deducciones_seguro_vehiculo });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "ejecutivo", Valor = entrada.ejecutivo });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "fecha", Valor = entrada.fecha });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "ingreso_requerido_colones", Valor = entrada.ingreso_requerido_colones });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "ingreso_requerido_dolares", Valor = entrada.ingreso_requerido_dolares });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "moneda", Valor = entrada.moneda });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "monto_credito", Valor = entrada.monto_credito });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "nombre_cliente", Valor = entrada.nombre_cliente });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "numero_cedula", Valor = entrada.numero_cedula });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "plazo_meses", Valor = entrada.plazo_meses });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "poliza_adicionales_desempleo", Valor = entrada.poliza_adicionales_desempleo });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "poliza_adicionales_vida", Valor = entrada.poliza_adicionales_vida });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "prima", Valor = entrada.prima });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "prima_minima", Valor = entrada.prima_minima });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "telefono", Valor = entrada.telefono });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "telefonos", Valor = entrada.telefonos });
                    documento.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "valor_vehiculo", Valor = entrada.valor_vehiculo });

                    documento.Firmas = null;
                    documento.Imagenes = null;
                    documento.Tablas = null;
                    // Besides the single-value fields, this request carries one additional table;
                    // Tablas stays null and the table goes into TablasAdicionales.
                    documento.TablasAdicionales = new List<WCFDocumentos.Tabla>();

                    WCFDocumentos.Tabla tablapagos = new WCFDocumentos.Tabla();
                    // Puntero names the place in the template where the rows are written, so it
                    // must match the marker used in the template file.
                    tablapagos.Puntero = "tabla_pagos";
                    tablapagos.FilasResultado = new List<WCFDocumentos.FilaResultado>();

                    // Each payment row becomes one table row with six unnamed columns. Because
                    // columns carry only a value, their order (period, opening balance, principal,
                    // monthly interest, installment, closing balance) must match the column order
                    // in the template. An empty tabla_pagos produces a table with no rows.
                    foreach (var fila in entrada.tabla_pagos)
                    {
                        WCFDocumentos.FilaResultado filaDocumentoPago = new WCFDocumentos.FilaResultado();
                        filaDocumentoPago.Columnas = new List<WCFDocumentos.ColumnaResultado>();
                        filaDocumentoPago.Columnas.Add(new WCFDocumentos.ColumnaResultado() { Valor = fila.Periodo });
                        filaDocumentoPago.Columnas.Add(new WCFDocumentos.ColumnaResultado() { Valor = fila.SaldoInicial });
                        filaDocumentoPago.Columnas.Add(new WCFDocumentos.ColumnaResultado() { Valor = fila.Capital });
                        filaDocumentoPago.Columnas.Add(new WCFDocumentos.ColumnaResultado() { Valor = fila.InteresMensual });
                        filaDocumentoPago.Columnas.Add(new WCFDocumentos.ColumnaResultado() { Valor = fila.Mensualidad });
                        filaDocumentoPago.Columnas.Add(new WCFDocumentos.ColumnaResultado() { Valor = fila.SaldoFinal });

                        tablapagos.FilasResultado.Add(filaDocumentoPago);
                    }
                    
                    documento.TablasAdicionales.Add(tablapagos);

                    entradaPDF.Plantillas = new List<WCFDocumentos.DocumentoDB>() { documento };

                    // The service call happens only after every field and row has been added,
                    // because the complete Entrada is sent in a single request.
                    WCFDocumentos.ResultadoGeneracion resultadoCotizacionPDF = wcf.GenerarDocumento(entradaPDF);

                    // On success the virtual path is returned as url and the physical path as
                    // path; a failure is rethrown with the service's error text and handled in the
                    // catch below.
                    if (resultadoCotizacionPDF.Resultado)
                    {
                        jsonDocumentoResponse.url = resultadoCotizacionPDF.RutaVirtual;
                        jsonDocumentoResponse.path = resultadoCotizacionPDF.RutaFisica;
                        jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    else
                        throw new Exception(resultadoCotizacionPDF.Error);
                }
            }
            catch (Exception e)
            {
                // Failures are reported with the same code and message as ImprimirCotizacion, so
                // callers handle both endpoints alike; the detail goes only to the log.
                jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                jsonDocumentoResponse.DescripcionRespuesta = "Error al generar el documento.";
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", e);
            }
	        #endregion [Fin] Generar PDF con Plantilla WCF Documentos

            return jsonDocumentoResponse;
        }
    }
}
