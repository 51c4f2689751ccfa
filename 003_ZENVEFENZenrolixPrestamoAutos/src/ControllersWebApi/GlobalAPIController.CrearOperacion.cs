/*
 * Creates a loan operation in an external loan-portfolio service for a stored application, then
 * saves the schedule data that service sends back. CrearOperacion loads the application
 * (Solicitud) from PrendarioContext with its quote, credit purpose, applicants and DataFaseII
 * rows. It turns each needed value into a string and writes it into an empty element of an XML
 * template read from disk. The filled XML goes to
 * InterfacesAPIController.GenerarOperacionCompleta. The returned XML is parsed, and its values are
 * copied onto both the response and the DataFaseII record, which is handed to
 * ActualizarDatosOperacion. Exceptions become an ERROR response object instead of reaching the
 * caller.
 */
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Data.Entity;
using Newtonsoft.Json.Linq;
using MSXML2;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisCarteraPrendario;
using Ultimus.Utilitarios;
using System.Web;
using System.IO;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class GlobalAPIController : ApiController
    {
        /// <summary>
        /// Takes the application id and user from the request body and returns a
        /// JsonCrearOperacionResponse. CodigoRespuesta becomes EXITOSO only after the remote call,
        /// the reply parsing and ActualizarDatosOperacion have all finished without throwing.
        /// Errors the remote side reports are thrown as exceptions so that they follow the same
        /// catch path as local failures.
        /// </summary>
        [HttpPost]
        public JsonCrearOperacionResponse CrearOperacion(JsonCrearOperacionRequest req)
        {
            JsonCrearOperacionResponse response = null;
            InterfacesAPIController apw = null;
            GenerarOperacionCompletaResponse resp = null;

            #region Variables Liquidacion
            // Most of these literal defaults are assigned again, with the same values, inside the
            // try block before the template is filled. Editing a default here alone therefore does
            // not change the XML; the later assignment must be changed too.
            string codActividadEco = "";
            string banderaBaseCalendario = "E";
            string codCiudad = "";
            string codCliente = "";
            string codeudor1 = "";
            string codeudor2 = "";
            string tipoCartera = "0";
            string codOficial = "";
            string codOficina = "";
            string comentario = "";
            string comision = "";
            string cuota = "";
            string cuotaBallom = "N";
            string datosSindicados = "N";
            string destino = "";
            string diaPago = "";
            string distribucionGracia = "N";
            string dividendo = "M";
            string evitarFeriados = "S";
            string fechaInicio;
            string fechafinop;
            string filial = "1";
            string fondosPropios = "S";
            string graciaCapital;
            string graciaInteres;
            string lineaCredito;
            string moneda;
            string monto;
            string naturalezaGasto;
            string origenFondos;
            string periodoCapital = "1";
            string periodoInteres = "1";
            string periodoReajuste = "0";
            string planasistencia = "0";
            string plazo;
            string primaseguroDesempleo;
            string primaseguroVida;
            string producto;
            string propositoOp;
            string reajustable = "E";
            string sector;
            string sindicado = "N";
            string tasa;
            string tipoAmortizacion = "FRANCESA";
            string tipoPlazo = "M";
            string cuenta = "";
            string tipoOperacion;
            string operacion = "C";
            string numOperacion;
            #endregion

            try
            {
                // The response is created at the start of the try block so the catch block has an
                // object to mark as ERROR.
                response = new JsonCrearOperacionResponse();
                apw = new InterfacesAPIController();
                // The context stays open through the remote call and the final update. The
                // DataFaseII entity changed after the reply comes from this context's query.
                using (PrendarioContext con = new PrendarioContext())
                {
                    int? idClienteDeudor = null;
                    int? idClienteCodeudor = null;
                    Cliente oClienteDeudor = null;
                    Cliente oClienteCodeudor = null;
                    // Numbered "Flag" entries mark progress through the steps. The last flag
                    // written before an exception shows which step failed.
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 1");
                    /* Obtenemos la solicitud */
                    Solicitud sol = con.Solicitud
                        .Include(e => e.Cotizacion)
                        .Include(e => e.PropositoCredito)
                        .Include("Cotizacion.EjecutivoCotizacion")
                        .Include("Cotizacion.CondicionesTasaCotizacion")
                        .Include("Cotizacion.SegurosCotizacion")
                        .Include("Cotizacion.SegurosCotizacion.RubroSeguro")
                        .Include(e => e.Solicitante)
                        .Include(e => e.DataFaseII)
                        .Where(e => e.IdSolicitud == req.IdSolicitud).FirstOrDefault();

                    /* Obtenemos la cotizacion */
                    Cotizacion cotizacion = sol.Cotizacion;
                    // The debtor is the applicant with IdTipoSolicitante 1. Its Cliente row is
                    // loaded again with DireccionCliente so that the city code can later be read
                    // from its addresses.
                    idClienteDeudor = sol.Solicitante.Where(e => e.IdTipoSolicitante == 1).Select(e => e.IdCliente).FirstOrDefault();
                    oClienteDeudor = con.Cliente.Include(e => e.DireccionCliente).Where(e => e.IdCliente == idClienteDeudor).FirstOrDefault();
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 2");
                    /* Buscamos el codeudor */
                    try
                    {
                        // The co-debtor is the applicant with IdTipoSolicitante 2. The surrounding
                        // catch rethrows unchanged, so a failure here still reaches the outer
                        // handler and ends as an ERROR response.
                        idClienteCodeudor = sol.Solicitante.Where(e => e.IdTipoSolicitante == 2).Select(e => e.IdCliente).FirstOrDefault();
                        if (idClienteCodeudor != null)
                            oClienteCodeudor = con.Cliente.Include(e => e.DireccionCliente).Where(e => e.IdCliente == idClienteCodeudor).FirstOrDefault();
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 3");

                    // Only the first DataFaseII row is used. It supplies the start date, the
                    // special instructions and the operation type, and it receives the results of
                    // the remote operation at the end.
                    DataFaseII datosOperacion = sol.DataFaseII.FirstOrDefault();

                    if (datosOperacion != null)
                        numOperacion = Convert.ToString(datosOperacion.NoOperacion);

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 4");

                    DateTime fecha = datosOperacion.FechaInicio.Value;
                    int diaPagoOperacion = 0;

                    try
                    {
                        // The payment day comes from the Cartera.DiaPagoPrestamo app setting. A
                        // missing key makes ToString throw on null, and a non-numeric value makes
                        // int.Parse throw; either way the day falls back to 8.
                        diaPagoOperacion = int.Parse(System.Configuration.ConfigurationManager.AppSettings["Cartera.DiaPagoPrestamo"].ToString());
                    }
                    catch (Exception ex)
                    {
                        diaPagoOperacion = 8;
                    }

                    // Values read from PropositoCredito, the quote and its executive are turned
                    // into strings with ToString. Numeric values therefore follow the current
                    // thread culture: for example, 1234.5 becomes "1234,5" under a culture that
                    // uses a comma as the decimal separator.
                    codActividadEco = sol.PropositoCredito.IdActividadEconomica.ToString();
                    banderaBaseCalendario = "E";
                    // The city code is the canton of the debtor address whose trimmed
                    // IdTipoDireccion is "DM". With no such address the value is null, and
                    // string.Format later writes an empty element.
                    codCiudad = oClienteDeudor.DireccionCliente.Where(e => e.IdTipoDireccion.Trim() == "DM").Select(e => e.IdCanton.ToString()).FirstOrDefault();
                    // A null or empty Ente gives an empty client code instead of an exception.
                    codCliente = string.IsNullOrEmpty(oClienteDeudor.Ente) ? string.Empty : oClienteDeudor.Ente.ToString();
                    codeudor1 = "";
                    codeudor2 = "";
                    tipoCartera = "0";
                    codOficial = cotizacion.EjecutivoCotizacion.CodOficial.ToString();
                    codOficina = sol.IdSucursal.ToString();
                    comentario = datosOperacion.InstruccionesEspeciales;
                    comision = cotizacion.PorcComision.ToString();
                    cuota = cotizacion.CuotaPrestamo.ToString();
                    cuotaBallom = "N";
                    datosSindicados = "N";
                    destino = sol.PropositoCredito.IdDestino.ToString();
                    diaPago = diaPagoOperacion.ToString();
                    distribucionGracia = "N";
                    dividendo = "M";
                    evitarFeriados = "S";
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 5");

                    // Only the date part of FechaInicio is kept, and the time is always the
                    // literal suffix T06:00:00.0000Z, whatever time is stored. The Value access
                    // throws when FechaInicio is null.
                    fechaInicio = datosOperacion.FechaInicio.Value.ToString("yyyy-MM-dd") + "T06:00:00.0000Z";
                    // The maturity element is sent empty. The maturity date stored at the end is
                    // taken from fecha_vencim in the reply.
                    fechafinop = "";
                    filial = "1";
                    fondosPropios = "S";

                    // Maps the quote's grace type to grace months for capital and interest. Type 1
                    // sets interest grace only, type 2 sets capital grace only, types 4 and 5 set
                    // both, and 0, 3 and any other value set none. For example, type 2 with
                    // PeriodoMesesGracia 3 gives graciaCapital "3" and graciaInteres "0".
                    switch (Convert.ToInt32(cotizacion.IdTipoGracia))
                    {
                        case 0:
                            graciaCapital = "0";
                            graciaInteres = "0";
                            break;
                        case 2:
                            graciaCapital = cotizacion.PeriodoMesesGracia.ToString();
                            graciaInteres = "0";
                            break;
                        case 1:
                            graciaCapital = "0";
                            graciaInteres = cotizacion.PeriodoMesesGracia.ToString();
                            break;
                        case 3:
                            graciaCapital = "0";
                            graciaInteres = "0";
                            break;
                        case 4:
                            graciaCapital = cotizacion.PeriodoMesesGracia.ToString();
                            graciaInteres = cotizacion.PeriodoMesesGracia.ToString();
                            break;
                        case 5:
                            graciaCapital = cotizacion.PeriodoMesesGracia.ToString();
                            graciaInteres = cotizacion.PeriodoMesesGracia.ToString();
                            break;
                        default:
                            graciaCapital = "0";
                            graciaInteres = "0";
                            break;
                    }

                    // The credit line, product and sector come from app settings. A missing key
                    // makes ToString throw, which ends the request as ERROR before anything is
                    // sent.
                    lineaCredito = System.Configuration.ConfigurationManager.AppSettings["Cartera.LineaCredito"].ToString();
                    moneda = cotizacion.IdMoneda.ToString();
                    monto = cotizacion.MontoPrestamo.ToString();
                    naturalezaGasto = sol.PropositoCredito.IdNaturalezaGasto.ToString();
                    origenFondos = sol.PropositoCredito.IdOrigenRecursos.ToString();
                    periodoCapital = "1";
                    periodoInteres = "1";
                    periodoReajuste = "0";
                    planasistencia = "0";
                    // The term is sent in months, which matches tipoPlazo "M" set further down.
                    plazo = cotizacion.PeriodoMesesCredito.ToString();
                    // Each premium is the Monto of the first quote insurance whose RubroSeguro
                    // type is 2 (unemployment) or 1 (life). When the quote has no such insurance
                    // the value is null and the element is written empty.
                    primaseguroDesempleo = cotizacion.SegurosCotizacion.Where(e => e.RubroSeguro.IdTipoRubroSeguro == 2).Select(e => e.Monto.ToString()).FirstOrDefault();
                    primaseguroVida = cotizacion.SegurosCotizacion.Where(e => e.RubroSeguro.IdTipoRubroSeguro == 1).Select(e => e.Monto.ToString()).FirstOrDefault();
                    producto = System.Configuration.ConfigurationManager.AppSettings["Cartera.ProductoCredito"].ToString();
                    propositoOp = sol.PropositoCredito.IdActividadEconomica.ToString();
                    reajustable = "E";

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 6");

                    sector = System.Configuration.ConfigurationManager.AppSettings["Cartera.SectorCredito"].ToString();
                    sindicado = "N";
                    // The rate is the Spread plus the TasaReferencia of the rate condition for
                    // Periodo 1, added before formatting. For example, a spread of 2.5 and a
                    // reference of 7.25 give "9.75" under a culture that uses a period as the
                    // decimal separator. Without a Periodo 1 condition the value is null and the
                    // element stays empty.
                    tasa = cotizacion.CondicionesTasaCotizacion
                        .Where(x => x.Periodo == 1)
                        .Select(x => (x.Spread + x.TasaReferencia).ToString()).FirstOrDefault();
                    tipoAmortizacion = "FRANCESA";
                    tipoPlazo = "M";
                    cuenta = "";
                    // The operation type comes from the DataFaseII row, not from the quote.
                    tipoOperacion = datosOperacion.TipoOperacion.ToString();
                    operacion = "C";
                    numOperacion = "";

                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 7");

                    // The template is CrearOperacion.xml in the folder named by the XmlPath
                    // setting, and it is read from disk on each request. Each substitution below
                    // only matches an element written exactly as an empty pair, such as
                    // <dto:monto></dto:monto>. A self-closing element, or one that contains
                    // whitespace, is left unfilled without any error, and Replace fills every
                    // occurrence of a matching pair.
                    string path = System.Configuration.ConfigurationManager.AppSettings["XmlPath"];
                    string filePath = string.Format(@"{0}\CrearOperacion.xml",path);
                    var xml = File.ReadAllText(filePath);

                    xml = xml.Replace("<dto:actividadEco></dto:actividadEco>", string.Format("<dto:actividadEco>{0}</dto:actividadEco>", codActividadEco));
                    xml = xml.Replace("<dto:banderaBaseCalendario></dto:banderaBaseCalendario>", string.Format("<dto:banderaBaseCalendario>{0}</dto:banderaBaseCalendario>", banderaBaseCalendario));
                    xml = xml.Replace("<dto:codCiudad></dto:codCiudad>", string.Format("<dto:codCiudad>{0}</dto:codCiudad>", codCiudad));
                    xml = xml.Replace("<dto:codCliente></dto:codCliente>", string.Format("<dto:codCliente>{0}</dto:codCliente>", codCliente));
                    xml = xml.Replace("<dto:codeudor1></dto:codeudor1>", string.Format("<dto:codeudor1>{0}</dto:codeudor1>", codeudor1));
                    xml = xml.Replace("<dto:codeudor2></dto:codeudor2>", string.Format("<dto:codeudor2>{0}</dto:codeudor2>", codeudor2));
                    xml = xml.Replace("<dto:tipoCartera></dto:tipoCartera>", string.Format("<dto:tipoCartera>{0}</dto:tipoCartera>", tipoCartera));
                    xml = xml.Replace("<dto:codOficial></dto:codOficial>", string.Format("<dto:codOficial>{0}</dto:codOficial>", codOficial));
                    xml = xml.Replace("<dto:codOficina></dto:codOficina>", string.Format("<dto:codOficina>{0}</dto:codOficina>", codOficina));
                    // comentario is free text from the special instructions. It is escaped with
                    // SecurityElement.Escape, so &, <, >, quotes and apostrophes become entities
                    // and the document stays well-formed.
                    xml = xml.Replace("<dto:comentario></dto:comentario>", string.Format("<dto:comentario>{0}</dto:comentario>", System.Security.SecurityElement.Escape(comentario)));
                    xml = xml.Replace("<dto:comision></dto:comision>", string.Format("<dto:comision>{0}</dto:comision>", comision));
                    xml = xml.Replace("<dto:cuota></dto:cuota>", string.Format("<dto:cuota>{0}</dto:cuota>", cuota));
                    xml = xml.Replace("<dto:cuotaBallom></dto:cuotaBallom>", string.Format("<dto:cuotaBallom>{0}</dto:cuotaBallom>", cuotaBallom));
                    xml = xml.Replace("<dto:datosSindicados></dto:datosSindicados>", string.Format("<dto:datosSindicados>{0}</dto:datosSindicados>", datosSindicados));
                    xml = xml.Replace("<dto:destino></dto:destino>", string.Format("<dto:destino>{0}</dto:destino>", destino));
                    xml = xml.Replace("<dto:diaPago></dto:diaPago>", string.Format("<dto:diaPago>{0}</dto:diaPago>", diaPago));
                    xml = xml.Replace("<dto:distribucionGracia></dto:distribucionGracia>", string.Format("<dto:distribucionGracia>{0}</dto:distribucionGracia>", distribucionGracia));
                    xml = xml.Replace("<dto:dividendo></dto:dividendo>", string.Format("<dto:dividendo>{0}</dto:dividendo>", dividendo));
                    xml = xml.Replace("<dto:evitarFeriados></dto:evitarFeriados>", string.Format("<dto:evitarFeriados>{0}</dto:evitarFeriados>", evitarFeriados));
                    xml = xml.Replace("<dto:fechaInicio></dto:fechaInicio>", string.Format("<dto:fechaInicio>{0}</dto:fechaInicio>", fechaInicio));
                    // The template element is fechaVencOp, but its value comes from fechafinop.
                    xml = xml.Replace("<dto:fechaVencOp></dto:fechaVencOp>", string.Format("<dto:fechaVencOp>{0}</dto:fechaVencOp>", fechafinop));
                    xml = xml.Replace("<dto:filial></dto:filial>", string.Format("<dto:filial>{0}</dto:filial>", filial));
                    xml = xml.Replace("<dto:fondosPropios></dto:fondosPropios>", string.Format("<dto:fondosPropios>{0}</dto:fondosPropios>", fondosPropios));
                    xml = xml.Replace("<dto:graciaCapital></dto:graciaCapital>", string.Format("<dto:graciaCapital>{0}</dto:graciaCapital>", graciaCapital));
                    xml = xml.Replace("<dto:graciaInteres></dto:graciaInteres>", string.Format("<dto:graciaInteres>{0}</dto:graciaInteres>", graciaInteres));
                    xml = xml.Replace("<dto:lineaCredito></dto:lineaCredito>", string.Format("<dto:lineaCredito>{0}</dto:lineaCredito>", lineaCredito));
                    xml = xml.Replace("<dto:moneda></dto:moneda>", string.Format("<dto:moneda>{0}</dto:moneda>", moneda));
                    xml = xml.Replace("<dto:monto></dto:monto>", string.Format("<dto:monto>{0}</dto:monto>", monto));
                    xml = xml.Replace("<dto:naturalezaGasto></dto:naturalezaGasto>", string.Format("<dto:naturalezaGasto>{0}</dto:naturalezaGasto>", naturalezaGasto));
                    xml = xml.Replace("<dto:origenFondos></dto:origenFondos>", string.Format("<dto:origenFondos>{0}</dto:origenFondos>", origenFondos));
                    xml = xml.Replace("<dto:periodoCapital></dto:periodoCapital>", string.Format("<dto:periodoCapital>{0}</dto:periodoCapital>", periodoCapital));
                    xml = xml.Replace("<dto:periodoInteres></dto:periodoInteres>", string.Format("<dto:periodoInteres>{0}</dto:periodoInteres>", periodoInteres));
                    xml = xml.Replace("<dto:periodoReajuste></dto:periodoReajuste>", string.Format("<dto:periodoReajuste>{0}</dto:periodoReajuste>", periodoReajuste));
                    // The element name is planAsistencia, spelled differently from the variable
                    // planasistencia.
                    xml = xml.Replace("<dto:planAsistencia></dto:planAsistencia>", string.Format("<dto:planAsistencia>{0}</dto:planAsistencia>", planasistencia));
                    xml = xml.Replace("<dto:plazo></dto:plazo>", string.Format("<dto:plazo>{0}</dto:plazo>", plazo));
                    xml = xml.Replace("<dto:primaSeguroDesempleo></dto:primaSeguroDesempleo>", string.Format("<dto:primaSeguroDesempleo>{0}</dto:primaSeguroDesempleo>", primaseguroDesempleo));
                    xml = xml.Replace("<dto:primaSeguroVida></dto:primaSeguroVida>", string.Format("<dto:primaSeguroVida>{0}</dto:primaSeguroVida>", primaseguroVida));
                    xml = xml.Replace("<dto:producto></dto:producto>", string.Format("<dto:producto>{0}</dto:producto>", producto));
                    xml = xml.Replace("<dto:propositoOp></dto:propositoOp>", string.Format("<dto:propositoOp>{0}</dto:propositoOp>", propositoOp));
                    xml = xml.Replace("<dto:reajustable></dto:reajustable>", string.Format("<dto:reajustable>{0}</dto:reajustable>", reajustable));
                    xml = xml.Replace("<dto:sector></dto:sector>", string.Format("<dto:sector>{0}</dto:sector>", sector));
                    xml = xml.Replace("<dto:sindicado></dto:sindicado>", string.Format("<dto:sindicado>{0}</dto:sindicado>", sindicado));
                    xml = xml.Replace("<dto:tasa></dto:tasa>", string.Format("<dto:tasa>{0}</dto:tasa>", tasa));
                    xml = xml.Replace("<dto:tipoAmortizacion></dto:tipoAmortizacion>", string.Format("<dto:tipoAmortizacion>{0}</dto:tipoAmortizacion>", tipoAmortizacion));
                    xml = xml.Replace("<dto:tipoPlazo></dto:tipoPlazo>", string.Format("<dto:tipoPlazo>{0}</dto:tipoPlazo>", tipoPlazo));
                    xml = xml.Replace("<dto:cuenta></dto:cuenta>", string.Format("<dto:cuenta>{0}</dto:cuenta>", cuenta));
                    // The element name is tOperacion, and its value comes from tipoOperacion.
                    xml = xml.Replace("<dto:tOperacion></dto:tOperacion>", string.Format("<dto:tOperacion>{0}</dto:tOperacion>", tipoOperacion));
                    xml = xml.Replace("<dto:operacion></dto:operacion>", string.Format("<dto:operacion>{0}</dto:operacion>", operacion));
                    xml = xml.Replace("<dto:numOperacion></dto:numOperacion>", string.Format("<dto:numOperacion>{0}</dto:numOperacion>", numOperacion));
                    
                    // The complete filled XML is logged under flag 8, so the exact payload sent
                    // for a failing request can be inspected.
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "8  -->" + xml);
                    // The remote call receives the PrestamoPrendario process name, the application
                    // id, the requesting user and the filled XML. Its reply carries errCode,
                    // errMessage and the result XML in resultado.
                    resp = apw.GenerarOperacionCompleta(new GenerarOperacionCompletaRequest()
                    {
                        Proceso = WCFServiciosGenerales.EnumeradorProcesoUltimus.PrestamoPrendario.ToString(),
                        NumOperacion = numOperacion,
                        Solicitud = req.IdSolicitud.ToString(),
                        strXML = xml,
                        Usuario = req.UserId,
                    });

                    // An ERROR code from the remote side is turned into an exception carrying its
                    // message, so the outer catch reports that message to the caller.
                    if (resp.errCode == TipoCodigoRespuesta.ERROR.ToString())
                    {
                        throw new Exception(resp.errMessage);
                    }
                    else
                    {
                        // A success code with an empty resultado is still treated as a failure,
                        // because the dates and amounts read below would otherwise be missing.
                        if (string.IsNullOrEmpty(resp.resultado))
                        {
                            throw new Exception("No se pudo obtener la respuesta de la liquidacion en cobis. Por favor comuniquese con el Administrador del Sistema.");
                        }
                        else
                        {
                            // The reply is parsed with the COM XML DOM. resolveExternals is false,
                            // so external references are not resolved while the reply loads.
                            MSXML2.DOMDocument myDOM = new MSXML2.DOMDocument();
                            myDOM.resolveExternals = false;
                            myDOM.loadXML(resp.resultado);
                            // The remote side can also report a failure as an ERROR element
                            // directly under the root, even when errCode is not ERROR. Its text
                            // becomes the exception message.
                            if (myDOM.documentElement.selectSingleNode("ERROR") != null)
                            {
                                throw new Exception(myDOM.documentElement.selectSingleNode("ERROR").text);
                            }
                            else
                            {
                                // Each value is read from the node found by taking the root
                                // Resultado and then the first child three levels down, and then
                                // the named child under it (num_operacion, fecha_inicio and so
                                // on). If any node along this path is missing, the access throws
                                // and the request ends as ERROR. Dates are converted with
                                // StringToDateTime using selector 1, counts with StringToInteger
                                // and the amount with StringToDecimal.
                                response.NoOperacion = myDOM.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("num_operacion").text;
                                response.FechaInicioPrestamo = StringToDateTime(myDOM.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("fecha_inicio").text, 1);
                                response.FechaFinPrestamo = StringToDateTime(myDOM.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("fecha_vencim").text, 1);
                                response.FechaPrimerPagoCapital = StringToDateTime(myDOM.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("fe_1_pago_cap").text, 1);
                                response.FechaPrimerPagoInteres = StringToDateTime(myDOM.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("fe_1_pago_int").text, 1);
                                response.NumCuotas = StringToInteger(myDOM.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("num_cuotas").text);
                                response.PlazoEnDias = StringToInteger(myDOM.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("plazo_dias").text);
                                response.NumeroOperacionesVigentes = StringToInteger(myDOM.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("nu_ope_vigentes").text);
                                response.MontoDesembolso = StringToDecimal(myDOM.selectSingleNode("Resultado").childNodes[0].childNodes[0].childNodes[0].selectSingleNode("monto_desembolso").text);

                                // The returned values are copied onto the DataFaseII row, so the
                                // stored record matches the operation created remotely. This
                                // includes replacing the start date that was sent with the one the
                                // reply returns. ActualizarDatosOperacion then receives the
                                // updated row. If it throws, the response is ERROR even though the
                                // remote operation already exists.
                                datosOperacion.NoOperacion = response.NoOperacion;
                                datosOperacion.FechaInicio = response.FechaInicioPrestamo;
                                datosOperacion.FechaFin = response.FechaFinPrestamo;
                                datosOperacion.FechaPrimerPagoCapital = response.FechaPrimerPagoCapital;
                                datosOperacion.FechaPrimerPagoInteres = response.FechaPrimerPagoInteres;
                                datosOperacion.NumCuotas = response.NumCuotas;
                                datosOperacion.PlazoEnDias = response.PlazoEnDias;
                                datosOperacion.NumOperacionesVigentes = response.NumeroOperacionesVigentes;
                                datosOperacion.MontoDesembolso = response.MontoDesembolso;

                                ActualizarDatosOperacion(datosOperacion);
                            }
                        }
                    }
                }
                // Success is set only after the using block has exited and the context has been
                // disposed without an exception.
                response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                // Every failure ends here, including errors the remote side reports and missing
                // settings. The message goes into both DescripcionRespuesta and Alertas, and the
                // whole exception is written to the log file, so the caller always gets a response
                // object instead of an HTTP error.
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.Message;
                response.Alertas.Add(ex.Message);
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return response;
        }
    }
}
