/*
 * Produces a vehicle pledge contract for one quotation. It reads the quotation, request, debtor,
 * vehicle brand, guarantee, agency and rate periods from PrendarioContext and sends them to the
 * WCFDocumentos service as named template fields. The single action first checks each required
 * record and returns a warning response at the first one missing. It then derives three optional
 * facts (guarantor present, LIBOR reference present, rate-period combination), and a failed lookup
 * for any of them is logged and left at its default. Those facts pick one of 24 Word templates
 * under getRutaPlantillasDocumentos(), after which the cp-prefixed fields are filled and
 * GenerarDocumento is called. Any exception, including a rejected rate combination or a failed
 * generation, ends in an ERROR response carrying the exception message.
 */
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        /// <summary>
        /// GET action that renders the pledge document for quotation IdCotizacion; formato is cast
        /// straight to WCFDocumentos.FormatoSalida without a range check. Outcomes are reported
        /// through CodigoRespuesta rather than HTTP status: ADVERTENCIA when a required record is
        /// missing, EXITOSO with url and path when the service succeeds, ERROR with the exception
        /// message otherwise.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse ImprimirDocumentoPrenda(int IdCotizacion, int formato)
        {
            // The single response object is filled in on every path, early warning returns
            // included, and is what the method hands back at the end.
            JsonDocumentoResponse jDocumento = new JsonDocumentoResponse();

            try
            {
                // The numbered "Flag" entries record how far a request got, so the last flag
                // written before an error locates the failing step.
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 1");

                // The context is disposed by the using block on every exit, including the early
                // warning returns below and exceptions that reach the outer catch.
                using (PrendarioContext dbEsquemas = new PrendarioContext())
                {
                    // Moneda, AnnoVehiculo and EstiloVehiculo are eager-loaded because their
                    // Descripcion values feed the cpMoneda, cpAnio and cpEstilo fields later.
                    // FirstOrDefault yields null for an unknown id, which is handled next.
                    var cot = dbEsquemas.Cotizacion.Include(q => q.Moneda).Include(q => q.AnnoVehiculo).Include(q => q.EstiloVehiculo).Where(q => q.IdCotizacion == IdCotizacion).FirstOrDefault();
                    // Each required lookup in this chain follows the same pattern: stop at the
                    // first missing record and return ADVERTENCIA with a message naming it, so
                    // later steps can dereference these objects without null checks.
                    if (cot == null)
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "Cotizacion no existe";
                        return jDocumento;
                    }

                    // Only the first request linked to the quotation is used; if several exist,
                    // which one is picked is not defined by an ordering here.
                    var sol = dbEsquemas.Solicitud.Where(q => q.IdCotizacion == IdCotizacion).FirstOrDefault();
                    if (sol == null)
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "IdSolicitud no existe";
                        return jDocumento;
                    }

                    // IdTipoSolicitante 1 selects the applicant whose client becomes the debtor;
                    // guarantors are looked up separately with types 3 and 4.
                    var solic = dbEsquemas.Solicitante.Where(q => q.IdSolicitud == sol.IdSolicitud && q.IdTipoSolicitante == 1).FirstOrDefault();
                    if (solic == null)
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "Solicitante no existe";
                        return jDocumento;
                    }

                    // The debtor's name parts are later concatenated into cpCliente and the
                    // cpDeudor fields.
                    Cliente deudor = dbEsquemas.Cliente.Where(q => q.IdCliente == solic.IdCliente).FirstOrDefault();
                    if (deudor == null)
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "Cliente no existe";
                        return jDocumento;
                    }

                    // The brand is read from the quotation's IdMarcaVehiculo, not from the
                    // guarantee record.
                    var mc = dbEsquemas.MarcaVehiculo.Where(q => q.IdMarcaVehiculo == cot.IdMarcaVehiculo).FirstOrDefault();
                    if (mc == null)
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "MarcaVehiculo no existe";
                        return jDocumento;
                    }

                    // The guarantee supplies the vehicle's physical data (chassis, engine, colour,
                    // cylinders, capacity). TipoCombustible and TipoTraccion are eager-loaded for
                    // cpCombustible and cpTraccion.
                    var gar = dbEsquemas.Garantia.Include(q => q.TipoCombustible).Include(q => q.TipoTraccion).Where(t => t.IdSolicitud == sol.IdSolicitud).FirstOrDefault();
                    if (gar == null)
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "Garantia no existe";
                        return jDocumento;
                    }

                    // The agency description is written into the three cpAgencia fields.
                    var ag = dbEsquemas.AgenciaVehiculo.Where(q => q.IdAgenciaVehiculo == cot.IdAgenciaVehiculo).FirstOrDefault();
                    if (ag == null)
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "AgenciaVehiculo no existe";
                        return jDocumento;
                    }

                    // DataFaseII holds the operation number and the first-capital-payment and end
                    // dates used for the cpMesCuota, cpAnioCuota, cpMesFin and cpAnioFin fields.
                    var dtII = dbEsquemas.DataFaseII.Where(q => q.IdSolicitud == sol.IdSolicitud).FirstOrDefault();
                    if (dtII == null)
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "No existe información registrada para la operación";
                        return jDocumento;
                    }

                    // An operation number that is blank, whitespace or the literal "0" counts as
                    // not created yet, so no contract is produced until the credit operation
                    // exists.
                    if (string.IsNullOrWhiteSpace(dtII.NoOperacion) || dtII.NoOperacion == "0")
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "La operación de crédito no ha sido creada";
                        return jDocumento;
                    }

                    // Same query and key as the debtor lookup above; a missing row returns the
                    // deudor-specific warning message.
                    Cliente cliente = dbEsquemas.Cliente.Where(q => q.IdCliente == solic.IdCliente).FirstOrDefault();
                    if (cliente == null)
                    {
                        jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jDocumento.DescripcionRespuesta = "No fue posible obtener la información del deudor";
                        return jDocumento;
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 2");

                    // These three defaults apply when their lookups fail. In that case the
                    // document is built as having no guarantor, no LIBOR reference and a fixed
                    // rate, and it still proceeds.
                    Solicitante fiadorSol = null;
                    bool mostrarInformacionFiador = false;
                    bool tieneLibor = false;
                    try
                    {
                        // IdTipoSolicitante 3 or 4 marks a guarantor, and only the first match is
                        // used. Cliente is included so the guarantor's name can be built for
                        // cpNomFiador without another query.
                        fiadorSol = dbEsquemas.Solicitante.Include(q => q.Cliente).Where(q => q.IdSolicitud == sol.IdSolicitud && (q.IdTipoSolicitante == 3 || q.IdTipoSolicitante == 4)).FirstOrDefault();
                        mostrarInformacionFiador = (fiadorSol != null);
                    }
                    catch (Exception)
                    {
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Problema al definir si hay fiador.");
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 3");

                    try
                    {
                        // IdTipoTasaReferencia 2 on any rate-condition row of the quotation
                        // switches template selection to the "Con Libor" variants.
                        tieneLibor = dbEsquemas.CondicionesTasaCotizacion.Where(q => q.IdCotizacion == IdCotizacion && q.IdTipoTasaReferencia == 2).Count() > 0;
                    }
                    catch (Exception)
                    {
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Problema al definir si tiene libor.");
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 4");

                    // Rate conditions for periods 1 to 3 drive both the rate-type decision and the
                    // per-period fields (cpTasaFija*, cpTasaMin*, cpPuntos*). A missing period
                    // stays null and its fields are simply not added.
                    CondicionesTasaCotizacion perodo1 = null;
                    CondicionesTasaCotizacion perodo2 = null;
                    CondicionesTasaCotizacion perodo3 = null;

                    try
                    {
                        // Three separate queries, one per period number. If any of them throws,
                        // the ones already assigned keep their values and the rest stay null.
                        perodo1 = dbEsquemas.CondicionesTasaCotizacion.Where(q => q.IdCotizacion == IdCotizacion && q.Periodo == 1).FirstOrDefault();
                        perodo2 = dbEsquemas.CondicionesTasaCotizacion.Where(q => q.IdCotizacion == IdCotizacion && q.Periodo == 2).FirstOrDefault();
                        perodo3 = dbEsquemas.CondicionesTasaCotizacion.Where(q => q.IdCotizacion == IdCotizacion && q.Periodo == 3).FirstOrDefault();
                    }
                    catch (Exception)
                    {
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Problema al definir las tasas de los periodos.");
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 5");

                    // TasaFija is the fallback: it remains when period 1 is missing, when
                    // IdTipoTasa has a value other than 1 or 2, or when a later period's type
                    // matches no branch below.
                    TipoTasa tipoTasa = TipoTasa.TasaFija;
                    try
                    {
                        // Decision tree over the period types, where IdTipoTasa 1 is fixed and 2
                        // is variable as the exception texts show. Fixed, fixed → TasaFija. Fixed,
                        // fixed, variable → TasaFijaFijaVariable. Fixed, variable →
                        // TasaFijaVariable. Fixed, variable, variable →
                        // TasaFijaVariableEscalonada. Variable alone → TasaVariable. Variable
                        // followed by anything → TasaVariableEscalonada.
                        if (perodo1 != null)
                        {
                            if (perodo1.IdTipoTasa == 1)
                            {
                                // A single fixed period, or fixed with no second period, stays
                                // TasaFija.
                                if (perodo2 == null)
                                {
                                    tipoTasa = TipoTasa.TasaFija;
                                }
                                else if (perodo2.IdTipoTasa == 1)
                                {
                                    if (perodo3 == null)
                                    {
                                        tipoTasa = TipoTasa.TasaFija;
                                    }
                                    else if (perodo3.IdTipoTasa == 1)
                                    {
                                        // A third fixed period after two fixed ones has no
                                        // template, so it is rejected. The inner catch logs and
                                        // rethrows, and the outer catch returns ERROR with this
                                        // message.
                                        throw new Exception("Tasa FIJA-FIJA-FIJA no es una combinación permitida");
                                    }
                                    else if (perodo3.IdTipoTasa == 2)
                                    {
                                        // Example: period types 1, 1, 2 give TasaFijaFijaVariable.
                                        tipoTasa = TipoTasa.TasaFijaFijaVariable;
                                    }
                                }
                                else if (perodo2.IdTipoTasa == 2)
                                {
                                    if (perodo3 == null)
                                    {
                                        tipoTasa = TipoTasa.TasaFijaVariable;
                                    }
                                    else if (perodo3.IdTipoTasa == 1)
                                    {
                                        // A variable middle period followed by a fixed one is
                                        // likewise refused with an ERROR response.
                                        throw new Exception("Tasa FIJA-VARIABLE-FIJA no es una combinación permitida");
                                    }
                                    else if (perodo3.IdTipoTasa == 2)
                                    {
                                        // Example: period types 1, 2, 2 give
                                        // TasaFijaVariableEscalonada.
                                        tipoTasa = TipoTasa.TasaFijaVariableEscalonada;
                                    }
                                }
                            }
                            else if (perodo1.IdTipoTasa == 2)
                            {
                                // When period 1 is variable, only whether period 2 exists matters;
                                // the types of periods 2 and 3 are not inspected.
                                if (perodo2 == null)
                                {
                                    tipoTasa = TipoTasa.TasaVariable;
                                }
                                else
                                {
                                    tipoTasa = TipoTasa.TasaVariableEscalonada;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Unlike the other lookups, a failure here is rethrown, because the
                        // template choice depends on the rate type and a disallowed combination
                        // must stop the document.
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Problema al definir el tipo de tasa del documento");
                        throw;
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 6");

                    List<CondicionesTasaCotizacion> cotCondicionesTasa = new List<CondicionesTasaCotizacion>();
                    try
                    {
                        // All periods of the quotation, ordered by Periodo, with PeriodoReajuste
                        // loaded. This list feeds the fixed-months calculation and cpFreqCuota. On
                        // failure it stays empty.
                        cotCondicionesTasa = dbEsquemas.CondicionesTasaCotizacion.Include(q => q.PeriodoReajuste).Where(q => q.IdCotizacion == IdCotizacion).OrderBy(q => q.Periodo).ToList();
                    }
                    catch (Exception)
                    {
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Problema al obtener la lista ordenada de los periodos");
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 7");

                    List<CondicionesTasaCotizacion> cotCondicionesTasaVariable = new List<CondicionesTasaCotizacion>();
                    try
                    {
                        // Only the variable-rate periods (IdTipoTasa 2), in period order. Its
                        // count selects which of cpCuotaFin, cpCuotaIni and cpCuotaIniVar get
                        // non-zero values, and its first element supplies the variable-rate
                        // frequency and minimum.
                        cotCondicionesTasaVariable = dbEsquemas.CondicionesTasaCotizacion.Include(q => q.PeriodoReajuste).Where(q => q.IdCotizacion == IdCotizacion && q.IdTipoTasa == 2).OrderBy(q => q.Periodo).ToList();
                    }
                    catch (Exception)
                    {
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Problema al obtener la lista ordenada de los periodos VARIABLES");
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 8");

                    // The service client is disposed at the end of the using block, after the
                    // generation result has been copied into the response.
                    using (WCFDocumentos.WCFDocumentosClient client = new WCFDocumentos.WCFDocumentosClient())
                    {
                        WCFDocumentos.Entrada doc = new WCFDocumentos.Entrada();
                        doc.TipoDb = WCFDocumentos.TipoDB.SQLServer;
                        // The integer received from the caller is passed on as the output format;
                        // the enum cast accepts any value.
                        doc.Formato = (WCFDocumentos.FormatoSalida)(formato);
                        doc.ConnectionString = null;

                        // One DocumentoDB describes the single template to fill: its path, copies
                        // and the named fields added below.
                        WCFDocumentos.DocumentoDB dbTempo = new WCFDocumentos.DocumentoDB();
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 9");

                        // The template path is the base folder plus subfolders chosen by rate
                        // type, guarantor and LIBOR flags; the branches cover all 24 combinations
                        // of the six rate types. Example: TasaFijaVariable with a guarantor and no
                        // LIBOR gives base + "\Prenda Vehículos\Tasa Fija - Variable\Con
                        // Fiador\Tasa Fija\Fija-Variable, con fiador y tasa fija.docx".
                        if (tipoTasa == TipoTasa.TasaFija && mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija\\Con Fiador\\Con Libor\\Fija, Con Fiador, Libor.docx";
                        else if (tipoTasa == TipoTasa.TasaFija && mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija\\Con Fiador\\Tasa Fija\\Fija, Con Fiador, Tasa Fija.docx";
                        else if (tipoTasa == TipoTasa.TasaFija && !mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija\\Sin Fiador\\Con Libor\\Fija, sin fiador, libor.docx";
                        else if (tipoTasa == TipoTasa.TasaFija && !mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija\\Sin Fiador\\Tasa Fija\\Fija, sin fiador, fija.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaFijaVariable && mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Fija - Variable\\Con Fiador\\Con Libor\\Fija-Fija-Variable, con fiador, con libor.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaFijaVariable && mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Fija - Variable\\Con Fiador\\Tasa Fija\\Fija-Fija-Variable, con fiador y tasa fija.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaFijaVariable && !mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Fija - Variable\\Sin Fiador\\Con Libor\\Fija-Fija-Variable, sin fiador, con libor.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaFijaVariable && !mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Fija - Variable\\Sin Fiador\\Tasa Fija\\Fija-fija-variable, sin fiador, tasa fija.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaVariable && mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Variable\\Con Fiador\\Con Libor\\Fija-Variable, con fiador, con libor.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaVariable && mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Variable\\Con Fiador\\Tasa Fija\\Fija-Variable, con fiador y tasa fija.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaVariable && !mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Variable\\Sin Fiador\\Con Libor\\Fija-Variable, sin fiador, con libor.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaVariable && !mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Variable\\Sin Fiador\\Tasa Fija\\Fija-variable, sin fiador, tasa fija.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaVariableEscalonada && mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Variable - Escalonada\\Con Fiador\\Con Libor\\Fija-Variable-Escalonada, con fiador, libor.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaVariableEscalonada && mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Variable - Escalonada\\Con Fiador\\Tasa Fija\\Fija-Variable-Escalonada, con fiador, tasa fija.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaVariableEscalonada && !mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Variable - Escalonada\\Sin Fiador\\Con Libor\\Fija-Variable-Escalonada, sin fiador, libor.docx";
                        else if (tipoTasa == TipoTasa.TasaFijaVariableEscalonada && !mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Fija - Variable - Escalonada\\Sin Fiador\\Tasa Fija\\Fija-Variable-Escalonada, sin fiador, tasa fija.docx";
                        else if (tipoTasa == TipoTasa.TasaVariable && mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Variable\\Con Fiador\\Con Libor\\Variable, con fiador, libor.docx";
                        else if (tipoTasa == TipoTasa.TasaVariable && mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Variable\\Sin Fiador\\Tasa Fija\\Variable, con fiador, tasa fija.docx";
                        else if (tipoTasa == TipoTasa.TasaVariable && !mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Variable\\Con Fiador\\Con Libor\\Variable, sin fiador, libor.docx";
                        else if (tipoTasa == TipoTasa.TasaVariable && !mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Variable\\Sin Fiador\\Tasa Fija\\Variable, sin fiador, tasa fija.docx";
                        else if (tipoTasa == TipoTasa.TasaVariableEscalonada && mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Variable - Escalonada\\Con Fiador\\Con Libor\\Variable-Escalonada, con fiador, libor.docx";
                        else if (tipoTasa == TipoTasa.TasaVariableEscalonada && mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Variable - Escalonada\\Sin Fiador\\Tasa Fija\\Variable-Escalonada, con fiador, tasa fija.docx";
                        else if (tipoTasa == TipoTasa.TasaVariableEscalonada && !mostrarInformacionFiador && tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Variable - Escalonada\\Con Fiador\\Con Libor\\Variable-Escalonada, sin fiador, libor.docx";
                        else if (tipoTasa == TipoTasa.TasaVariableEscalonada && !mostrarInformacionFiador && !tieneLibor)
                            dbTempo.Ruta = getRutaPlantillasDocumentos() + "\\Prenda Vehículos\\Tasa Variable - Escalonada\\Sin Fiador\\Tasa Fija\\Variable-Escalonada, sin fiador, tasa fija.docx";

                        // The chosen path is logged in full, so a missing or misnamed template
                        // file can be matched against the log.
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 10 => Ruta " + dbTempo.Ruta);
                        // The document is produced from the additional fields only: one copy, with
                        // no data source or filter.
                        dbTempo.NumeroCopias = 1;
                        dbTempo.Fuente = null;
                        dbTempo.Filtro = null;

                        // Each Campo pairs a template placeholder name with its text value.
                        // Several placeholders repeat the same value under numbered names
                        // (cpAgencia2, cpAgencia3), one for each place it appears in the template.
                        dbTempo.CamposAdicionales = new List<WCFDocumentos.Campo>();
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpAgencia", Valor = ag.Descripcion });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpAgencia2", Valor = ag.Descripcion });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpAgencia3", Valor = ag.Descripcion });
                        // The vehicle model year comes from the quotation's AnnoVehiculo
                        // description, while cpAnio2 is the current year at the moment of
                        // generation.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpAnio", Valor = cot.AnnoVehiculo == null ? "" : cot.AnnoVehiculo.Descripcion });
                        // The cpAnio2, cpDias, cpHoras and cpMes fields use the server's local
                        // clock, so regenerating the document later changes them.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpAnio2", Valor = Convert.ToString(DateTime.Now.Year) });
                        // Nullable dates produce an empty string rather than a year when they are
                        // not set.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpAnioCuota", Valor = (dtII.FechaPrimerPagoCapital != null ? dtII.FechaPrimerPagoCapital.Value.Year.ToString() : "") });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpAnioFin", Valor = (dtII.FechaFin != null ? dtII.FechaFin.Value.Year.ToString() : "") });
                        // cpCantMeses and cpNumCuotas both carry the total credit term in months
                        // from the quotation.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCantMeses", Valor = Convert.ToString(cot.PeriodoMesesCredito) });

                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 11");
                        // Months covered before the last period, that is, all periods except the
                        // final one. It stays 0 when period 1 or its PlazoMeses is missing, or
                        // when the calculation throws.
                        int cpCantMesesFinFija = 0;
                        try
                        {
                            if (perodo1 != null && perodo1.PlazoMeses != null)
                            {
                                // Sum over nullable ints skips null terms. Example: periods of 12,
                                // 24 and 36 months add up to 72.
                                int? plazoAnt = cotCondicionesTasa.Sum(q => q.PlazoMeses);
                                // Last() would throw on an empty list. Because perodo1 exists
                                // here, the list normally has at least that row; if it does not,
                                // the catch leaves cpCantMesesFinFija at 0.
                                int? plazoUlt = cotCondicionesTasa.Last().PlazoMeses;

                                if (plazoAnt != null) cpCantMesesFinFija = plazoAnt.Value;
                                // Continuing the example, 72 − 36 = 36 months before the last
                                // period begins. With a single 60-month period the result is 60 −
                                // 60 = 0.
                                if (plazoUlt != null) cpCantMesesFinFija -= plazoUlt.Value;
                            }
                        }
                        catch (Exception)
                        {
                            // A failure here is only logged, and the field is still added with
                            // whatever value was reached.
                            log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Ocurrio un problema al calcular la cantidad de meses de tasa fija");
                        }

                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCantMesesFinFija", Valor = Convert.ToString(cpCantMesesFinFija) });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 12");

                        // Nullable numeric guarantee values become empty strings when absent
                        // instead of appearing as blanks or failing.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCapacidad", Valor = (gar.Capacidad == null ? "" : Convert.ToString(gar.Capacidad)) });
                        // cpCarroceria is only added when the guarantee has a body-type record, so
                        // the placeholder receives no value otherwise.
                        if (gar.CarroceriaVehiculo != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCarroceria", Valor = gar.CarroceriaVehiculo == null ? "" : gar.CarroceriaVehiculo.Descripcion });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpChasis", Valor = gar.Chasis == null ? "" : gar.Chasis });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCilindrada", Valor = (gar.Cilindrada == null ? "" : Convert.ToString(gar.Cilindrada)) });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCilindros", Valor = (gar.NumCilindros == null ? "" : Convert.ToString(gar.NumCilindros)) });
                        // Builds the debtor's full name from up to four trimmed parts. Each
                        // present part is prefixed with a space, so the result starts with a
                        // space. Example: a first name and a first surname only give " First
                        // Surname", and all parts empty give "".
                        string cpCliente = (string.IsNullOrEmpty(deudor.PrimerNombre) ? "" : " " + deudor.PrimerNombre.Trim()) + (string.IsNullOrEmpty(deudor.SegundoNombre) ? "" : " " + deudor.SegundoNombre.Trim()) + (string.IsNullOrEmpty(deudor.PrimerApellido) ? "" : " " + deudor.PrimerApellido.Trim()) + (string.IsNullOrEmpty(deudor.SegundoApellido) ? "" : " " + deudor.SegundoApellido.Trim());
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCliente", Valor = cpCliente });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 13");

                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpColor", Valor = gar.Color == null ? "" : gar.Color });
                        if (gar.TipoCombustible != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCombustible", Valor = gar.TipoCombustible.Descripcion });
                        // The commission is written with Convert.ToString, so its format follows
                        // the current culture and no currency symbol is added.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpComision", Valor = (cot.MontoComision == null ? "" : Convert.ToString(cot.MontoComision)) });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 14");

                        // Total months of the two variable periods. It is set only when exactly
                        // two variable periods exist and both have a term; otherwise the field is
                        // written as 0.
                        double cpCuotaFin = 0;
                        try
                        {
                            // Example: variable periods of 12 and 24 months give cpCuotaFin = 36.
                            // With one or three variable periods the value stays 0.
                            if (cotCondicionesTasaVariable.Count() == 2 && cotCondicionesTasaVariable[0].PlazoMeses != null && cotCondicionesTasaVariable[1].PlazoMeses != null)
                            {
                                int t1 = cotCondicionesTasaVariable[0].PlazoMeses.Value;
                                int t2 = cotCondicionesTasaVariable[1].PlazoMeses.Value;
                                cpCuotaFin = t1 + t2;
                            }
                            // The field is added inside the try, so it is omitted only if
                            // something before it in this block throws.
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCuotaFin", Valor = Convert.ToString(cpCuotaFin) });
                        }
                        catch (Exception)
                        {
                            log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Ocurrio un problema al obtener el plazo en meses del ultimo periodo variable");
                        }

                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 15");

                        // Term of the only variable period when there is exactly one; with zero or
                        // two or more variable periods the field is written as 0.
                        double cpCuotaIni = 0;
                        try
                        {
                            // Example: a fixed-then-variable quotation whose variable period is 48
                            // months gives cpCuotaIni = 48.
                            if (cotCondicionesTasaVariable.Count() == 1 && cotCondicionesTasaVariable[0].PlazoMeses != null)
                            {
                                int t1 = cotCondicionesTasaVariable[0].PlazoMeses.Value;
                                cpCuotaIni = t1;
                            }
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCuotaIni", Valor = Convert.ToString(cpCuotaIni) });
                        }
                        catch (Exception)
                        {
                            log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Ocurrio un problema al obtener el plazo en meses del primer periodo variable");
                        }

                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 16");

                        // One past the combined term of two variable periods, computed under the
                        // same two-period condition as cpCuotaFin.
                        double cpCuotaIniVar = 0;
                        try
                        {
                            if (cotCondicionesTasaVariable.Count() == 2 && cotCondicionesTasaVariable[0].PlazoMeses != null && cotCondicionesTasaVariable[1].PlazoMeses != null)
                            {
                                int t1 = cotCondicionesTasaVariable[0].PlazoMeses.Value;
                                int t2 = cotCondicionesTasaVariable[1].PlazoMeses.Value;
                                // Example: 12 + 24 + 1 = 37. It is 0 whenever cpCuotaFin is 0.
                                cpCuotaIniVar = t1 + t2 + 1;
                            }
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpCuotaIniVar", Valor = Convert.ToString(cpCuotaIniVar) });
                        }
                        catch (Exception)
                        {
                            log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Ocurrio un problema al obtener el total de meses de periodo variable");
                        }

                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 17");

                        // The debtor's name built for cpCliente is reused for four numbered debtor
                        // placeholders, with the same leading space.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpDeudor", Valor = cpCliente });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpDeudor2", Valor = cpCliente });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpDeudor3", Valor = cpCliente });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpDeudor4", Valor = cpCliente });

                        // Day of the month and hour come from the server clock at generation time.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpDias", Valor = Convert.ToString(DateTime.Now.Day) });
                        // A fixed underscore line is written for the cpDirNot and cpRepAgen
                        // placeholders, and cpNotario is set to an empty string.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpDirNot", Valor = "__________" });

                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 18");

                        // Only IdMoneda 1 adds the text that defines "dólares". For any other
                        // currency the cpDolares placeholder receives no value.
                        if (cot.IdMoneda == 1)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpDolares", Valor = ", moneda de curso legal de los Estados Unidos de América (en adelante “dólares”)" });

                        if (cot.EstiloVehiculo != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpEstilo", Valor = cot.EstiloVehiculo.Descripcion });

                        // Both commission-frequency placeholders are always the constant "FLAT",
                        // regardless of quotation data.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpFreqComision", Valor = "FLAT" });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpFreqComision2", Valor = "FLAT" });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 19");

                        // The payment frequency is the lower-cased adjustment-period description
                        // of the first period in order. The field is skipped when no periods were
                        // loaded.
                        if (cotCondicionesTasa.Count > 0)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpFreqCuota", Valor = cotCondicionesTasa.First().PeriodoReajuste == null ? "" : cotCondicionesTasa.First().PeriodoReajuste.Descripcion.ToLower() });
                        // cpFreqCuotaVar, cpPeriodoTasa, cpPeriodoTasaVariable and cpTasaVar all
                        // carry the same value: the lower-cased adjustment period of the first
                        // variable period.
                        if (cotCondicionesTasaVariable.Count > 0)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpFreqCuotaVar", Valor = cotCondicionesTasaVariable.First().PeriodoReajuste == null ? "" : cotCondicionesTasaVariable.First().PeriodoReajuste.Descripcion.ToLower() });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 20");

                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpHoras", Valor = Convert.ToString(DateTime.Now.Hour) });
                        // The brand description and the guarantee's Motor value are null-guarded
                        // to empty strings.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpMarca", Valor = mc.Descripcion == null ? "" : mc.Descripcion });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpMarcaMotor", Valor = gar.Motor == null ? "" : gar.Motor });
                        // Month numbers are turned into text by getMonthName for the current month
                        // and the two operation dates.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpMes", Valor = getMonthName(DateTime.Now.Month) });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpMesCuota", Valor = (dtII.FechaPrimerPagoCapital != null ? getMonthName(dtII.FechaPrimerPagoCapital.Value.Month) : "") });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpMesFin", Valor = (dtII.FechaFin != null ? getMonthName(dtII.FechaFin.Value.Month) : "") });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 21");

                        // The four currency and amount fields are added only when the quotation's
                        // currency was loaded; with no currency none of them appear.
                        if (cot.Moneda != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpMoneda", Valor = cot.Moneda == null ? "" : cot.Moneda.Descripcion });

                        if (cot.Moneda != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpMoneda1", Valor = cot.Moneda == null ? "" : cot.Moneda.Descripcion });

                        // MontoPrestamo.Value throws when the amount is null, which ends the
                        // request with an ERROR response. Example: 1234567.5 with symbol "$"
                        // formats as "1,234,567.50 $", using the current culture's separators.
                        if (cot.Moneda != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpMonto", Valor = String.Format("{0} {1}", cot.MontoPrestamo.Value.ToString("#,0.00"), (cot.Moneda == null ? "" : cot.Moneda.Simbolo)) });

                        if (cot.Moneda != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpMonto2", Valor = String.Format("{0} {1}", cot.MontoPrestamo.Value.ToString("#,0.00"), (cot.Moneda == null ? "" : cot.Moneda.Simbolo)) });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 22");

                        // The guarantor's name is built the same way as the debtor's, leading
                        // space included. It stays empty when there is no guarantor or its client
                        // was not loaded.
                        string cpNomFiador = string.Empty;
                        if (fiadorSol != null && fiadorSol.Cliente != null)
                            cpNomFiador = (string.IsNullOrEmpty(fiadorSol.Cliente.PrimerNombre) ? "" : " " + fiadorSol.Cliente.PrimerNombre.Trim()) + (string.IsNullOrEmpty(fiadorSol.Cliente.SegundoNombre) ? "" : " " + fiadorSol.Cliente.SegundoNombre.Trim()) + (string.IsNullOrEmpty(fiadorSol.Cliente.PrimerApellido) ? "" : " " + fiadorSol.Cliente.PrimerApellido.Trim()) + (string.IsNullOrEmpty(fiadorSol.Cliente.SegundoApellido) ? "" : " " + fiadorSol.Cliente.SegundoApellido.Trim());

                        // Both guarantor-name fields are added only when a guarantor with a client
                        // exists; templates without a guarantor therefore get no value for them.
                        if (fiadorSol != null && fiadorSol.Cliente != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpNomFiador", Valor = cpNomFiador });

                        if (fiadorSol != null && fiadorSol.Cliente != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpNomFiador2", Valor = cpNomFiador });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 23");

                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpNotario", Valor = "" });
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpNumCuotas", Valor = Convert.ToString(cot.PeriodoMesesCredito) });
                        // cpNumeroPrenda is filled with a fixed placeholder text and is not taken
                        // from the operation data.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpNumeroPrenda", Valor = " -  " });
                        // cpNumMotor and cpMarcaMotor are both filled from the same Motor value of
                        // the guarantee.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpNumMotor", Valor = gar.Motor == null ? "" : gar.Motor });

                        // The spread of period 1 goes to cpNumPuntos. The spreads of periods 2 and
                        // 3 go to cpPuntos and cpPuntosVar below, each only when that period
                        // exists.
                        if (perodo1 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpNumPuntos", Valor = Convert.ToString(perodo1.Spread) });

                        if (cotCondicionesTasaVariable.Count > 0)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpPeriodoTasa", Valor = cotCondicionesTasaVariable.First().PeriodoReajuste == null ? "" : cotCondicionesTasaVariable.First().PeriodoReajuste.Descripcion.ToLower() });

                        if (cotCondicionesTasaVariable.Count > 0)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpPeriodoTasaVariable", Valor = cotCondicionesTasaVariable.First().PeriodoReajuste == null ? "" : cotCondicionesTasaVariable.First().PeriodoReajuste.Descripcion.ToLower() });

                        // The first-period rate is reference rate plus spread. Example: 5.00 +
                        // 2.50 gives "7.50" or "7.5", depending on the numeric type and culture.
                        if (perodo1 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpPorcentajeTasa", Valor = Convert.ToString(perodo1.TasaReferencia + perodo1.Spread) });

                        if (perodo2 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpPuntos", Valor = Convert.ToString(perodo2.Spread) });

                        if (perodo3 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpPuntosVar", Valor = Convert.ToString(perodo3.Spread) });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 24");

                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpRepAgen", Valor = "__________" });
                        // cpSuma is the loan amount without a currency symbol. It also throws when
                        // MontoPrestamo is null, even when no currency was loaded.
                        dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpSuma", Valor = cot.MontoPrestamo.Value.ToString("#,0.00") });

                        // The reference rates of periods 1 to 3 map to cpTasaFija, cpTasaFija1 and
                        // cpTasaFija2, and each one is added only when that period exists.
                        if (perodo1 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTasaFija", Valor = Convert.ToString(perodo1.TasaReferencia) });
                        if (perodo2 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTasaFija1", Valor = Convert.ToString(perodo2.TasaReferencia) });
                        if (perodo3 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTasaFija2", Valor = Convert.ToString(perodo3.TasaReferencia) });

                        // The minimum rates of periods 1 to 3 map to cpTasaMin, cpTasaMin2 and
                        // cpTasaMin3 under the same per-period presence rule.
                        if (perodo1 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTasaMin", Valor = Convert.ToString(perodo1.TasaMinima) });
                        if (perodo2 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTasaMin2", Valor = Convert.ToString(perodo2.TasaMinima) });
                        if (perodo3 != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTasaMin3", Valor = Convert.ToString(perodo3.TasaMinima) });

                        // The minimum rate of the first variable period is written separately,
                        // because it can belong to period 1, 2 or 3 depending on the combination.
                        if (cotCondicionesTasaVariable.Count > 0)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTasaMinVar", Valor = Convert.ToString(cotCondicionesTasaVariable.First().TasaMinima) });

                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 25");

                        if (cotCondicionesTasaVariable.Count > 0)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTasaVar", Valor = cotCondicionesTasaVariable.First().PeriodoReajuste == null ? "" : cotCondicionesTasaVariable.First().PeriodoReajuste.Descripcion.ToLower() });

                        // The rate-type descriptions of the first and second variable periods fill
                        // cpTipoTasa and cpTipoTasaVar, each guarded by the list length and a null
                        // check.
                        if (cotCondicionesTasaVariable.Count > 0 && cotCondicionesTasaVariable[0].TipoTasa != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTipoTasa", Valor = cotCondicionesTasaVariable[0].TipoTasa.Descripcion });

                        if (cotCondicionesTasaVariable.Count > 1 && cotCondicionesTasaVariable[1].TipoTasa != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTipoTasaVar", Valor = cotCondicionesTasaVariable[1].TipoTasa.Descripcion });

                        if (gar.TipoTraccion != null)
                            dbTempo.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cpTraccion", Valor = gar.TipoTraccion.Descripcion });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 26");

                        // No signatures, images or data tables are sent; TablasAdicionales is set
                        // to an empty list instead of null.
                        dbTempo.Firmas = null;
                        dbTempo.Imagenes = null;
                        dbTempo.Tablas = null;

                        dbTempo.TablasAdicionales = new List<WCFDocumentos.Tabla>();

                        // The request carries exactly one template: the DocumentoDB assembled
                        // above.
                        doc.Plantillas = new List<WCFDocumentos.DocumentoDB>() { dbTempo };
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 27");

                        // The generation call runs synchronously. Communication errors thrown by
                        // the client reach the outer catch and become an ERROR response.
                        WCFDocumentos.ResultadoGeneracion resultado = client.GenerarDocumento(doc);
                        // On success, the service's virtual and physical paths to the generated
                        // file are returned to the caller as url and path.
                        if (resultado.Resultado)
                        {
                            jDocumento.url = resultado.RutaVirtual;
                            jDocumento.path = resultado.RutaFisica;
                            jDocumento.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        }
                        else
                        {
                            // A generation reported as failed is turned into an exception, so the
                            // service's error text flows through the same catch and becomes
                            // DescripcionRespuesta.
                            throw new Exception(resultado.Error);
                        }
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 28");
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the top-level message is returned to the caller; the inner exceptions and
                // stack trace go to the log alone.
                jDocumento.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                jDocumento.DescripcionRespuesta = ex.Message;
                // Each nested inner exception is logged in turn, from the outermost cause down to
                // the deepest, before the stack trace and the exception itself are logged.
                Exception exc = ex.InnerException;
                while (exc != null)
                {
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", exc);
                    exc = exc.InnerException;
                }
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex.StackTrace);
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }

            // Reached after a successful generation or after the catch; the early warning returns
            // leave the method before this point.
            return jDocumento;
        }
    }
}
