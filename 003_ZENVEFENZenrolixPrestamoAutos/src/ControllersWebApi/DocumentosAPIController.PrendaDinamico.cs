/*
 * Builds a vehicle pledge contract for one quote. It loads the quote, its request, the collateral,
 * the applicant, an optional representative, an optional guarantor, the phase-two dates and the
 * ordered rate bands from PrendarioContext, then turns them into text fields for a .docx template.
 * The rate bands decide a TipoTasa category, and that category selects which interest, rate-record
 * and revision paragraphs are written. All text is built in local strings and StringBuilders,
 * added as named Campo values to one DocumentoDB, and sent to the WCF document service, whose
 * virtual and physical paths are returned. Missing records end early with an ADVERTENCIA response,
 * and any thrown exception becomes an ERROR response that is logged with its inner chain.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using ZENVEFEN.Zenrolix.PrestamoAutos.CoreComponents;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {

        /// <summary>
        /// Metodo que debe usarse para imprimir documentos dinamicamente de la solicitud de crédito 
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse ImprimirDocumentoPrendaDinamico(int IdCotizacion, int formato)
        {
            // The response is created before the try so that the catch block can write the ERROR
            // code into the same instance that the final return sends back.
            JsonDocumentoResponse resp = new JsonDocumentoResponse();
            // Everything from the database reads to the service call runs inside this try. Early
            // returns for missing data leave from inside it with ADVERTENCIA, while exceptions
            // fall through to the catch.
            try
            {
                // This one NumLetra instance is reused for every NL.Convertir call below, and its
                // output is upper-cased at most call sites before it reaches the contract text.
                NumLetra NL = new NumLetra();
                // The context lives for the whole generation, including the service call, so the
                // eager-loaded navigation properties read later stay available. It is disposed on
                // every exit path, the early returns included.
                using (PrendarioContext db = new PrendarioContext())
                {
                    #region busco en DB
                    // The quote is loaded with its make, style, year, agency and insurance rows,
                    // so later reads of those navigation properties need no separate query.
                    // FirstOrDefault yields null when IdCotizacion matches nothing.
                    Cotizacion Coti = db.Cotizacion
                      .Include(x => x.MarcaVehiculo)
                      .Include(x => x.EstiloVehiculo)
                      .Include(x => x.AnnoVehiculo)
                      .Include(x => x.AgenciaVehiculo)
                      .Include(x => x.SegurosCotizacion)
                      .Where(x => x.IdCotizacion == IdCotizacion).FirstOrDefault();
                    // Each required record is checked in turn, and the first missing one stops the
                    // method with a warning code and a short description. Nothing is logged on
                    // these paths because no exception is raised.
                    if (Coti == null)
                    {
                        resp.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        resp.DescripcionRespuesta = "Cotizacion no existe";
                        return resp;
                    }
                    // Only the first request tied to the quote is used. Its IdSolicitud keys every
                    // following query for collateral, applicants and phase-two data.
                    Solicitud Soli = db.Solicitud.Where(x => x.IdCotizacion == IdCotizacion).FirstOrDefault();
                    if (Soli == null)
                    {
                        resp.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        resp.DescripcionRespuesta = "Solicitud no existe";
                        return resp;
                    }
                    // The collateral row holds the pledged vehicle's chassis, engine and other
                    // attributes. Body type, traction and fuel are included because their
                    // descriptions are copied into vehicle fields, each guarded against null
                    // further down.
                    Garantia Gara = db.Garantia
                        .Include(x => x.CarroceriaVehiculo)
                        .Include(x => x.TipoTraccion)
                        .Include(x => x.TipoCombustible)
                        .Where(x => x.IdSolicitud == Soli.IdSolicitud).FirstOrDefault();
                    if (Gara == null)
                    {
                        resp.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        resp.DescripcionRespuesta = "Garantia no existe";
                        return resp;
                    }
                    // The applicant with IdTipoSolicitante 1 is loaded with client details and
                    // every address, each with its province, canton and district. The address text
                    // below filters DireccionCliente in memory and reads those descriptions.
                    Solicitante solicitante = db.Solicitante
                        .Include(x => x.Cliente)
                        .Include(x => x.Cliente.EstadoCivil)
                        .Include(x => x.Cliente.Genero)
                        .Include(x => x.Cliente.Nacionalidad)
                        .Include(x => x.Cliente.Profesion)
                        .Include(x => x.Cliente.DireccionCliente)
                        .Include(x => x.Cliente.DireccionCliente.Select(y => y.Provincia))
                        .Include(x => x.Cliente.DireccionCliente.Select(y => y.Canton))
                        .Include(x => x.Cliente.DireccionCliente.Select(y => y.Distrito))
                        .Where(x => x.IdSolicitud == Soli.IdSolicitud && x.IdTipoSolicitante == 1).FirstOrDefault();
                    // Without this applicant no name or identification text can be built, so the
                    // method returns a warning instead of continuing.
                    if (solicitante == null)
                    {
                        resp.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        resp.DescripcionRespuesta = "Solicitante no existe";
                        return resp;
                    }
                    // An applicant of type 5, 6 or 7 is optional and has no null check that stops
                    // the method. When present, its name replaces the main applicant's name only
                    // in the nombre_comprador3 field.
                    Solicitante solicitanteRL = db.Solicitante
                        .Include(x => x.Cliente)
                        .Where(x => x.IdSolicitud == Soli.IdSolicitud
                        && (x.IdTipoSolicitante == 5 || x.IdTipoSolicitante == 6 || x.IdTipoSolicitante == 7)).FirstOrDefault();

                    // Phase-two data supplies the first-payment and end dates, and its absence
                    // stops generation with a warning.
                    DataFaseII dataFase2 = db.DataFaseII.Where(x => x.IdSolicitud == Soli.IdSolicitud).FirstOrDefault();
                    if (dataFase2 == null)
                    {
                        resp.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        resp.DescripcionRespuesta = "No existe información registrada para la operación";
                        return resp;
                    }
                    // A guarantor of type 3 or 4 is optional. Whether one exists decides if clause
                    // (ii) of the introduction and the FIANZA_SOLIDARIA paragraph are written.
                    Solicitante fiador = db.Solicitante
                        .Include(x => x.Cliente)
                        .Where(x => x.IdSolicitud == Soli.IdSolicitud && (x.IdTipoSolicitante == 3 || x.IdTipoSolicitante == 4)).FirstOrDefault();

                    // This row is the first rate condition with IdTipoTasaReferencia 2. It is only
                    // tested for null, to decide whether the LIBOR paragraph is emitted; none of
                    // its values are read.
                    CondicionesTasaCotizacion tasas = db.CondicionesTasaCotizacion.Where(x => x.IdCotizacion == IdCotizacion && x.IdTipoTasaReferencia == 2).FirstOrDefault();

                    // The rate type starts undefined and changes only when the number and order of
                    // rate bands match one of the patterns in the switch.
                    TipoTasa tipoTasa = TipoTasa.Indefinido;
                    // Rate bands are sorted by Periodo because the switch and every later
                    // paragraph address them by position: First() is the opening band,
                    // ElementAt(1) the second and ElementAt(2) the third. PeriodoReajuste and
                    // TipoTasaReferencia are included because their descriptions feed the interest
                    // clauses.
                    List<CondicionesTasaCotizacion> tasasCot = db.CondicionesTasaCotizacion.Include("PeriodoReajuste").Include("TipoTasaReferencia").Where(x => x.IdCotizacion == IdCotizacion).OrderBy(q => q.Periodo).ToList();
                    // The band count selects the pattern, and zero bands or more than three leave
                    // the type undefined.
                    switch (tasasCot.Count)
                    {
                        // With one band, IdTipoTasa 1 gives a fixed rate and 2 gives a variable
                        // rate. Any other value leaves the type undefined.
                        case 1:
                            if (tasasCot.First().IdTipoTasa == 1)
                                tipoTasa = TipoTasa.TasaFija;
                            else if (tasasCot.First().IdTipoTasa == 2)
                                tipoTasa = TipoTasa.TasaVariable;
                            break;
                        // With two bands, the second must be of type 2. Bands [1,2] become
                        // TasaFijaVariable and [2,2] become TasaVariableEscalonada, while [1,1] or
                        // [2,1] match neither test.
                        case 2:
                            if (tasasCot.First().IdTipoTasa == 1 && tasasCot.ElementAt(1).IdTipoTasa == 2)
                                tipoTasa = TipoTasa.TasaFijaVariable;
                            else if (tasasCot.First().IdTipoTasa == 2 && tasasCot.ElementAt(1).IdTipoTasa == 2)
                                tipoTasa = TipoTasa.TasaVariableEscalonada;
                            break;
                        // With three bands, [1,1,2] counts as fixed-fixed-variable only when both
                        // fixed bands last exactly 12 months, which matches the instalment numbers
                        // thirteen and twenty-four written literally in that clause. [1,2,2] gives
                        // fixed-then-stepped-variable. For example, [1,1,2] with a 6-month first
                        // band fails both tests and stays undefined.
                        case 3:
                            if (tasasCot.First().IdTipoTasa == 1 && tasasCot.First().PlazoMeses == 12 && tasasCot.ElementAt(1).IdTipoTasa == 1 && tasasCot.ElementAt(1).PlazoMeses == 12 && tasasCot.ElementAt(2).IdTipoTasa == 2)
                                tipoTasa = TipoTasa.TasaFijaFijaVariable;
                            else if (tasasCot.First().IdTipoTasa == 1 && tasasCot.ElementAt(1).IdTipoTasa == 2 && tasasCot.ElementAt(2).IdTipoTasa == 2)
                                tipoTasa = TipoTasa.TasaFijaVariableEscalonada;
                            break;
                    }
                    // An undefined type aborts generation. The exception is caught below, and its
                    // message becomes the DescripcionRespuesta of an ERROR response.
                    if (tipoTasa == TipoTasa.Indefinido)
                        throw new Exception("Las condiciones crediticias no estan definidas para el documento.");
                    #endregion
                    // Values written as runs of underscores appear in the contract as blank lines,
                    // and nothing in this method replaces them with data.
                    string notario = "__________";
                    string oficina = "__________";
                    string donde = "__________";
                    string Solicitamte2 = string.Empty;
                    // The name joins four parts with single spaces, and a missing second name or
                    // second surname is replaced by one space. With first name "A", no second
                    // name, surname "B" and no second surname, the result is "A" + " " + " " + " "
                    // + "B" + " " + " ", that is "A   B  ", padding kept.
                    string NombreSolicitante = string.Format("{0} {1} {2} {3}",
                      solicitante.Cliente.PrimerNombre.Trim(), string.IsNullOrEmpty(solicitante.Cliente.SegundoNombre) ? " " : solicitante.Cliente.SegundoNombre.Trim(),
                      solicitante.Cliente.PrimerApellido.Trim(), string.IsNullOrEmpty(solicitante.Cliente.SegundoApellido) ? " " : solicitante.Cliente.SegundoApellido.Trim());

                    // Identification types 9 and 10 leave this flag false. That makes the
                    // introduction add a company-representation clause and makes the consent
                    // paragraph use the client's NombreRepresentanteLegal and NombreEmpresa.
                    bool cedulaSolicitante = false;
                    if (solicitante.Cliente.IdTipoIdentificacion != 9 && solicitante.Cliente.IdTipoIdentificacion != 10)
                        cedulaSolicitante = true;

                    // The representative's name uses the same four-part format as the applicant's
                    // name, so both alternatives carry the same spacing when a part is blank.
                    if (solicitanteRL != null)
                        Solicitamte2 = string.Format("{0} {1} {2} {3}",
                        solicitanteRL.Cliente.PrimerNombre.Trim(), string.IsNullOrEmpty(solicitanteRL.Cliente.SegundoNombre) ? " " : solicitanteRL.Cliente.SegundoNombre.Trim(),
                        solicitanteRL.Cliente.PrimerApellido.Trim(), string.IsNullOrEmpty(solicitanteRL.Cliente.SegundoApellido) ? " " : solicitanteRL.Cliente.SegundoApellido.Trim());
                    else
                        Solicitamte2 = NombreSolicitante;

                    string AgenciaRepLegal = "__________";
                    string NotarioRepLegal = "__________";
                    string LocalRepLegal = "__________";
                    string TomoRepLegal = "__________";
                    string FolioRepLegal = "__________";
                    string AsientoRepLegal = "__________";

                    string fiador1 = "__________";
                    // These strings are filled first from the guarantor and then reused for the
                    // applicant's own description, so each section resets or overwrites them
                    // before use.
                    string domicilioLegal = string.Empty;
                    string profesionLegal = string.Empty;
                    string vecinoDe = string.Empty;
                    string provinciaDM = string.Empty;
                    string cantonDM = string.Empty;
                    string distritoDM = string.Empty;
                    string dirExactaDM = string.Empty;
                    // The flag ends up true only when a guarantor is found. Every later branch on
                    // it concerns the guarantor text.
                    bool isRepLegalFilled = true;

                    #region fiador
                    if (fiador != null)
                    {
                        isRepLegalFilled = true;
                        // Unlike the applicant's name, a blank second name or second surname
                        // becomes an empty string here. So "A", no second name, "B" gives "A  B "
                        // with two inner spaces.
                        fiador1 = string.Format("{0} {1} {2} {3}",
                            fiador.Cliente.PrimerNombre.Trim(), string.IsNullOrEmpty(fiador.Cliente.SegundoNombre) ? "" : fiador.Cliente.SegundoNombre.Trim(),
                            fiador.Cliente.PrimerApellido.Trim(), string.IsNullOrEmpty(fiador.Cliente.SegundoApellido) ? "" : fiador.Cliente.SegundoApellido.Trim());
                        // The identification goes through getNumberName and is upper-cased, then
                        // placed after the name together with the adult-age statement.
                        fiador1 = string.Format("{0} , NUMERO DE IDENTIFICACION {1} , MAYOR DE EDAD", fiador1, getNumberName(fiador.Cliente.Identificacion).ToUpper());
                        // Marital status is optional. When its count is set, a value above 1
                        // appends the getNumberName text plus " VECES", and 1 or less appends "
                        // UNA VEZ". With description "X" and count 1 the text becomes ", X  UNA
                        // VEZ", with two spaces from the format and the literal.
                        if (fiador.Cliente.EstadoCivil != null)
                        {
                            domicilioLegal = string.Format(", {0}", fiador.Cliente.EstadoCivil.Descripcion.ToUpper());
                            if (fiador.Cliente.NumerosVecesEstadoCivil.HasValue)
                                domicilioLegal = string.Format("{0} {1}", domicilioLegal, (fiador.Cliente.NumerosVecesEstadoCivil > 1 ? getNumberName(fiador.Cliente.NumerosVecesEstadoCivil.ToString()).ToUpper() + " VECES" : " UNA VEZ"));
                        }
                        profesionLegal = fiador.Cliente.Profesion == null ? "" : ", " + fiador.Cliente.Profesion.Descripcion.ToUpper();
                        // Only the first address whose trimmed IdTipoDireccion is "DM" feeds each
                        // part. A missing address or a missing province yields null or empty,
                        // which the next line turns into an empty string.
                        provinciaDM = (fiador.Cliente.DireccionCliente.Where(e => e.IdTipoDireccion.Trim() == "DM").Select(e => e.Provincia == null ? "" : e.Provincia.Descripcion).FirstOrDefault());
                        // The province gets no leading separator, while canton, district and exact
                        // address each get ", ". That way they concatenate directly after "VECINO
                        // DE ".
                        provinciaDM = string.IsNullOrEmpty(provinciaDM) ? "" : provinciaDM.ToUpper() ?? "";
                        cantonDM = (fiador.Cliente.DireccionCliente.Where(e => e.IdTipoDireccion.Trim() == "DM").Select(e => e.Canton == null ? "" : e.Canton.Descripcion).FirstOrDefault());
                        cantonDM = string.IsNullOrEmpty(cantonDM) ? "" : ", " + cantonDM.ToUpper();
                        distritoDM = (fiador.Cliente.DireccionCliente.Where(e => e.IdTipoDireccion.Trim() == "DM").Select(e => e.Distrito == null ? "" : e.Distrito.Descripcion).FirstOrDefault());
                        distritoDM = string.IsNullOrEmpty(distritoDM) ? "" : ", " + distritoDM.ToUpper();
                        // The exact address gets its ", " prefix before trimming, so Trim removes
                        // only outer whitespace and keeps the comma. getNumberNameInText then
                        // processes the whole prefixed string.
                        dirExactaDM = (fiador.Cliente.DireccionCliente.Where(e => e.IdTipoDireccion.Trim() == "DM").Select(e => e.DirExacta).FirstOrDefault());
                        dirExactaDM = string.IsNullOrEmpty(dirExactaDM) ? "" : ", " + dirExactaDM.ToUpper();
                        dirExactaDM = getNumberNameInText(dirExactaDM.Trim()).ToUpper();
                        vecinoDe = "";
                        // The residence phrase is added when any of province, canton, district or
                        // exact address is non-blank. With province "P", canton "C" and the rest
                        // empty, it reads ", VECINO DE P, C".
                        if (!(string.IsNullOrWhiteSpace(provinciaDM) && string.IsNullOrWhiteSpace(cantonDM) && string.IsNullOrWhiteSpace(distritoDM)) || !string.IsNullOrWhiteSpace(dirExactaDM))
                            vecinoDe = ", VECINO DE " + provinciaDM + cantonDM + distritoDM + dirExactaDM;
                        // The full guarantor description joins name, identification, marital
                        // status, profession and residence, and ends with a trailing space. It
                        // feeds both clause (ii) and the FIANZA_SOLIDARIA paragraph.
                        fiador1 = string.Format("{0} {1}{2}{3} ", fiador1, domicilioLegal, profesionLegal, vecinoDe);
                    }
                    else
                    {
                        // Without a guarantor the text is empty and the flag is false, so clause
                        // (ii) and the surety paragraph are both left out.
                        isRepLegalFilled = false;
                        fiador1 = string.Empty;
                    }
                    #endregion

                    #region rep legal
                    // From here the shared variables are rebuilt from the main applicant, whose
                    // addresses and related descriptions were eager-loaded in the applicant query.
                    string cedulaRepLegal = getNumberName(solicitante.Cliente.Identificacion).ToUpper();
                    // domicilioLegal is reset because it may still hold the guarantor's marital
                    // status. The profession and address variables are all reassigned below.
                    domicilioLegal = "";
                    if (solicitante.Cliente.EstadoCivil != null)
                    {
                        domicilioLegal = string.Format(", {0}", solicitante.Cliente.EstadoCivil.Descripcion.ToUpper());
                        if (solicitante.Cliente.NumerosVecesEstadoCivil.HasValue)
                            domicilioLegal = string.Format("{0} {1}", domicilioLegal, (solicitante.Cliente.NumerosVecesEstadoCivil > 1 ? getNumberName(solicitante.Cliente.NumerosVecesEstadoCivil.ToString()).ToUpper() + " VECES" : " UNA VEZ"));
                    }
                    profesionLegal = solicitante.Cliente.Profesion == null ? "" : ", " + solicitante.Cliente.Profesion.Descripcion.ToUpper();
                    provinciaDM = (solicitante.Cliente.DireccionCliente.Where(e => e.IdTipoDireccion.Trim() == "DM").Select(e => e.Provincia == null ? "" : e.Provincia.Descripcion).FirstOrDefault());
                    provinciaDM = string.IsNullOrEmpty(provinciaDM) ? "" : provinciaDM.ToUpper() ?? "";
                    cantonDM = (solicitante.Cliente.DireccionCliente.Where(e => e.IdTipoDireccion.Trim() == "DM").Select(e => e.Canton == null ? "" : e.Canton.Descripcion).FirstOrDefault());
                    cantonDM = string.IsNullOrEmpty(cantonDM) ? "" : ", " + cantonDM.ToUpper();
                    distritoDM = (solicitante.Cliente.DireccionCliente.Where(e => e.IdTipoDireccion.Trim() == "DM").Select(e => e.Distrito == null ? "" : e.Distrito.Descripcion).FirstOrDefault());
                    distritoDM = string.IsNullOrEmpty(distritoDM) ? "" : ", " + distritoDM.ToUpper();
                    dirExactaDM = (solicitante.Cliente.DireccionCliente.Where(e => e.IdTipoDireccion.Trim() == "DM").Select(e => e.DirExacta).FirstOrDefault());
                    dirExactaDM = string.IsNullOrEmpty(dirExactaDM) ? "" : ", " + dirExactaDM.ToUpper();
                    dirExactaDM = getNumberNameInText(dirExactaDM.Trim()).ToUpper();

                    // vecinoDe is cleared so that the guarantor's residence phrase cannot carry
                    // over into the applicant's description when all the applicant's address parts
                    // are blank.
                    vecinoDe = "";
                    if (!(string.IsNullOrWhiteSpace(provinciaDM) && string.IsNullOrWhiteSpace(cantonDM) && string.IsNullOrWhiteSpace(distritoDM)) || !string.IsNullOrWhiteSpace(dirExactaDM))
                    {
                        vecinoDe = ", VECINO DE " + provinciaDM + cantonDM + distritoDM + dirExactaDM;
                    }
                    // This suffix is appended to the applicant's name in the nombre_comprador2
                    // field. It lists identification, the adult-age statement, marital status,
                    // profession and residence, in that order, with empty parts dropped.
                    string domicilioLegalRepLegal = ", NUMERO DE IDENTIFICACION " + cedulaRepLegal + ", MAYOR DE EDAD" + domicilioLegal + profesionLegal + vecinoDe;
                    #endregion

                    // This name is built with exactly the same expression as NombreSolicitante,
                    // and clause (iii) of the introduction is written only when the two strings
                    // differ.
                    string AgenciaOGeneralisimo = string.Format("{0} {1} {2} {3}",
                        solicitante.Cliente.PrimerNombre.Trim(), string.IsNullOrEmpty(solicitante.Cliente.SegundoNombre) ? " " : solicitante.Cliente.SegundoNombre.Trim(),
                        solicitante.Cliente.PrimerApellido.Trim(), string.IsNullOrEmpty(solicitante.Cliente.SegundoApellido) ? " " : solicitante.Cliente.SegundoApellido.Trim());
                    bool depFiador = true;
                    string fiadorLegal = "__________";
                    string fiadorCargo = "__________";
                    string fiadorOficina = "__________";
                    string FiadorNotario = "__________";
                    string fiadorTomo = "__________";
                    string fiadorFolio = "__________";
                    string fiadorAsiento = "__________";
                    string nombreRepAgencia = "__________";
                    string cargoRepAgencia = "__________";
                    // Agency, make, style and year descriptions are read without null checks on
                    // their navigation properties. A null one throws, and the catch turns that
                    // into an ERROR response.
                    string agenciaVehiculo = Coti.AgenciaVehiculo.Descripcion;
                    string domicilioAgencia = "__________";
                    string cedulaAgencia = "__________";
                    string tomoAgencia = "__________";
                    string folioAgencia = "__________";
                    string asientoAgencia = "__________";

                    string MarcaCarro = Coti.MarcaVehiculo.Descripcion;
                    string estiloCarro = Coti.EstiloVehiculo.Descripcion;
                    // The year description is converted to a string and passed through
                    // NL.Convertir. The result goes through getNumberName again when ano_carro is
                    // filled.
                    string anoCarro = NL.Convertir(System.Convert.ToString(Coti.AnnoVehiculo.Descripcion), false).ToUpper();
                    string chasisCarro = Gara.Chasis;
                    string motorCarro = "__________";
                    string numeroMotor = Gara.Motor;
                    // Optional collateral attributes fall back to an empty string, and numeric
                    // ones become text by concatenation with "". So a null value never reaches the
                    // template as text.
                    string combustible = Gara.TipoCombustible != null ? Gara.TipoCombustible.Descripcion : "";
                    string traccionCarro = Gara.TipoTraccion != null ? Gara.TipoTraccion.Descripcion : "";
                    string cilindradaCarro = Gara.Cilindrada != null ? "" + Gara.Cilindrada : "";
                    string colorCarro = Gara.Color != null ? Gara.Color : "";
                    string carroceriaCarro = Gara.CarroceriaVehiculo != null ? Gara.CarroceriaVehiculo.Descripcion : "";
                    string cilindrosCarro = Gara.NumCilindros != null ? "" + Gara.NumCilindros : "";
                    string capacidadCarro = Gara.Capacidad != null ? "" + Gara.Capacidad : "";
                    // fin datos garantia

                    int idMoneda = Coti.IdMoneda.Value;
                    string colonesOoro = "";
                    string moneda = "";
                    // Currency 0 gives the word " colones" with no appendix, and 1 gives "
                    // dólares" plus a clause defining dollars. Any other id leaves both empty, so
                    // amounts carry no currency word.
                    if (idMoneda == 0)
                    {
                        colonesOoro = " colones";
                        moneda = "";
                    }
                    else if (idMoneda == 1)
                    {
                        colonesOoro = " d\u00f3lares";
                        moneda = ", moneda de curso legal de los Estados Unidos de Am\u00e9rica (en adelante \u201cd\u00f3lares\u201d)";
                    }
                    // Loan amount and vehicle value are converted together with the currency word,
                    // using the same four-argument NL.Convertir form as the instalment below.
                    string monto_prestamoLetras = NL.Convertir(System.Convert.ToString(Coti.MontoPrestamo), false, colonesOoro, 0).ToUpper();
                    string valorVehiculo = NL.Convertir(System.Convert.ToString(Coti.ValorVehiculo), false, colonesOoro, 0).ToUpper();
                    // prima totals the Monto of every insurance row on the quote.
                    decimal? prima = 0;
                    decimal? prestamoMenosPrima = 0;
                    if (Coti != null)
                    {
                        if (Coti.SegurosCotizacion != null)
                            prima = Coti.SegurosCotizacion.Sum(e => e.Monto);
                        else
                            prima = 0;
                        // The instalment written into the contract is CuotaPrestamo minus the
                        // insurance total. With a quote instalment of 250000 and insurance rows of
                        // 15000 and 5000, the text is built from 230000. A null CuotaPrestamo
                        // makes the result null, and Convert.ToString then passes an empty string
                        // on.
                        prestamoMenosPrima = (Coti.CuotaPrestamo) - (prima ?? 0);
                    }
                    string cuota = NL.Convertir(System.Convert.ToString(prestamoMenosPrima), false, colonesOoro, 0).ToUpper();
                    string meses = NL.Convertir(System.Convert.ToString(Coti.PeriodoMesesCredito), false).ToUpper();

                    // Start month and year stay blank unless both first-payment dates exist.
                    string mesTEXT = "__________";
                    string annoPago = "__________";
                    if (dataFase2.FechaPrimerPagoCapital != null && dataFase2.FechaPrimerPagoInteres != null)
                    {
                        // The earlier of the two first-payment dates marks the start. If capital
                        // falls in month 3 and interest in month 2 of the same year, the interest
                        // date is used. On equal dates the capital branch runs, which gives the
                        // same month and year.
                        if (dataFase2.FechaPrimerPagoCapital <= dataFase2.FechaPrimerPagoInteres)
                        {
                            mesTEXT = getMonthName((int)dataFase2.FechaPrimerPagoCapital.Value.Month);
                            annoPago = NL.Convertir(System.Convert.ToString(dataFase2.FechaPrimerPagoCapital.Value.Year), false).ToUpper();
                        }
                        else
                        {
                            mesTEXT = getMonthName((int)dataFase2.FechaPrimerPagoInteres.Value.Month);
                            annoPago = NL.Convertir(System.Convert.ToString(dataFase2.FechaPrimerPagoInteres.Value.Year), false).ToUpper();
                        }
                    }
                    string mespago = "__________";
                    string annoPago2 = "__________";
                    // End month and year come from FechaFin alone and stay blank when it is null.
                    if (dataFase2.FechaFin != null)
                    {
                        mespago = getMonthName((int)dataFase2.FechaFin.Value.Month);
                        annoPago2 = NL.Convertir(System.Convert.ToString(dataFase2.FechaFin.Value.Year), false).ToUpper();
                    }
                    // The commission percentage is converted as stored, and its type text is
                    // always the constant "FLAT".
                    string comisionAcreedora = NL.Convertir(System.Convert.ToString(Coti.PorcComision), false).ToUpper();
                    string tipoComisionAcreedora = "FLAT";

                    #region formatos
                    // The introduction lists the appearing parties as (i) to (iv). Optional
                    // parties are added by the conditions below, while the agency representative
                    // in (iv) is always present.
                    StringBuilder Ante = new StringBuilder();
                    Ante.AppendFormat("NUMERO {0}: Ante m\u00ed, {1}, Notario P\u00fablico con oficina en la ciudad de San Jos\u00e9, {2}, comparecen: {3}", notario, oficina, donde, "");
                    // Clause (i) always gets a run of underscores where the name goes, not the
                    // applicant's name.
                    Ante.AppendFormat("(i) el se\u00f1or {0}",
                        "__________________________________________");
                    // For identification types 9 and 10, the representation clause is appended
                    // with seven arguments, and every one of them is still an underscore blank at
                    // this point.
                    if (!cedulaSolicitante)
                        Ante.AppendFormat(", en su condici\u00f3n de {0} con facultades de Apoderado General\u00edsimo sin l\u00edmite de suma de la sociedad de esta plaza {1}, domiciliada en {2}, c\u00e9dula jur\u00eddica n\u00famero {3}, personer\u00eda de la cual el suscrito Notario da fe y que se encuentra vigente con vista en el Registro P\u00fablico, Secci\u00f3n Mercantil al tomo {4}, folio {5}, asiento {6};",
                           AgenciaRepLegal, fiadorCargo, NotarioRepLegal, LocalRepLegal, TomoRepLegal, FolioRepLegal, AsientoRepLegal);
                    // Clause (ii) appears only when a guarantor was found, and it embeds the full
                    // guarantor description built earlier.
                    if (isRepLegalFilled == true)
                        Ante.AppendFormat("(ii) el se\u00f1or {0} (fiador en caso de que aplique);{1}",
                            fiador1, "");
                    if (NombreSolicitante != AgenciaOGeneralisimo)
                    {
                        Ante.AppendFormat("(iii) el se\u00f1or {0}",
                          AgenciaOGeneralisimo);
                        if (depFiador == false)
                            Ante.AppendFormat(", en su condici\u00f3n de {0} con facultades de Apoderado General\u00edsimo sin l\u00edmite de suma de la sociedad de esta plaza {1}, domiciliada en {2}, c\u00e9dula jur\u00eddica n\u00famero {3}, personer\u00eda de la cual el suscrito Notario da fe y que se encuentra vigente con vista en el Registro P\u00fablico, Secci\u00f3n Mercantil al tomo {4}, folio {5}, asiento {6}; {7}",
                                    fiadorLegal, fiadorCargo, fiadorOficina, FiadorNotario, fiadorTomo, fiadorFolio, fiadorAsiento, "");
                    }

                    // Clause (iv) closes the list and is always written. Its second part fills the
                    // company clause with blanks and ends with "y DICEN:".
                    Ante.AppendFormat("y; (iv) el se\u00f1or {0}",
                                nombreRepAgencia);
                    Ante.AppendFormat(", en su condici\u00f3n de {0} con facultades de Apoderado General\u00edsimo sin l\u00edmite de suma de la sociedad de esta plaza {1}, domiciliada en {2}, c\u00e9dula jur\u00eddica n\u00famero {3}, personer\u00eda de la cual el suscrito Notario da fe y que se encuentra vigente con vista en el Registro P\u00fablico, Secci\u00f3n Mercantil al tomo {4}, folio {5}, asiento {6}; y DICEN:",
                        cargoRepAgencia, "__________________________", domicilioAgencia, cedulaAgencia, tomoAgencia, folioAgencia, asientoAgencia);
                    #endregion
                    #region TERCERO
                    // Exactly one branch below writes the interest clause, chosen by the rate
                    // type. All six defined types have a branch, and undefined types were rejected
                    // earlier, so this builder is never left empty.
                    StringBuilder Tercero = new StringBuilder();
                    if (tipoTasa == TipoTasa.TasaFija)
                    {
                        // A fixed rate is stated as TasaReferencia + Spread of the single band.
                        // For example, a reference of 7.5 and a spread of 2 are written from 9.5.
                        string associationbeginning = NL.Convertir(System.Convert.ToString(tasasCot.First().TasaReferencia + tasasCot.First().Spread), false).ToUpper();
                        Tercero.AppendFormat("El Deudor pagar\u00e1 intereses corrientes calculados desde el d\u00eda del desembolso a una tasa de inter\u00e9s corriente fija pactada y aceptada entre Deudor y Acreedor equivalente a {0} por ciento anual.{1}"
                        , associationbeginning, "");
                    }
                    else if (tipoTasa == TipoTasa.TasaFijaVariable)
                    {
                        // The fixed part uses the first band's sum. Its PlazoMeses gives the fixed
                        // period and PlazoMeses + 1 the month the variable part starts, so a
                        // 24-month first band yields 24 and 25 before conversion.
                        string associationveryliberal = NL.Convertir(System.Convert.ToString(tasasCot.First().TasaReferencia + tasasCot.First().Spread), false).ToUpper();
                        string Onezerointerest = NL.Convertir(System.Convert.ToString(tasasCot.First().PlazoMeses), false).ToUpper();

                        string zeroone = NL.Convertir(System.Convert.ToString(tasasCot.First().PlazoMeses + 1), false).ToUpper();
                        // The reset-period description is lower-cased because the clause appends
                        // "mente" straight to it to form an adverb. A description "mensual" would
                        // read "mensualmente".
                        string interestmeantquarantine = tasasCot.ElementAt(1).PeriodoReajuste.Descripcion.ToLower();
                        // The reference-rate description goes through
                        // TipoTasaReferenciaDescripcion before it is placed after the word "Tasa".
                        string intersemoneybag = TipoTasaReferenciaDescripcion(tasasCot.ElementAt(1).TipoTasaReferencia.Descripcion);
                        string spreadintermonetary = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(1).Spread), false).ToUpper();
                        Tercero.AppendFormat("El Deudor pagar\u00e1 intereses corrientes calculados a partir del primer mes del desembolso del cr\u00e9dito, a una tasa de inter\u00e9s corriente pactada y aceptada entre Deudor y Acreedor equivalente a {0} por ciento anual, la cual ser\u00e1 fija durante los primeros {1} meses de pago del cr\u00e9dito. A partir de la cuota que se pague en el mes {2} y por el resto del plazo del cr\u00e9dito, el Deudor pagar\u00e1 intereses corrientes calculados desde el d\u00eda del desembolso a una tasa de inter\u00e9s corriente pactada y aceptada entre Deudor y Acreedor, variable, revisable y ajustable {3}mente equivalente a la Tasa {4} vigente en la fecha del c\u00e1lculo, m\u00e1s {5} puntos porcentuales anuales.{6}"
                        , associationveryliberal, Onezerointerest, zeroone, interestmeantquarantine, intersemoneybag, spreadintermonetary, "");
                    }
                    else if (tipoTasa == TipoTasa.TasaVariable)
                    {
                        // A purely variable rate uses only the first band's reset period,
                        // reference type and spread, and this clause states no floor.
                        string simplyreminderreflection = tasasCot.First().PeriodoReajuste.Descripcion.ToLower();
                        string botassociation = TipoTasaReferenciaDescripcion(tasasCot.First().TipoTasaReferencia.Descripcion);
                        string associationintermonetarylonely = NL.Convertir(System.Convert.ToString(tasasCot.First().Spread), false).ToUpper();
                        Tercero.AppendFormat("El Deudor pagar\u00e1 intereses corrientes calculados desde el d\u00eda del desembolso a una tasa de inter\u00e9s corriente pactada y aceptada entre Deudor y Acreedor, variable, revisable y ajustable {0}mente equivalente a la Tasa {1} vigente en la fecha del c\u00e1lculo, m\u00e1s {2} puntos porcentuales anuales.",
                        simplyreminderreflection, botassociation, associationintermonetarylonely, "");
                    }
                    else if (tipoTasa == TipoTasa.TasaFijaFijaVariable)
                    {
                        // Both fixed bands are stated as reference plus spread, for instalments
                        // one to twelve and thirteen to twenty-four. Those instalment numbers are
                        // literal in the text, which matches the 12-month condition checked in the
                        // switch.
                        string ssa12 = NL.Convertir(System.Convert.ToString(tasasCot.First().TasaReferencia + tasasCot.First().Spread), false).ToUpper();

                        string associationveryliberalintermonetarylonely = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(1).TasaReferencia + tasasCot.ElementAt(1).Spread), false).ToUpper();

                        // The third band supplies the variable part's reset period, reference,
                        // spread and TasaMinima, and the clause states TasaMinima as a floor.
                        string associationveryliberal = tasasCot.ElementAt(2).PeriodoReajuste.Descripcion.ToLower();
                        string intersemoneybag = TipoTasaReferenciaDescripcion(tasasCot.ElementAt(2).TipoTasaReferencia.Descripcion);
                        string spreadintermonetary = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(2).Spread), false).ToUpper();
                        string Tasa__ = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(2).TasaMinima), false).ToUpper();
                        Tercero.AppendFormat("El Deudor pagar\u00e1 intereses corrientes calculados a partir del desembolso del cr\u00e9dito, a una tasa de inter\u00e9s corriente pactada y aceptada entre Deudor y Acreedor equivalente a {0} por ciento anual, la cual ser\u00e1 fija durante las primeras " +
                        "doce cuotas del cr\u00e9dito. A partir de la cuota d\u00e9cimo tercera y hasta la cuota vig\u00e9sima cuarta inclusive, el Deudor pagar\u00e1 intereses corrientes calculados a partir del desembolso del cr\u00e9dito, a una tasa de inter\u00e9s corriente fija pactada y aceptada entre Deudor y Acreedor equivalente a {1} por ciento anual. A partir de la cuota vig\u00e9sima quinta y por el resto del plazo, el Deudor pagar\u00e1 intereses corrientes "
                        + "calculados desde el d\u00eda del desembolso a una tasa de inter\u00e9s corriente pactada y aceptada entre Deudor y Acreedor, variable, revisable y ajustable {2}mente equivalente a la Tasa {3} vigente en la fecha del c\u00e1lculo, m\u00e1s {4} puntos porcentuales anuales, esta tasa nunca podr\u00e1 ser inferior a {5} por ciento anual.{6}"
                        , ssa12, associationveryliberalintermonetarylonely, associationveryliberal, intersemoneybag
                        , spreadintermonetary, Tasa__, "");
                    }
                    else if (tipoTasa == TipoTasa.TasaFijaVariableEscalonada)
                    {
                        // Band boundaries are cumulative. With a 12-month first band and a
                        // 24-month second band, the fixed part covers 12 instalments, the first
                        // variable band runs from 13 to 36, and the second variable band starts at
                        // 37.
                        string tasabond = NL.Convertir(System.Convert.ToString(tasasCot.First().TasaReferencia + tasasCot.First().Spread), false).ToUpper();

                        string Onezerointerest = NL.Convertir(System.Convert.ToString(tasasCot.First().PlazoMeses), false).ToUpper();
                        string zeroone = NL.Convertir(System.Convert.ToString(tasasCot.First().PlazoMeses + 1), false).ToUpper();
                        string sobreIS = NL.Convertir(System.Convert.ToString(tasasCot.First().PlazoMeses + tasasCot.ElementAt(1).PlazoMeses), false).ToUpper();
                        string sobreISinTranquinaIS = NL.Convertir(System.Convert.ToString(tasasCot.First().PlazoMeses + tasasCot.ElementAt(1).PlazoMeses + 1), false).ToUpper();
                        // The second and third bands each contribute their own reset period,
                        // reference, spread and floor, written into two consecutive sentences.
                        string associationveryliberal = tasasCot.ElementAt(1).PeriodoReajuste.Descripcion.ToLower();
                        string intersemoneybag = TipoTasaReferenciaDescripcion(tasasCot.ElementAt(1).TipoTasaReferencia.Descripcion);
                        string spreadintermonetary = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(1).Spread), false).ToUpper();
                        string Tasa__ = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(1).TasaMinima), false).ToUpper();
                        string associationveryliberalNOxIS = tasasCot.ElementAt(2).PeriodoReajuste.Descripcion.ToLower();
                        string intersemoneybagNOxIS = TipoTasaReferenciaDescripcion(tasasCot.ElementAt(2).TipoTasaReferencia.Descripcion);
                        string spreadintermonetaryNOxIs = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(2).Spread), false).ToUpper();
                        string TasaNOxIS = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(2).TasaMinima), false).ToUpper();
                        Tercero.AppendFormat("El Deudor pagar\u00e1 intereses corrientes calculados a partir del desembolso del cr\u00e9dito, a una tasa de inter\u00e9s corriente pactada y aceptada entre Deudor y Acreedor equivalente a {0} por ciento anual, la cual ser\u00e1 fija durante las primeras {1} cuotas del cr\u00e9dito. A partir de la cuota {2} y hasta la cuota {3} inclusive, el Deudor pagar\u00e1 intereses corrientes calculados desde el d\u00eda del desembolso a una tasa de inter\u00e9s corriente pactada y aceptada entre Deudor y Acreedor, variable, revisable y ajustable {4}mente equivalente a la tasa {5} vigente en la fecha del c\u00e1lculo, m\u00e1s {6} puntos porcentuales anuales, esta tasa nunca podr\u00e1 ser inferior a {7} por ciento.",
                        tasabond, Onezerointerest, zeroone, sobreIS, associationveryliberal, intersemoneybag, spreadintermonetary, Tasa__);
                        Tercero.AppendFormat(" A partir de la cuota {0} y por el resto del plazo del cr\u00e9dito, el Deudor pagar\u00e1 intereses corrientes sobre saldos insolutos a una tasa de inter\u00e9s variable, revisable y ajustable {1}mente equivalente a la Tasa {2} vigente en la fecha del c\u00e1lculo, m\u00e1s {3} puntos porcentuales anuales y esta tasa nunca podr\u00e1 ser inferior a {4} por ciento anual.",
                        sobreISinTranquinaIS, associationveryliberalNOxIS, intersemoneybagNOxIS, spreadintermonetaryNOxIs, TasaNOxIS);
                        Tercero.AppendFormat("{0}", "");
                    }
                    else if (tipoTasa == TipoTasa.TasaVariableEscalonada)
                    {
                        // Both bands are variable. The first is described with no start
                        // instalment, and the second starts at the first band's PlazoMeses + 1, so
                        // a 12-month first band hands over at instalment 13.
                        string sht = tasasCot.First().PeriodoReajuste.Descripcion.ToLower();
                        string SHT = TipoTasaReferenciaDescripcion(tasasCot.First().TipoTasaReferencia.Descripcion);
                        string SHTM = NL.Convertir(System.Convert.ToString(tasasCot.First().Spread), false).ToUpper();
                        string Tasa__ = NL.Convertir(System.Convert.ToString(tasasCot.First().TasaMinima), false).ToUpper();
                        string isISbIS = NL.Convertir(System.Convert.ToString(tasasCot.First().PlazoMeses + 1), false).ToUpper();
                        string Per = tasasCot.ElementAt(1).PeriodoReajuste.Descripcion.ToLower();
                        string iSbIS = TipoTasaReferenciaDescripcion(tasasCot.ElementAt(1).TipoTasaReferencia.Descripcion);
                        string iSbISIS = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(1).Spread), false).ToUpper();
                        string Taza___ = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(1).TasaMinima), false).ToUpper();
                        Tercero.AppendFormat("El Deudor pagar\u00e1 intereses corrientes calculados desde el d\u00eda del desembolso a una tasa de inter\u00e9s corriente pactada y aceptada entre Deudor y Acreedor, variable, revisable y ajustable {0}mente equivalente a la Tasa {1} vigente en la fecha del c\u00e1lculo, m\u00e1s {2} puntos porcentuales anuales, esta tasa nunca podr\u00e1 ser inferior a {3} por ciento.",
                        sht, SHT, SHTM, Tasa__);
                        Tercero.AppendFormat(" A partir de la cuota {0} y por el resto del plazo del cr\u00e9dito, el Deudor pagar\u00e1 intereses corrientes sobre saldos insolutos a una tasa de inter\u00e9s variable, revisable y ajustable {1}mente equivalente a la Tasa {2} vigente en la fecha del c\u00e1lculo, m\u00e1s {3} puntos porcentuales anuales y esta tasa nunca podr\u00e1 ser inferior a {4} por ciento anual.",
                        isISbIS, Per, iSbIS, iSbISIS, Taza___);
                        Tercero.AppendFormat("{0}", "");
                    }
                    #endregion

                    #region LIBOR

                    // The LIBOR definition paragraph is written only when the rate-condition row
                    // read earlier with IdTipoTasaReferencia 2 exists. Otherwise the LIBOR field
                    // is sent empty.
                    StringBuilder Libor = new StringBuilder();
                    if (tasas != null)
                        Libor.AppendFormat("Para los efectos de \u00e9sta cl\u00e1usula se entiende como Libor (London Interbank Offered Rate) la tasa de inter\u00e9s anualizada, en d\u00f3lares, para dep\u00f3sitos seg\u00fan lo establece el “Dow Jones Telerate Service”, en su página tres mil setecient" +
                        "os cincuenta (o, si esta página o tal servicio ofrecido por el “Dow Jones Telerate Service” no fuere puesto a disposición del público, por cualquier motivo, cualquier otra página o servicio, según sea el caso, que el Acreedor seleccione como parámetro para establecer la tasa Libor a las once horas, o en la hora más cercana en que fuere puesto a disposición del público, dos días antes de las fechas "
                        + "establecidas para la revisión de la tasa de interés. Si el Acreedor no hubiere seleccionado otro servicio alternativo que defina la tasa Libor, ésta se entenderá como la tasa Libor que el Banco Central de Costa Rica comunique dos días antes de las fechas establecidas para la revisión de la tasa de interés.");

                    #endregion
                    #region PF
                    StringBuilder PF = new StringBuilder();
                    bool repoPrime = false;
                    if (repoPrime == true)
                        PF.AppendFormat("La tasa PRIME RATE será la que publique el periódico Wall Street Journal. Si al momento de la revisión el periódico Wall Street Journal no publica dicha tasa, entonces la Acreedora tendrá derecho a establecer la tasa basada en la Tasa Prime Rate cotizada por el Banco de mayores activos en la plaza de Nueva York, Estados Unidos de América, y el Deudor se compromete a aceptarlo.");
                    #endregion
                    #region constancia
                    // Only variable and stepped-variable types put text into this builder. The
                    // other non-fixed types just fill benTxo1, benTxo2 and the floor value,
                    // leaving CONSTANCIA_TASA_VARIABLE empty. For a fixed rate nothing here runs
                    // and benTxo2 stays empty.
                    StringBuilder DestTasIS = new StringBuilder();
                    bool Tanz = true;
                    string benTxo1 = "";
                    string benTxo2 = "";
                    // The band read below is the first variable one: band one for purely variable
                    // types, band two when one fixed band comes first, and band three after two
                    // fixed bands.
                    if (tipoTasa != TipoTasa.TasaFija)
                    {
                        string Associterm = "0";
                        if (tipoTasa == TipoTasa.TasaVariable || tipoTasa == TipoTasa.TasaVariableEscalonada)
                        {
                            // A null or zero TasaMinima means no floor, so the sentence ends
                            // without the floor phrase. A floor of 4 adds the phrase built from 4.
                            if (tasasCot.First().TasaMinima == null || tasasCot.First().TasaMinima == 0)
                                Tanz = false;
                            else
                                Tanz = true;
                            // The record states the band's TasaReferencia alone, without its
                            // spread.
                            benTxo1 = NL.Convertir(System.Convert.ToString(tasasCot.First().TasaReferencia), false).ToUpper();
                            Associterm = NL.Convertir(System.Convert.ToString(tasasCot.First().TasaMinima), false).ToUpper();
                            benTxo2 = tasasCot.First().PeriodoReajuste.Descripcion.ToLower();
                            DestTasIS.AppendFormat("Se deja constancia de que la tasa actual variable, revisable y ajustable de inter\u00e9s corriente es de {0} por ciento anual", benTxo1);
                            if (Tanz == true)
                            {
                                DestTasIS.AppendFormat(" y esta tasa nunca podrá ser inferior a {0} por ciento anual", Associterm);
                            }
                            DestTasIS.AppendFormat(".");
                        }
                        else if (tipoTasa == TipoTasa.TasaFijaVariable || tipoTasa == TipoTasa.TasaFijaVariableEscalonada)
                        {
                            if (tasasCot.ElementAt(1).TasaMinima == null || tasasCot.ElementAt(1).TasaMinima == 0)
                                Tanz = false;
                            else
                                Tanz = true;
                            benTxo1 = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(1).TasaReferencia), false).ToUpper();
                            Associterm = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(1).TasaMinima), false).ToUpper();
                            benTxo2 = tasasCot.ElementAt(1).PeriodoReajuste.Descripcion.ToLower();
                        }
                        else if (tipoTasa == TipoTasa.TasaFijaFijaVariable)
                        {
                            if (tasasCot.ElementAt(2).TasaMinima == null || tasasCot.ElementAt(2).TasaMinima == 0)
                                Tanz = false;
                            else
                                Tanz = true;
                            benTxo1 = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(2).TasaReferencia), false).ToUpper();
                            Associterm = NL.Convertir(System.Convert.ToString(tasasCot.ElementAt(2).TasaMinima), false).ToUpper();
                            benTxo2 = tasasCot.ElementAt(2).PeriodoReajuste.Descripcion.ToLower();
                        }
                    }
                    #endregion
                    #region CUARTO
                    // The revision sentence is written only for types that open with a fixed band.
                    // It states that review happens once the fixed period has ended.
                    StringBuilder Criminal = new StringBuilder();
                    if (tipoTasa == TipoTasa.TasaFijaFijaVariable || tipoTasa == TipoTasa.TasaFijaVariable || tipoTasa == TipoTasa.TasaFijaVariableEscalonada)
                    {
                        Criminal.AppendFormat("La revisión de la tasa del crédito será realizada una vez concluido el plazo durante el cual se ha otorgado una tasa fija.");

                    }
                    #endregion
                    #region QUINTO
                    // Every non-fixed type gets the instalment-adjustment sentence. Its revision
                    // frequency is benTxo2, the reset period of the band chosen in the rate-record
                    // section.
                    StringBuilder Criname = new StringBuilder();
                    if (tipoTasa != TipoTasa.TasaFija)
                    {
                        Criname.AppendFormat("La Acreedora queda facultada para que cuando varíe la tasa de interés varíe también la cuota con el fin de adecuar los pagos al plazo del crédito. Las futuras revisiones se seguirán realizando de forma {0} a partir de la fecha en que procede la primera revisión.", benTxo2);
                    }
                    #endregion
                    #region EXTRA
                    // The consent paragraph speaks in the applicant's own name unless the
                    // identification type is 9 or 10. In that case it uses the representative name
                    // and company name stored on the client.
                    StringBuilder Logioc = new StringBuilder();
                    bool NELonger = false;
                    if (cedulaSolicitante)
                        Logioc.AppendFormat("Manifiesta {0} de calidades antes dichas y en condición personal, por ser la propietaria del bien pignorado, consiente en el gravamen.", NombreSolicitante);
                    else if (!cedulaSolicitante)
                    {
                        Logioc.AppendFormat("Manifiesta {0} de calidades antes dichas y en condición de representante de la sociedad {1},", solicitante.Cliente.NombreRepresentanteLegal, solicitante.Cliente.NombreEmpresa);
                        if (NELonger == false)
                            Logioc.AppendFormat("por ser propiedad de su representada del bien pignorado, consiente en el gravamen.");
                        else
                        {
                            Logioc.AppendFormat("debidamente autorizado para este acto según consta en acuerdo de {0} número {1} celebrada el {2},", "#tipo acuerdo#", "#numero acuerdo", "#fecha acuerdo#");
                            Logioc.AppendFormat("protocolizado en escritura número {0} otorgada ante el Notario Público {1} de fecha {2} visible al folio {3} del tomo {4} de dicho Notario Público,", "#escritura#", "#notario_publico#", "#fecha#", "#folio#", "#tomo#");
                            Logioc.AppendFormat("por ser propiedad de su representada del bien pignorado, consiente en el gravamen.");
                        }
                    }

                    #endregion
                    #region fia

                    // The surety paragraph is written only when a guarantor exists, and it embeds
                    // the same guarantor description used in clause (ii).
                    StringBuilder FIANZA = new StringBuilder();
                    if (isRepLegalFilled == true)
                        FIANZA.AppendFormat("(ii) FIANZA SOLIDARIA: Comparece en este acto el señor {0} y dice que en su condición personal se constituye en forma expresa e irrevocable en fiador solidario del Deudor a favor del Acreedor, con respecto al préstamo aquí concedido, garantizando así el monto total del crédito, los intereses corrientes y en su caso moratorios, comprometiéndose a su pago total en caso de incumplimiento. Autoriza expresamente al Acreedor, para que saque a remate cualquier bien o bienes de su propiedad, sin trámite en caso de hacerse efectivas las garantías. Indica además que desde ahora consiente en prórrogas o renovaciones eventuales que la Acreedora llegue libre y voluntariamente a conceder, sin que se le consulte ni notifique, aceptando como suyas todas y cada una de las renuncias, estipulaciones, expresadas por el Deudor, renuncia expresamente a su domicilio y al  requerimiento de pago, dándole a la fianza el carácter de título ejecutivo, de cuyo valor y trascendencia legales queda entendido. Igualmente el fiador manifiesta que renuncia en forma irrevocable en favor del Acreedor al beneficio de excusión."
                            , fiador1);

                    #endregion

                    #region
                    // The service client is disposed when generation ends, whether it succeeds or
                    // throws.
                    using (WCFDocumentosClient wcfDocumentosClient = new WCFDocumentosClient())
                    {
                        Entrada entrada = new Entrada();
                        entrada.TipoDb = TipoDB.SQLServer;
                        // The output format is cast straight from the integer parameter to
                        // FormatoSalida with no range check. The caller's value therefore has to
                        // be one the service accepts.
                        entrada.Formato = (FormatoSalida)formato;
                        // Connection string, source and filter are left null, so all content in
                        // this request arrives through CamposAdicionales.
                        entrada.ConnectionString = null;

                        DocumentoDB plantillaVW = new DocumentoDB();
                        // The template path joins the directory from getRutaPlantillasDocumentos
                        // and a fixed file name with a backslash separator.
                        plantillaVW.Ruta = getRutaPlantillasDocumentos() + "\\Documento de Prenda Zenrolix DINAMICO.docx";
                        plantillaVW.Fuente = null;
                        plantillaVW.Filtro = null;
                        plantillaVW.NumeroCopias = 1;
                        // Each Campo pairs a literal field name with its text, and fields are
                        // added in a fixed order.
                        plantillaVW.CamposAdicionales = new List<ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.Campo>();
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "INTRODUCCION", Valor = Ante.ToString() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "nombre_sociedad_agencia", Valor = agenciaVehiculo });
                        // Every vehicle attribute is sent twice with identical values, once under
                        // its plain name and once with a 2 suffix. Most values go through
                        // getNumberName and ToUpper, while fuel, traction, colour and body type
                        // are only upper-cased.
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "marca_carro", Valor = getNumberName(MarcaCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "marca_carro2", Valor = getNumberName(MarcaCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "estilo_carro", Valor = getNumberName(estiloCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "estilo_carro2", Valor = getNumberName(estiloCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "ano_carro", Valor = getNumberName(anoCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "ano_carro2", Valor = getNumberName(anoCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "chasis_carro", Valor = getNumberName(chasisCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "chasis_carro2", Valor = getNumberName(chasisCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "marca_motor_carro", Valor = getNumberName(motorCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "marca_motor_carro2", Valor = getNumberName(motorCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "numero_motor_carro", Valor = getNumberName(numeroMotor).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "numero_motor_carro2", Valor = getNumberName(numeroMotor).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "combustible_carro", Valor = combustible.ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "combustible_carro2", Valor = combustible.ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "traccion_carro", Valor = traccionCarro.ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "traccion_carro2", Valor = traccionCarro.ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "cilindrada_carro", Valor = getNumberName(cilindradaCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "cilindrada_carro2", Valor = getNumberName(cilindradaCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "color_carro", Valor = colorCarro.ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "color_carro2", Valor = colorCarro.ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "carroceria_carro", Valor = carroceriaCarro.ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "carroceria_carro2", Valor = carroceriaCarro.ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "cilindros_carro", Valor = getNumberName(cilindrosCarro).ToUpper() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "cilindros_carro2", Valor = getNumberName(cilindrosCarro).ToUpper() });
                        // Capacity gets " PERSONAS" appended even when the capacity value is
                        // empty.
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "capacidad_carro", Valor = getNumberName(capacidadCarro).ToUpper() + " PERSONAS" });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "capacidad_carro2", Valor = getNumberName(capacidadCarro).ToUpper() + " PERSONAS" });
                        // The three buyer fields differ. nombre_comprador has the plain applicant
                        // name, nombre_comprador2 adds the identification, marital, profession and
                        // residence suffix, and nombre_comprador3 holds the representative's name
                        // when one exists.
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "nombre_comprador", Valor = NombreSolicitante });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "valor_vehiculo", Valor = valorVehiculo });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "nombre_representate_agencia", Valor = nombreRepAgencia });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "nombre_sociedad_agencia2", Valor = agenciaVehiculo });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "nombre_comprador2", Valor = NombreSolicitante + domicilioLegalRepLegal });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "monto_prestamo2", Valor = monto_prestamoLetras });
                        // moneda_en_letras is always empty. The currency word goes to
                        // moneda_en_letras2 and the dollar appendix to APENDIX_MONEDA.
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "moneda_en_letras", Valor = "" });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "APENDIX_MONEDA", Valor = moneda });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "cuotas_mensuales", Valor = meses });
                        // monto_prestamo3 carries the instalment minus insurance, not the loan
                        // amount.
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "monto_prestamo3", Valor = cuota });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "moneda_en_letras2", Valor = colonesOoro });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "mes_en_letras_inicio_pago_cuotas", Valor = mesTEXT });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "ano_en_letras_inicio_pago_cuotas", Valor = annoPago });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "mes_en_letras_fin_pago_cuotas", Valor = mespago });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "ano_en_letras_fin_pago_cuotas", Valor = annoPago2 });
                        // The conditional paragraphs are always sent, possibly as empty strings,
                        // so each of these fields gets a value even when its clause does not
                        // apply.
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "TERCERO", Valor = Tercero.ToString() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "LIBOR", Valor = Libor.ToString() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "PRIME_RATE", Valor = PF.ToString() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "CONSTANCIA_TASA_VARIABLE", Valor = DestTasIS.ToString() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "REVISION_TASA_FIJA", Valor = Criminal.ToString() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "REVISION_TASA_VARIABLE", Valor = Criname.ToString() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "comision_acreedora", Valor = comisionAcreedora });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "tipo_comision_acreedora", Valor = tipoComisionAcreedora });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "nombre_comprador3", Valor = Solicitamte2 });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "CONSENTIMIENTO", Valor = Logioc.ToString() });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "FIANZA_SOLIDARIA", Valor = FIANZA.ToString() });
                        // The generation time and date fields are sent as underscore blanks.
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "hora_de_generacion", Valor = "________" });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "dia_generacion", Valor = "________" });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "mes_en_letra_generacion", Valor = "________" });
                        plantillaVW.CamposAdicionales.Add(new Campo { Nombre = "ano_en_letra_generacion", Valor = "________" });
                        // Signatures, images and tables are null and the extra-table list is
                        // empty, so the request carries only text fields.
                        plantillaVW.Firmas = null;
                        plantillaVW.Imagenes = null;
                        plantillaVW.Tablas = null;
                        plantillaVW.TablasAdicionales = new List<Tabla>();
                        // The request holds exactly this one template.
                        entrada.Plantillas = new List<ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.DocumentoDB> { (plantillaVW) };
                        // A false Resultado is turned into an exception that carries the service's
                        // Error text. That way service failures are reported and logged through
                        // the same catch as other errors.
                        ResultadoGeneracion resp_WCF = wcfDocumentosClient.GenerarDocumento(entrada);
                        if (resp_WCF.Resultado)
                        {
                            // On success the virtual and physical paths of the generated file are
                            // returned with EXITOSO, and DescripcionRespuesta is left unset.
                            resp.url = resp_WCF.RutaVirtual;
                            resp.path = resp_WCF.RutaFisica;
                            resp.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        }
                        else
                            throw new Exception(resp_WCF.Error);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The caller gets only the outermost message. The log gets the outer exception
                // first and then each inner exception in turn until the chain ends.
                resp.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resp.DescripcionRespuesta = ex.Message;
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
                Exception inner = ex.InnerException;
                while (inner != null)
                {
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", inner);
                    inner = inner.InnerException;
                }
            }
            // Every path that does not return early reaches this line, carrying either the success
            // paths or the ERROR code and message.
            return resp;
        }
    }
}
