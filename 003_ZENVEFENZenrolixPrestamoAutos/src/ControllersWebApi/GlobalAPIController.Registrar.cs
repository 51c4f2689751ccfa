/*
 * Registers three kinds of data for a loan request (Solicitud) with the Cobis cartera service:
 * stepped interest-rate periods, co-debtors and insurances. Each endpoint loads one Solicitud by
 * req.IdSolicitud through a PrendarioContext and reads an XML template from the folder in the
 * XmlPath app setting. It fills the template by replacing empty dto elements with values, then
 * sends the text through an InterfacesAPIController call, one call per qualifying item. A service
 * error code or an empty result throws and stops the loop; the catch turns any exception into an
 * ERROR response, and no call is made to reverse requests already sent. Success returns EXITOSO
 * with no data.
 */
#region

using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using PrendarioEnums = ZENVEFEN.Zenrolix.PrestamoAutos.Commons;

#endregion

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class GlobalAPIController : ApiController
    {
        /// <summary>
        /// Sends one request per rate condition of the quotation, except period 1, in period order.
        /// Period 1 sends nothing but still moves the start date forward, so each later request
        /// carries the date its period begins.
        /// </summary>
        [HttpPost]
        public Json.JsonResponseBase RegistrarTasascalonada(Json.JsonRegistrarTasaEscalonadaRequest req)
        {
            // Created before the try so the catch block can fill the same object and it is always
            // returned.
            var response = new Json.JsonResponseBase();
            try
            {
                response = new Json.JsonResponseBase();
                InterfacesAPIController interfacesAPI = new InterfacesAPIController();
                using (var context = new PrendarioContext())
                {
                    // Loads the quotation, its rate conditions and their reference rate type in
                    // one query. If no Solicitud matches, FirstOrDefault gives null, the next
                    // dereference throws, and the catch reports that message as an ERROR.
                    Solicitud objSolicitud = context.Solicitud.Include("Cotizacion").Include("Cotizacion.CondicionesTasaCotizacion").Include("Cotizacion.CondicionesTasaCotizacion.TipoTasaReferencia").Where(s => s.IdSolicitud == req.IdSolicitud).FirstOrDefault();
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 1");
                    ZENVEFEN.Zenrolix.PrendarioModel.Prendario.Cotizacion cotizacion = objSolicitud.Cotizacion;
                    // The template path is joined with a backslash, so XmlPath is expected without
                    // a trailing separator.
                    string xmlfile = string.Format("{0}\\{1}", ConfigurationManager.AppSettings["XmlPath"], "CrearTasaEscalonada.xml");
                    string strRequestXML = string.Empty;
                    // A null FechaPrimerPago throws here and ends as an ERROR response before any
                    // request is sent.
                    DateTime fecha = req.FechaPrimerPago.Value;
                    bool tasaFija = false;
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 2");
                    // tasaFija is set only when there is exactly one condition and it is FIJA.
                    // With several conditions it stays false, and each condition's own IdTipoTasa
                    // decides the layout further down.
                    if (cotizacion.CondicionesTasaCotizacion.Count == 1)
                    {
                        if (cotizacion.CondicionesTasaCotizacion.First().IdTipoTasa.Value == (int)PrendarioEnums.EnumTipoTasa.FIJA)
                            tasaFija = true;
                    }
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 3");
                    // Ordering by Periodo matters because fecha is a running total: each pass adds
                    // that period's months, so out-of-order conditions would get wrong start
                    // dates.
                    foreach (var x in cotizacion.CondicionesTasaCotizacion.OrderBy(x => x.Periodo))
                    {
                        // Period 1 gets no request of its own; its months still shift fecha
                        // further down.
                        if (x.Periodo != 1)
                        {
                            // The operation array holds only "I", so this inner loop runs exactly
                            // once per condition.
                            foreach (var operacion in new[] { "I" })
                            {
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 4=> Operacion: " + operacion);
                                string numOperacion = SecurityElement.Escape(req.NoOperacion);
                                // Only the calendar date is kept; the time part is a fixed T06:00
                                // UTC suffix regardless of fecha's own time.
                                string fechaX = fecha.ToString("yyyy-MM-dd") + "T06:00:00.0000Z";
                                // The full rate is the reference rate plus the spread, e.g.
                                // TasaReferencia 7 and Spread 2.5 give "9.5". ToString uses the
                                // server's current culture, so the decimal separator follows that
                                // culture.
                                string porcentaje = (x.Spread + x.TasaReferencia).ToString();
                                string referencial = SecurityElement.Escape(x.TipoTasaReferencia.Nemonico);
                                string signo = "+";
                                string spread = x.Spread.ToString();
                                string tasaMin = x.TasaMinima.ToString();
                                // The maximum rate is always sent as 100 for variable conditions.
                                string tasaMax = "100";
                                int? tipoTasaInteres = x.IdTipoTasa;

                                string periocidad = string.Empty;
                                string observacion = string.Empty;
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 4");
                                // Maps the trimmed reajuste code to its numeric value. If no key
                                // matches, periocidad stays empty and an empty periocidad element
                                // is sent. A null IdPeriodoReajuste throws on Trim.
                                if (x.IdPeriodoReajuste.Trim() == Commons.EnumPeriodoReajuste.ANUAL.key)
                                    periocidad = Commons.EnumPeriodoReajuste.ANUAL.value.ToString();
                                if (x.IdPeriodoReajuste.Trim() == Commons.EnumPeriodoReajuste.MENSUAL.key)
                                    periocidad = Commons.EnumPeriodoReajuste.MENSUAL.value.ToString();
                                if (x.IdPeriodoReajuste.Trim() == Commons.EnumPeriodoReajuste.SEMESTRAL.key)
                                    periocidad = Commons.EnumPeriodoReajuste.SEMESTRAL.value.ToString();
                                if (x.IdPeriodoReajuste.Trim() == Commons.EnumPeriodoReajuste.TRIMESTRAL.key)
                                    periocidad = Commons.EnumPeriodoReajuste.TRIMESTRAL.value.ToString();

                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 6");
                                // The template is re-read on every pass because the Replace calls
                                // below consume the empty placeholders; reusing the filled string
                                // would leave nothing to replace.
                                strRequestXML = File.ReadAllText(xmlfile);
                                // Replace matches only the exact empty element text. A placeholder
                                // written with whitespace, attributes or a self-closing tag stays
                                // unfilled without any error.
                                strRequestXML = strRequestXML.Replace("<dto:operacion></dto:operacion>", string.Format("<dto:operacion>{0}</dto:operacion>", operacion));
                                strRequestXML = strRequestXML.Replace("<dto:numOperacion></dto:numOperacion>", string.Format("<dto:numOperacion>{0}</dto:numOperacion>", numOperacion));
                                strRequestXML = strRequestXML.Replace("<dto:fecha></dto:fecha>", string.Format("<dto:fecha>{0}</dto:fecha>", fechaX));
                                strRequestXML = strRequestXML.Replace("<dto:periocidad></dto:periocidad>", string.Format("<dto:periocidad>{0}</dto:periocidad>", periocidad));
                                strRequestXML = strRequestXML.Replace("<dto:observacion></dto:observacion>", string.Format("<dto:observacion>{0}</dto:observacion>", observacion));
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 7");
                                // Fixed-rate layout: only porcentaje carries a value, and the five
                                // variable-rate placeholders are replaced with an empty string,
                                // which removes those elements from the XML.
                                if (tasaFija)
                                {
                                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 8");
                                    strRequestXML = strRequestXML.Replace("<dto:porcentaje></dto:porcentaje>", string.Format("<dto:porcentaje>{0}</dto:porcentaje>", porcentaje));
                                    strRequestXML = strRequestXML.Replace("<dto:referencial></dto:referencial>", string.Empty);
                                    strRequestXML = strRequestXML.Replace("<dto:signo></dto:signo>", string.Empty);
                                    strRequestXML = strRequestXML.Replace("<dto:spread></dto:spread>", string.Empty);
                                    strRequestXML = strRequestXML.Replace("<dto:tasaMin></dto:tasaMin>", string.Empty);
                                    strRequestXML = strRequestXML.Replace("<dto:tasaMax></dto:tasaMax>", string.Empty);
                                }
                                else
                                {
                                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 9");
                                    // In the multi-condition case, each condition is checked on
                                    // its own, so fixed and variable periods can be mixed in one
                                    // schedule.
                                    if (tipoTasaInteres == (int)PrendarioEnums.EnumTipoTasa.FIJA)
                                    {
                                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 10");
                                        strRequestXML = strRequestXML.Replace("<dto:porcentaje></dto:porcentaje>", string.Format("<dto:porcentaje>{0}</dto:porcentaje>", porcentaje));
                                        strRequestXML = strRequestXML.Replace("<dto:referencial></dto:referencial>", string.Empty);
                                        strRequestXML = strRequestXML.Replace("<dto:signo></dto:signo>", string.Empty);
                                        strRequestXML = strRequestXML.Replace("<dto:spread></dto:spread>", string.Empty);
                                        strRequestXML = strRequestXML.Replace("<dto:tasaMin></dto:tasaMin>", string.Empty);
                                        strRequestXML = strRequestXML.Replace("<dto:tasaMax></dto:tasaMax>", string.Empty);
                                    }
                                    else
                                    {
                                        // Variable-rate layout: porcentaje is removed, and the
                                        // reference rate mnemonic, a fixed "+" sign, the spread
                                        // and the min/max bounds are filled in.
                                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 11");
                                        strRequestXML = strRequestXML.Replace("<dto:porcentaje></dto:porcentaje>", string.Empty);
                                        strRequestXML = strRequestXML.Replace("<dto:referencial></dto:referencial>", string.Format("<dto:referencial>{0}</dto:referencial>", referencial));
                                        strRequestXML = strRequestXML.Replace("<dto:signo></dto:signo>", string.Format("<dto:signo>{0}</dto:signo>", signo));
                                        strRequestXML = strRequestXML.Replace("<dto:spread></dto:spread>", string.Format("<dto:spread>{0}</dto:spread>", spread));
                                        strRequestXML = strRequestXML.Replace("<dto:tasaMin></dto:tasaMin>", string.Format("<dto:tasaMin>{0}</dto:tasaMin>", tasaMin));
                                        strRequestXML = strRequestXML.Replace("<dto:tasaMax></dto:tasaMax>", string.Format("<dto:tasaMax>{0}</dto:tasaMax>", tasaMax));
                                    }
                                }
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 12");
                                // One service call per condition, tagged with the
                                // PrestamoPrendario process name, the request id and the calling
                                // user.
                                var respuestaCobisCarteraPrendario = interfacesAPI.RegistrarTasaEscalonada(new ServiciosCobisCarteraPrendario.RegistrarTasaEscalonadaRequest()
                                {
                                    Proceso = WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario.ToString(),
                                    Solicitud = req.IdSolicitud.ToString(),
                                    strXML = strRequestXML,
                                    Usuario = req.UserId

                                });
                                // errCode is compared as text with the ERROR enum name. The throw
                                // stops all later periods; periods already registered stay sent.
                                if (respuestaCobisCarteraPrendario.errCode == PrestamoAutos.Json.TipoCodigoRespuesta.ERROR.ToString())
                                {
                                    throw new Exception(respuestaCobisCarteraPrendario.errMessage);
                                }
                                // An empty resultado is treated as a failure even when errCode is
                                // not ERROR.
                                if (String.IsNullOrEmpty(respuestaCobisCarteraPrendario.resultado))
                                {
                                    throw new Exception("No se pudo obtener la respuesta del registro de tasa escalonada en cobis. Por favor comuniquese con el Administrador del Sistema.");
                                }
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 13");
                            }
                        }
                        // The first payment date already falls in month one of period 1, so period
                        // 1 adds one month less than its term. Example: period 1 with 12 months
                        // and period 2 with 24 months put period 2's start 11 months after the
                        // first payment and period 3's start 35 months after it. AddMonths clamps
                        // to the month's last day, and later additions keep the clamped day. A
                        // null PlazoMeses throws.
                        fecha = fecha.AddMonths(x.PlazoMeses.Value - (x.Periodo == 1 ? 1 : 0));
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 14");
                    }
                }
                // Also reached when the quotation has only a period-1 condition or none at all, in
                // which case no request was sent.
                response.CodigoRespuesta = PrestamoAutos.Json.TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                // Any exception from the loading, the template or the service call ends here. The
                // message goes both to DescripcionRespuesta and to Alertas before being logged.
                response.CodigoRespuesta = PrestamoAutos.Json.TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                response.Alertas.Add(ex.Message);
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return response;
        }

        /// <summary>
        /// Registers co-debtors: for each applicant with IdTipoSolicitante 2, sends the operation
        /// number with the client's code and identification. From the rate-request type it reuses,
        /// only IdSolicitud and UserId are read.
        /// </summary>
        [HttpPost]
        public Json.JsonResponseBase RegistrarCodeudor(Json.JsonRegistrarTasaEscalonadaRequest req)
        {
            var response = new Json.JsonResponseBase();
            try
            {
                response = new Json.JsonResponseBase();
                InterfacesAPIController interfacesAPI = new InterfacesAPIController();
                using (var context = new PrendarioContext())
                {
                    // Loads applicants with their client record and the DataFaseII rows that hold
                    // the operation number. A missing Solicitud makes the next line throw, which
                    // becomes an ERROR response.
                    Solicitud objSolicitud = context.Solicitud.Include("Solicitante").Include("Solicitante.Cliente").Include("DataFaseII").Where(s => s.IdSolicitud == req.IdSolicitud).FirstOrDefault();
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Falg 1");
                    // A null flag counts as false. When the flag is false, the block is skipped,
                    // nothing is sent, and EXITOSO is returned.
                    objSolicitud.AplicaIntegracionConCartera = objSolicitud.AplicaIntegracionConCartera ?? false;
                    if (objSolicitud.AplicaIntegracionConCartera.Value)
                    {
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Falg 2");
                        string numOperacion, codCliente, identificacion;
                        // The operation number comes from the first DataFaseII row; with no rows
                        // the method fails before any request is sent.
                        if (objSolicitud.DataFaseII != null && objSolicitud.DataFaseII.Count > 0)
                            numOperacion = objSolicitud.DataFaseII.First().NoOperacion;
                        else
                            throw new Exception("No se pudo obtener el numero de operación, por favor contacte al Administrador del Sistema.");

                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Falg 3");
                        string xmlfile = string.Format("{0}\\{1}", ConfigurationManager.AppSettings["XmlPath"], "CrearCodeudor.xml");
                        string strRequestXML = string.Empty;

                        // Each qualifying applicant gets a separate request. A failure stops the
                        // loop, but applicants processed earlier stay registered.
                        foreach (var solicitante in objSolicitud.Solicitante)
                        {
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Falg 4");
                            // Applicants with any other IdTipoSolicitante are skipped without a
                            // request.
                            if (solicitante.IdTipoSolicitante == 2)
                            {
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Falg 5");
                                // Ente and Identificacion are escaped so XML special characters
                                // such as & or < cannot break the filled template.
                                codCliente = SecurityElement.Escape(solicitante.Cliente.Ente);
                                identificacion = SecurityElement.Escape(solicitante.Cliente.Identificacion);
                                // The template is read again for each applicant so that its
                                // placeholders are empty for this Replace pass.
                                strRequestXML = File.ReadAllText(xmlfile);
                                strRequestXML = strRequestXML.Replace("<dto:numOperacion></dto:numOperacion>", string.Format("<dto:numOperacion>{0}</dto:numOperacion>", SecurityElement.Escape(numOperacion)));
                                strRequestXML = strRequestXML.Replace("<dto:codCliente></dto:codCliente>", string.Format("<dto:codCliente>{0}</dto:codCliente>", codCliente));
                                strRequestXML = strRequestXML.Replace("<dto:identificacion></dto:identificacion>", string.Format("<dto:identificacion>{0}</dto:identificacion>", identificacion));
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Falg 6=>" + strRequestXML);

                                var respuestaCobisCarteraPrendario = interfacesAPI.RegistrarCodeudor(new ServiciosCobisCarteraPrendario.RegistrarCodeudorRequest()
                                {
                                    Proceso = WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario.ToString(),
                                    Solicitud = req.IdSolicitud.ToString(),
                                    strXML = strRequestXML,
                                    Usuario = req.UserId
                                });
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Falg 7");
                                // A service error message becomes the exception text and, through
                                // the catch, the response description.
                                if (respuestaCobisCarteraPrendario.errCode == PrestamoAutos.Json.TipoCodigoRespuesta.ERROR.ToString())
                                {
                                    throw new Exception(respuestaCobisCarteraPrendario.errMessage);
                                }
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Falg 8");
                                // An empty resultado is reported with its own message, separate
                                // from a service error code.
                                if (String.IsNullOrEmpty(respuestaCobisCarteraPrendario.resultado))
                                {
                                    throw new Exception("No se pudo obtener la respuesta del registro del codeudor en cobis. Por favor comuniquese con el Administrador del Sistema.");
                                }

                            }
                        }
                    }
                }
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Falg 9");
                // EXITOSO is also returned when no applicant had IdTipoSolicitante 2.
                response.CodigoRespuesta = PrestamoAutos.Json.TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                // Same error mapping as the other endpoints: description, alert and log all carry
                // ex.Message.
                response.CodigoRespuesta = PrestamoAutos.Json.TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                response.Alertas.Add(ex.Message);
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return response;
        }

        /// <summary>
        /// Registers insurances: sends one request per insurance on the quotation whose rubro type
        /// is not VIDA_ACREENDOR, using the operation number and dates from the first DataFaseII
        /// row.
        /// </summary>
        [HttpPost]
        public Json.JsonResponseBase RegistrarSeguro(Json.JsonRegistrarTasaEscalonadaRequest req)
        {
            var response = new Json.JsonResponseBase();
            try
            {
                response = new Json.JsonResponseBase();
                InterfacesAPIController interfacesAPI = new InterfacesAPIController();
                using (var context = new PrendarioContext())
                {
                    // Loads the quotation's insurances with their rubro, plus the DataFaseII rows
                    // that supply the operation number and dates.
                    Solicitud objSolicitud = context.Solicitud.Include("Cotizacion").Include("Cotizacion.SegurosCotizacion").Include("Cotizacion.SegurosCotizacion.RubroSeguro").Include("DataFaseII").Where(s => s.IdSolicitud == req.IdSolicitud).FirstOrDefault();
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 1");
                    ZENVEFEN.Zenrolix.PrendarioModel.Prendario.Cotizacion cotizacion = objSolicitud.Cotizacion;
                    // A null flag counts as false, and in that case no insurance is sent and
                    // EXITOSO is returned.
                    objSolicitud.AplicaIntegracionConCartera = objSolicitud.AplicaIntegracionConCartera ?? false;
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 2");
                    if (objSolicitud.AplicaIntegracionConCartera.Value)
                    {
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 3");
                        string numOperacion;
                        // Without a DataFaseII row there is no operation number, so the method
                        // fails before any request is sent.
                        if (objSolicitud.DataFaseII != null && objSolicitud.DataFaseII.Count > 0)
                            numOperacion = objSolicitud.DataFaseII.First().NoOperacion;
                        else
                            throw new Exception("No se pudo obtener el numero de operación, por favor contacte al Administrador del Sistema.");
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 4");
                        foreach (var seguro in cotizacion.SegurosCotizacion)
                        {
                            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 5");
                            // VIDA_ACREENDOR rubros are never sent by this method.
                            if (seguro.RubroSeguro.IdTipoRubroSeguro != (int)PrendarioEnums.EnumTipoRubroSeguro.VIDA_ACREENDOR)
                            {
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 6");
                                string strRequestXML = string.Empty;
                                // The path is rebuilt and the template re-read for each insurance
                                // so every request starts from empty placeholders.
                                string xmlfile = string.Format("{0}\\{1}", ConfigurationManager.AppSettings["XmlPath"], "RegistrarSeguro.xml");
                                strRequestXML = File.ReadAllText(xmlfile);
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 7");
                                // The insurer id is prefixed with "00" as text, not padded to a
                                // width: 5 becomes "005" and 12 becomes "0012".
                                string aseguradora = string.Format("00{0}", seguro.RubroSeguro.IdAseguradora);
                                string tipoRubro = string.Empty;
                                // DANIOS maps to "D" and VIDA_DEUDOR to "V". Any other type leaves
                                // tipoRubro empty; that empty value is then written into the XML
                                // and passed as TipoSeguro.
                                switch (seguro.RubroSeguro.IdTipoRubroSeguro)
                                {
                                    case (int)PrendarioEnums.EnumTipoRubroSeguro.DANIOS:
                                        tipoRubro = "D";
                                        break;
                                    case (int)PrendarioEnums.EnumTipoRubroSeguro.VIDA_DEUDOR:
                                        tipoRubro = "V";
                                        break;
                                }
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 8");
                                string moneda = cotizacion.IdMoneda.ToString();
                                // Start and end dates come from the first DataFaseII row with the
                                // same fixed T06:00 UTC suffix. A null FechaRegeneracion or
                                // FechaFin throws and ends as an ERROR.
                                string fechaConst = objSolicitud.DataFaseII.First().FechaRegeneracion.Value.ToString("yyyy-MM-dd") + "T06:00:00.0000Z";
                                string fechaFin = objSolicitud.DataFaseII.First().FechaFin.Value.ToString("yyyy-MM-dd") + "T06:00:00.0000Z";
                                // The payment frequency is always "M" for every insurance.
                                string frecuencia = "M";
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 9");
                                // Monto and IdSucursal use ToString in the current culture, so the
                                // decimal separator follows the server's culture.
                                string monto = seguro.Monto.ToString();
                                string sucursal = objSolicitud.IdSucursal.ToString();
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 10");
                                // The external code is sent empty and both surcharge percentages
                                // as "0" for every insurance.
                                string codigoExterno = "";
                                string porcentajeRecarVida = "0";
                                string porcentajeRecarItp = "0";
                                strRequestXML = strRequestXML.Replace("<dto:aseguradora></dto:aseguradora>", string.Format("<dto:aseguradora>{0}</dto:aseguradora>", aseguradora));
                                strRequestXML = strRequestXML.Replace("<dto:numOperacion></dto:numOperacion>", string.Format("<dto:numOperacion>{0}</dto:numOperacion>", SecurityElement.Escape(numOperacion)));
                                strRequestXML = strRequestXML.Replace("<dto:tipoRubro></dto:tipoRubro>", string.Format("<dto:tipoRubro>{0}</dto:tipoRubro>", tipoRubro));
                                strRequestXML = strRequestXML.Replace("<dto:moneda></dto:moneda>", string.Format("<dto:moneda>{0}</dto:moneda>", moneda));
                                strRequestXML = strRequestXML.Replace("<dto:fechaConst></dto:fechaConst>", string.Format("<dto:fechaConst>{0}</dto:fechaConst>", fechaConst));
                                strRequestXML = strRequestXML.Replace("<dto:fechaFin></dto:fechaFin>", string.Format("<dto:fechaFin>{0}</dto:fechaFin>", fechaFin));
                                strRequestXML = strRequestXML.Replace("<dto:frecuencia></dto:frecuencia>", string.Format("<dto:frecuencia>{0}</dto:frecuencia>", frecuencia));
                                strRequestXML = strRequestXML.Replace("<dto:monto></dto:monto>", string.Format("<dto:monto>{0}</dto:monto>", monto));
                                strRequestXML = strRequestXML.Replace("<dto:sucursal></dto:sucursal>", string.Format("<dto:sucursal>{0}</dto:sucursal>", sucursal));
                                strRequestXML = strRequestXML.Replace("<dto:codigoExterno></dto:codigoExterno>", string.Format("<dto:codigoExterno>{0}</dto:codigoExterno>", codigoExterno));
                                strRequestXML = strRequestXML.Replace("<dto:porcentajeRecarVida></dto:porcentajeRecarVida>", string.Format("<dto:porcentajeRecarVida>{0}</dto:porcentajeRecarVida>", porcentajeRecarVida));
                                strRequestXML = strRequestXML.Replace("<dto:porcentajeRecarItp></dto:porcentajeRecarItp>", string.Format("<dto:porcentajeRecarItp>{0}</dto:porcentajeRecarItp>", porcentajeRecarItp));
                                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 11 => " + strRequestXML);
                                // Besides the XML, the rubro letter is passed again in TipoSeguro.
                                var respuestaCobisCarteraPrendario = interfacesAPI.RegistrarSeguro(new ServiciosCobisCarteraPrendario.RegistrarSeguroRequest()
                                {
                                    Proceso = WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario.ToString(),
                                    Solicitud = req.IdSolicitud.ToString(),
                                    strXML = strRequestXML,
                                    Usuario = req.UserId,
                                    TipoSeguro = tipoRubro
                                });
                                // An error code stops the loop; insurances already sent in earlier
                                // passes remain registered.
                                if (respuestaCobisCarteraPrendario.errCode == PrestamoAutos.Json.TipoCodigoRespuesta.ERROR.ToString())
                                {
                                    throw new Exception(respuestaCobisCarteraPrendario.errMessage);
                                }
                                // An empty resultado also counts as a failure.
                                if (String.IsNullOrEmpty(respuestaCobisCarteraPrendario.resultado))
                                {
                                    throw new Exception("No se pudo obtener la respuesta del registro seguros en cobis. Por favor comuniquese con el Administrador del Sistema.");
                                }
                            }
                        }
                    }
                }
                // Reached after every qualifying insurance was accepted, or when none qualified.
                response.CodigoRespuesta = PrestamoAutos.Json.TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                // Same error mapping as the other two endpoints.
                response.CodigoRespuesta = PrestamoAutos.Json.TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                response.Alertas.Add(ex.Message);
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return response;
        }
    }
}
