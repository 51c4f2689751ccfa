/*
 * Builds a PDF approval letter for a loan application and returns where it was stored. It first
 * checks the analyst decision, then reads the application's quotation, main client, formalization
 * conditions, guarantee, rate conditions and financed insurance from PrendarioContext. From these
 * it works out the monthly payment without insurance and the amount paid out to the agency. It
 * fills the named fields of a Word template and sends them to the WCF document service. The
 * JsonDocumentoResponse carries the URL and physical path on success, a warning when the decision
 * is not approval, and an error code whenever any step throws.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        /*
          PARÁMETROS PARA GENERAR LOS DOCUMENTOS SOLICITADOS
         */

        #region "CARTA DE APROBACIÓN"

        [HttpGet]
        public JsonDocumentoResponse ImprimirCartaAprobacion(int IdSolicitud)
        {
            // One response instance is shared by every exit path (warning, success, catch and a
            // missing quotation), so each path only sets the members it needs.
            JsonDocumentoResponse JsonDocumentoResponse = new JsonDocumentoResponse();
            try
            {
                // Only decision type 1 lets the letter be produced; any other value returns
                // ADVERTENCIA before a database context is opened.
                int tipoDecisionAnalista = ObtenerDecisionAnalista(IdSolicitud);
                if (tipoDecisionAnalista != 1)
                {
                    JsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    JsonDocumentoResponse.DescripcionRespuesta = "No se puede generar el documento ya que la decisión del analista no es la de aprobar el crédito.";
                    return JsonDocumentoResponse;
                }

                // The context stays open around the WCF call as well, so every loaded entity and
                // navigation property is still reachable while the template fields are filled.
                using (var db = new PrendarioContext())
                {
                    // The navigation properties read later are loaded in the same query. First
                    // throws when no Solicitud has this id, and the catch turns that into an ERROR
                    // response.
                    Cotizacion cotizacion = db.Solicitud
                                            .Include("Cotizacion")
                                            .Include("Cotizacion.TipoVehiculo")
                                            .Include("Cotizacion.MarcaVehiculo")
                                            .Include("Cotizacion.EjecutivoCotizacion")
                                            .Include("Cotizacion.AgenciaVehiculo")
                                            .Include("Cotizacion.EstiloVehiculo")
                                            .Include("Cotizacion.Moneda")
                                            .Include("Cotizacion.AnnoVehiculo")
                                            .Where(t => t.IdSolicitud == IdSolicitud).First().Cotizacion;

                    // Without a linked quotation nothing is generated, and the response is
                    // returned with only the values it was created with.
                    if (cotizacion != null)
                    {
                        string tipoPrestamoTexto = string.Empty;
                        // tipoPrestamoTexto stays empty when there is no DatosAprobacion row or
                        // when TipoAprobacionCaso is neither 1 nor 2, which leaves the
                        // TipoAprobacion field blank.
                        DatosAprobacion DatosAprobacion = db.DatosAprobacion.Where(e => e.IdSolicitud == IdSolicitud).FirstOrDefault();
                        if (DatosAprobacion != null)
                        {
                            if (DatosAprobacion.TipoAprobacionCaso == 1)
                                tipoPrestamoTexto = "aprobado";
                            else if (DatosAprobacion.TipoAprobacionCaso == 2)
                                tipoPrestamoTexto = "pre-aprobado";
                        }
                        // Only the applicant flagged EsPrincipal supplies the client. If none is
                        // flagged, First throws and the caller gets ERROR.
                        int idCliente = db.Solicitante.Where(t => t.IdSolicitud == IdSolicitud && t.EsPrincipal == true).First().IdCliente;

                        // Phones and emails are loaded here because InformacionCliente is built
                        // from them further down.
                        Cliente cliente = db.Cliente.Include(q => q.TelefonoCliente).Include(q => q.EmailCliente).Where(t => t.IdCliente == idCliente).First();
                        /* Carta de aprobación */
                        Solicitud solicitud = db.Solicitud
                                                .Include("CondicionesFormalizacionSolicitud")
                                                .Include("CondicionesFormalizacionSolicitud.CondicionesFormalizacion")
                                                .Include(e => e.Garantia)
                                                .Where(e => e.IdSolicitud == IdSolicitud).FirstOrDefault();

                        // Each formalization condition adds one line. A condition with no catalog
                        // entry adds an empty line, so the line count always equals the condition
                        // count.
                        StringBuilder pendientesDescripcion = new StringBuilder();
                        // The earlier First has already shown that this Solicitud exists, so only
                        // the collection itself is checked for null.
                        if (solicitud.CondicionesFormalizacionSolicitud != null)
                        {
                            foreach (CondicionesFormalizacionSolicitud cfs in solicitud.CondicionesFormalizacionSolicitud)
                            {
                                pendientesDescripcion.AppendLine(cfs.CondicionesFormalizacion != null ? cfs.CondicionesFormalizacion.Descripcion : string.Empty);
                            }
                        }

                        string emails = string.Empty;
                        if (cliente.EmailCliente != null)
                            emails = string.Join(", ", cliente.EmailCliente.Where(q => !string.IsNullOrEmpty(q.Email)).Select(q => q.Email));

                        //Solo el telefono personal y laboral
                        string telefonos = string.Empty;
                        // Type codes are trimmed before comparison, so padded codes such as "DM "
                        // still match.
                        if (cliente.TelefonoCliente != null)
                            telefonos = string.Join(", ", cliente.TelefonoCliente.Where(q => !string.IsNullOrEmpty(q.Telefono) && (q.IdTipoTelefono.Trim() == "DMM" || q.IdTipoTelefono.Trim() == "DM"))
                                                                      .Select(q => q.Telefono));

                        //Obtenemos el nombre del inscrito a
                        string NotasGarantia = string.Empty;
                        // Only the first guarantee's InscritoANombre is used. With no guarantees,
                        // AutoANombreDe is left empty.
                        if (solicitud.Garantia != null && solicitud.Garantia.Count > 0)
                            NotasGarantia = solicitud.Garantia.First().InscritoANombre;

                        // This query does not run yet. It runs once, together with the projection,
                        // when ToList is called below.
                        IQueryable<CondicionesTasaCotizacion> condicionesTasa = db.CondicionesTasaCotizacion.Include("TipoTasa").Include("TipoTasaReferencia")
                                                                                .Where(t => t.IdCotizacion == cotizacion.IdCotizacion);

                        // The projected list is what GetEnunciadoCondiciones turns into the
                        // TasaInteres text.
                        List<JsonProgramaCrediticioCondicionesTasa> LstCondicionesTasa = condicionesTasa.Select(t => new JsonProgramaCrediticioCondicionesTasa
                        {
                            Periodo = t.Periodo,
                            TipoTasa = t.TipoTasa,
                            TipoTasaReferencia = t.TipoTasaReferencia,
                            TasaMinima = t.TasaMinima,
                            PlazoMeses = t.PlazoMeses,
                            IdPeriodoReajuste = t.IdPeriodoReajuste,
                            TasaReferencia = t.TasaReferencia,
                            Spread = t.Spread
                        }).ToList();

                        /* Carta de aprobación de un caso prácticamente cerrada, por lo que solo tenemos posibilidad de que se le 
                         * realice una condonación de la prima o reasignen el monto otorgado, pero el monto prestamo solo tenemos el original */

                        /* Declaración de los montos vacíos seguros */
                        decimal? totalSegurosFinanciado = 0.00M;
                        // The starting zero is always overwritten by the subtraction further down.
                        decimal? cuotaMensualSinSeguros = 0.00M;
                        // The three per-type amounts stay null until a matching rubro is found,
                        // and a null prints as "0.00" in the letter.
                        decimal? montoSeguroVehiculoFinanciado = null;
                        decimal? montoSeguroDesempleoFinanciado = null;
                        decimal? montoSeguroVidaFinanciado = null;

                        /* Propuesta seguros */
                        List<SegurosCotizacion> segurosFinanciados = db.SegurosCotizacion.Include(q => q.RubroSeguro).Where(q => q.IdCotizacion == cotizacion.IdCotizacion).ToList();
                        // When two insurances share a type, the later one in the list overwrites
                        // the earlier one. Types other than 1, 2 and 3 are not shown separately
                        // but still count in the total.
                        foreach (SegurosCotizacion seguro in segurosFinanciados)
                        {
                            if (seguro.RubroSeguro.IdTipoRubroSeguro == 3)/* Del carro */
                            {
                                montoSeguroVehiculoFinanciado = seguro.Monto; //Financiado
                            }
                            else if (seguro.RubroSeguro.IdTipoRubroSeguro == 2) /* De desempleo */
                            {
                                montoSeguroDesempleoFinanciado = seguro.Monto; //Financiado
                            }
                            else if (seguro.RubroSeguro.IdTipoRubroSeguro == 1) /* De vida */
                            {
                                montoSeguroVidaFinanciado = seguro.Monto; //Financiado
                            }
                        }

                        // The total covers every insurance row of the quotation whatever its type.
                        // Sum skips null amounts and yields 0 for an empty list.
                        totalSegurosFinanciado = segurosFinanciados.Sum(e => e.Monto);

                        decimal? cuotaActual = cotizacion.CuotaPrestamo;
                        // Sum always returns a value here, so montoSeguros is never null and the
                        // check only guards the zero default.
                        decimal? montoSeguros = totalSegurosFinanciado.HasValue ? totalSegurosFinanciado.Value : new decimal(0.00);
                        // Example: a payment of 500.00 with 80.00 of financed insurance gives
                        // 420.00. If CuotaPrestamo is null the result is null, and CuotaMensual
                        // prints "0.00".
                        cuotaMensualSinSeguros = cuotaActual - montoSeguros;

                        /* Comisión */
                        CotizacionAPIController usaCotizaciones = new CotizacionAPIController();
                        List<JsonProgramaCrediticioCondicionesTasa> lstCondicionesTasa = LstCondicionesTasa;
                        // Value throws when PeriodoMesesCredito is null, which ends in the ERROR
                        // response. Past this line the term always has a value, so the Meses field
                        // is never blank.
                        int periodoOriginalCredito = cotizacion.PeriodoMesesCredito.Value;
                        // The rate statement is built from the rate conditions and the original
                        // term, and it becomes the TasaInteres field.
                        string textoCondiciones = usaCotizaciones.GetEnunciadoCondiciones(lstCondicionesTasa, periodoOriginalCredito);
                        decimal montoGirarAgencia = 0M;//montoGirarAgencia
                        // PorcCompraTasa is stored as a whole percentage and divided by 100.
                        // Example: a disbursement of 10,000.00 at 2 gives 200.00 for the agency,
                        // and MontoGirar becomes 9,800.00.
                        if (cotizacion.AplicaCompraTasa == true)
                        {
                            montoGirarAgencia = cotizacion.MontoDesembolso.Value * (cotizacion.PorcCompraTasa.Value / 100);
                        }

                        /* Documentos */
                        using (WCFDocumentos.WCFDocumentosClient cliDoc = new WCFDocumentos.WCFDocumentosClient())
                        {
                            // The request sets the database type and output format.
                            // ConnectionString is passed as null.
                            WCFDocumentos.Entrada entrada = new WCFDocumentos.Entrada();
                            entrada.TipoDb = TipoDB.SQLServer;
                            entrada.Formato = FormatoSalida.pdf;
                            entrada.ConnectionString = null;

                            /* Documento (1) */
                            DocumentoDB documento = new DocumentoDB();
                            // The template path is the configured template folder plus the
                            // letter's file name.
                            documento.Ruta = getRutaPlantillasDocumentos() + "\\Carta Aprobación.docx";
                            documento.NumeroCopias = 1;
                            documento.Fuente = null;
                            documento.Filtro = null;
                            //Creamos los campos básicos
                            documento.CamposAdicionales = new List<Campo>();
                            // The date comes from the server's local clock in day/month/year form.
                            documento.CamposAdicionales.Add(new Campo { Nombre = "Fecha", Valor = DateTime.Now.ToString("dd/MM/yyyy") });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "DestinatarioNomAgencia", Valor = (cotizacion.AgenciaVehiculo == null ? "" : cotizacion.AgenciaVehiculo.Descripcion) });
                            // The monthly payment shown excludes financed insurance. The insurance
                            // amounts are listed as separate fields.
                            documento.CamposAdicionales.Add(new Campo { Nombre = "CuotaMensual", Valor = cuotaMensualSinSeguros.HasValue ? cuotaMensualSinSeguros.Value.ToString("#,0.00") : "0.00" });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "EstiloAuto", Valor = (cotizacion.EstiloVehiculo == null ? "" : cotizacion.EstiloVehiculo.Descripcion) });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "MarcaAuto", Valor = (cotizacion.MarcaVehiculo == null ? "" : cotizacion.MarcaVehiculo.Descripcion) });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "Meses", Valor = cotizacion.PeriodoMesesCredito.ToString() });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "ModeloAuto", Valor = (cotizacion.AnnoVehiculo == null ? "" : cotizacion.AnnoVehiculo.Descripcion) });
                            // The amount to pay out is the disbursement minus the agency's
                            // rate-purchase amount, which is zero when no rate purchase applies.
                            documento.CamposAdicionales.Add(new Campo { Nombre = "MontoGirar", Valor = (cotizacion.MontoDesembolso.Value - montoGirarAgencia).ToString("#,0.00") });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "MontoPrestamo", Valor = cotizacion.MontoPrestamo.Value.ToString("#,0.00") });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "NomAgencia", Valor = (cotizacion.AgenciaVehiculo == null ? "" : cotizacion.AgenciaVehiculo.Descripcion) });
                            // Each non-empty name part is trimmed and prefixed with a space, so
                            // the result starts with a space. For example, "Ana", empty, "Soto",
                            // empty gives " Ana Soto".
                            documento.CamposAdicionales.Add(new Campo { Nombre = "NomCliente", Valor = (string.IsNullOrEmpty(cliente.PrimerNombre) ? "" : " " + cliente.PrimerNombre.Trim())
                                                                                                        + (string.IsNullOrEmpty(cliente.SegundoNombre) ? "" : " " + cliente.SegundoNombre.Trim())
                                                                                                        + (string.IsNullOrEmpty(cliente.PrimerApellido) ? "" : " " + cliente.PrimerApellido.Trim())
                                                                                                        + (string.IsNullOrEmpty(cliente.SegundoApellido) ? "" : " " + cliente.SegundoApellido.Trim()) });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "PrecioVehiculo", Valor = cotizacion.ValorVehiculo.Value.ToString("#,0.00") });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "Prima", Valor = cotizacion.MontoPrima.Value.ToString("#,0.00") });
                            // Moneda is read without a null check. A missing currency throws, and
                            // the caller gets the ERROR response.
                            documento.CamposAdicionales.Add(new Campo { Nombre = "SignoMoneda", Valor = cotizacion.Moneda.Simbolo.Trim()});
                            documento.CamposAdicionales.Add(new Campo { Nombre = "TasaInteres", Valor = textoCondiciones });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "TipoFinanc", Valor = (cotizacion.TipoVehiculo == null ? "" : cotizacion.TipoVehiculo.Descripcion) });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "PendFormalizar", Valor = pendientesDescripcion.ToString() });
                            // EjecutivoCotizacion is also read without a null check, and the same
                            // holds for the two fields that follow.
                            documento.CamposAdicionales.Add(new Campo { Nombre = "NomEjecutivo", Valor = cotizacion.EjecutivoCotizacion.NombreEjecutivo });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "TelEjecutivo", Valor = cotizacion.EjecutivoCotizacion.Telefono });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "EmailEjecutivo", Valor = cotizacion.EjecutivoCotizacion.Email });
                            //__ ::: CAMPOS ADICIONALES REQUERIDOS PARA CARTAS DE APROBACIÓN:
                            documento.CamposAdicionales.Add(new Campo { Nombre = "TipoAprobacion", Valor = tipoPrestamoTexto });
                            // This field gets the same value as MontoPrestamo.
                            documento.CamposAdicionales.Add(new Campo { Nombre = "MontoPrestamoDesembolso", Valor = cotizacion.MontoPrestamo.Value.ToString("#,0.00") });  //MontoPrestamo mas las primas
                            documento.CamposAdicionales.Add(new Campo { Nombre = "MontoDesembolso", Valor = cotizacion.MontoDesembolso.Value.ToString("#,0.00") }); //Igual al MontoOtorgado
                            documento.CamposAdicionales.Add(new Campo { Nombre = "SeguroAuto", Valor = montoSeguroVehiculoFinanciado.HasValue ? montoSeguroVehiculoFinanciado.Value.ToString("#,0.00") : "0.00" });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "SeguroDesempleo", Valor = montoSeguroDesempleoFinanciado.HasValue ? montoSeguroDesempleoFinanciado.Value.ToString("#,0.00") : "0.00" });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "SeguroVida", Valor = montoSeguroVidaFinanciado.HasValue ? montoSeguroVidaFinanciado.Value.ToString("#,0.00") : "0.00" });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "InformacionCliente", Valor = string.Format("Correo Electrónico: {0}; Teléfono (s):{1}",emails,telefonos) });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "AutoANombreDe", Valor = NotasGarantia });
                            // A null percentage or commission amount gives an empty field instead
                            // of "0.00".
                            documento.CamposAdicionales.Add(new Campo { Nombre = "ComisionBancariaPerc", Valor = (!cotizacion.PorcComision.HasValue ? string.Empty : cotizacion.PorcComision.Value.ToString("#,0.00"))  });
                            documento.CamposAdicionales.Add(new Campo { Nombre = "ComisionBancaria", Valor = (!cotizacion.MontoComision.HasValue ? string.Empty : cotizacion.MontoComision.Value.ToString("#,0.00")) });
                            if (cotizacion.AplicaCompraTasa == true)
                            {
                                // Example: a 2 percent purchase on 10,000.00 gives "2.00%, (monto
                                // en dólares 200.00$)".
                                documento.CamposAdicionales.Add(new Campo { Nombre = "ComisionAgencia", Valor = string.Format("{0}%, (monto en dólares {1}$)", (!cotizacion.PorcCompraTasa.HasValue ? string.Empty : cotizacion.PorcCompraTasa.Value.ToString("#,0.00")), montoGirarAgencia.ToString("#,0.00")) });
                            }
                            else
                            {
                                documento.CamposAdicionales.Add(new Campo { Nombre = "ComisionAgencia", Valor = "No Aplica" });
                            }
                            
                            // Promocion is passed through as stored, with no formatting.
                            documento.CamposAdicionales.Add(new Campo { Nombre = "Promocion", Valor = cotizacion.Promocion });

                            // The letter uses no signatures, images or data tables. Only
                            // TablasAdicionales is sent as an empty list rather than null.
                            documento.Firmas = null;
                            documento.Imagenes = null;
                            documento.Tablas = null;
                            documento.TablasAdicionales = new List<Tabla>();

                            // The request holds this single template, so the service returns one
                            // result for it.
                            entrada.Plantillas = new List<DocumentoDB>() { documento };
                            // The service is called synchronously, and the client is disposed when
                            // the using block ends.
                            ResultadoGeneracion res = cliDoc.GenerarDocumento(entrada);
                            if (res.Resultado)
                            {
                                // The public URL joins the current request's root URL with the
                                // virtual path the service returned.
                                var addressv = HttpContext.Current.Request.ToRootUrl() + res.RutaVirtual;
                                JsonDocumentoResponse.url = addressv;
                                JsonDocumentoResponse.path = res.RutaFisica;
                                JsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                            }
                            else
                            {
                                // The request details are logged before throwing, so the catch
                                // below only sets the ERROR code and logs the exception once more.
                                Logger.Log.Error("*** INICIO ERROR AL GENERAR EL DOCUMENTO. IdSolicitud: " + IdSolicitud);
                                Logger.Log.Error("__ TIPO DB: " + entrada.TipoDb.ToString());
                                Logger.Log.Error("__ FORMATO SALIDA: " + entrada.Formato.ToString());
                                Logger.Log.Error("__ ERROR OBTENIDO: " + res.Error);
                                Logger.Log.Error("*** FIN ERROR AL GENERAR EL DOCUMENTO. IdSolicitud: " + IdSolicitud);
                                throw new Exception(res.Error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the queries, the Value reads or the service ends here. The
                // caller sees a fixed message, and the details go only to the log.
                JsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                Logger.Log.Error(ex.ToString());
                JsonDocumentoResponse.DescripcionRespuesta = "Error al generar el documento.";
            }
            // There is a single return for success, error and the missing-quotation case. The
            // warning case returned earlier.
            return JsonDocumentoResponse;
        }

        #endregion
    }
}
