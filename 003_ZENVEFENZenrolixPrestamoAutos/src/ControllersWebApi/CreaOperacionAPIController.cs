/*
 * Serves the Web API endpoints for the operation stage of a vehicle loan request: catalogs of
 * branches, disbursement types and agency accounts; the list and balance of disbursement forms;
 * loading and saving the stage data; opening savings accounts through the Pasivas service; and the
 * final submission. Actions do not share a PrendarioContext; each creates its own, so the calls
 * ObtenerFormaDesembolso makes to EliminarFormaDesembolso and GuardarFormaDesembolso commit
 * separately before it reads the list back. ObtenerFormaDesembolso and
 * ValidarCuadreFormasDesembolso compute the disbursement balance with the same formula. Enviar
 * chains GlobalAPIController calls in a fixed order, and a failure at any step stops the
 * submission. Errors are caught inside each action, logged to file, and reported through
 * CodigoRespuesta or a null or empty result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Newtonsoft.Json;
using System.Net.Http.Formatting;
using System.Data.Entity;
using System.Collections;
using System.Xml;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosCobisGenerales.Pasivas;
using Ultimus.Utilitarios;
using Newtonsoft.Json.Serialization;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    /// <summary>
    /// ApiController whose fields hold only helper objects, so nothing from one request is kept for
    /// the next; every action builds its own data context.
    /// </summary>
    public class CreaOperacionAPIController : ApiController
    {
        private Crypt crypt = new Crypt();
        /// <summary>
        /// File logger used by every catch block in the controller, always with the same source
        /// name; several actions also walk the InnerException chain so nested causes land in the
        /// same log.
        /// </summary>
        private LogFile log = new LogFile();

        /// <summary>
        /// Returns every branch, active or not, as code and description pairs with both values
        /// trimmed; ObtenerSucursal below filters on Estado instead. On a database error the
        /// failure is logged and the list built so far, normally empty, is returned.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerSucursalDesembolso()
        {
            List<JsonCatalogos> mList = new List<JsonCatalogos>();
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {

                    var mListado = db.Sucursal.ToList();
                    foreach (var item in mListado)
                    {
                        JsonCatalogos _obj = new JsonCatalogos();
                        _obj.codigo = Convert.ToString(item.IdSucursal).Trim();
                        _obj.descripcion = Convert.ToString(item.Descripcion).Trim();
                        mList.Add(_obj);
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }

            return mList;
        }

        /// <summary>
        /// Lists only active disbursement-form types for the given currency, coded by
        /// IdTipoFormaDesembolso; a currency with no active types yields an empty list.
        /// </summary>
        [HttpGet]
        public List<JsonCatalogos> ObtenerTipoFormaDesembolso(int IdMoneda)
        {
            List<JsonCatalogos> mList = new List<JsonCatalogos>();
            try
            {
                var mListado = new List<TipoFormaDesembolso>();

                using (PrendarioContext db = new PrendarioContext())
                {
                    mListado = db.TipoFormaDesembolso.Where(q => q.Estado == true && q.IdMoneda == IdMoneda).ToList();
                    foreach (var item in mListado)
                    {
                        JsonCatalogos _obj = new JsonCatalogos();
                        _obj.codigo = Convert.ToString(item.IdTipoFormaDesembolso).Trim();
                        _obj.descripcion = Convert.ToString(item.Descripcion).Trim();
                        mList.Add(_obj);
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return mList;
        }

        /// <summary>
        /// Resolves the chosen disbursement-form type first, then returns the active agency
        /// accounts in the currency whose TipoCuenta equals that type's Tipo, so the account list
        /// follows the form type. An unknown IdTipoFormaDesembolso leaves the list empty.
        /// </summary>
        [HttpGet]
        public List<JsonConsultarCuentas> ObtenerCuentaDesembolso(int IdAgenciaVehiculo, string IdTipoFormaDesembolso, int IdMoneda)
        {
            List<JsonConsultarCuentas> mList = new List<JsonConsultarCuentas>();
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    TipoFormaDesembolso tfd = db.TipoFormaDesembolso.Where(q => q.IdTipoFormaDesembolso == IdTipoFormaDesembolso).FirstOrDefault();
                    if (tfd != null)
                    {
                        List<CuentaAgencia> mListado = new List<CuentaAgencia>();
                        mListado = db.CuentaAgencia.Where(q => q.TipoCuenta == tfd.Tipo && q.IdMoneda == IdMoneda && q.Estado == true).ToList();
                        foreach (var item in mListado)
                        {
                            JsonConsultarCuentas _obj = new JsonConsultarCuentas();
                            _obj.codigo = Convert.ToString(item.IdCuentaAgencia).Trim();
                            _obj.numcuenta = Convert.ToString(item.NumCuenta).Trim();
                            _obj.descripcion = Convert.ToString(item.Descripcion).Trim();
                            mList.Add(_obj);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return mList;
        }

        //-- Logica desembolso
        [HttpGet]
        public JsonFormaDesembolso ObtenerFormaDesembolso(int IdSolicitud, int? IdFormaDesembolso = null)
        {
            // Builds the disbursement summary of a request from its quotation: amounts, the three
            // insurance premiums, the saved forms and the balance still to assign. Reading it also
            // rewrites the automatic auto-insurance form, so this GET changes data. Returns an
            // empty object when the request or quotation is missing, and null when an exception
            // occurs or the automatic form cannot be saved.
            JsonFormaDesembolso ret = new JsonFormaDesembolso();
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    var sol = db.Solicitud.Where(q => q.IdSolicitud == IdSolicitud).FirstOrDefault();
                    if (sol != null)
                    {
                        // Include loads each insurance line together with its RubroSeguro so the
                        // type filters below can read IdTipoRubroSeguro.
                        var cot = db.Cotizacion.Include("SegurosCotizacion.RubroSeguro").Where(q => q.IdCotizacion == sol.IdCotizacion).FirstOrDefault();
                        if (cot != null)
                        {
                            // Missing quotation amounts count as zero so the balance arithmetic
                            // below never sees null.
                            decimal MontoPrestamo = cot.MontoPrestamo ?? 0.0M;
                            decimal MontoTraspaso = cot.MontoTraspaso ?? 0.0M;
                            decimal MontoConstitucionPrenda = cot.MontoConstitucionPrenda ?? 0.0M;
                            decimal MontoComision = cot.MontoComision ?? 0.0M;

                            ret.IdAgenciaVehiculo = cot.IdAgenciaVehiculo;
                            ret.IdMoneda = cot.IdMoneda;
                            ret.MontoPrestamo = MontoPrestamo;
                            ret.MontoComision = MontoComision;

                            // Premiums are picked by IdTipoRubroSeguro: 1 fills SegVida, 3 fills
                            // SegAuto and 2 fills SegDesempleo. Only the first line of each type
                            // is used, and a type with no line leaves its field unset.
                            var tmpSeguro = cot.SegurosCotizacion.Where(q => q.RubroSeguro.IdTipoRubroSeguro == 1).FirstOrDefault();
                            if (tmpSeguro != null)
                                ret.SegVida = tmpSeguro.Monto;

                            tmpSeguro = cot.SegurosCotizacion.Where(q => q.RubroSeguro.IdTipoRubroSeguro == 3).FirstOrDefault();
                            if (tmpSeguro != null)
                                ret.SegAuto = tmpSeguro.Monto;

                            tmpSeguro = cot.SegurosCotizacion.Where(q => q.RubroSeguro.IdTipoRubroSeguro == 2).FirstOrDefault();
                            if (tmpSeguro != null)
                                ret.SegDesempleo = tmpSeguro.Monto;

                            // Finds the form with TipoRegistro "A", the kind this method itself
                            // writes for the auto premium; only the first match is handled below.
                            var formaAuto = db.FormaDesembolso.Where(q => q.IdSolicitud == IdSolicitud && q.TipoRegistro == "A").FirstOrDefault();
                            //ingresar seguro de auto a cuenta seguros
                            if (ret.SegAuto == null || ret.SegAuto == 0.00M)
                            {
                                // With no auto premium there is nothing for the automatic form to
                                // carry, so any such form left from an earlier call is deleted and
                                // not recreated.
                                if (formaAuto != null)
                                {
                                    EliminarFormaDesembolso(IdSolicitud, formaAuto.IdFormaDesembolso);
                                }
                            }
                            else
                            {
                                // A nonzero premium also deletes the old row first and then writes
                                // a fresh one, so the stored amount follows the current quotation.
                                // Because GuardarFormaDesembolso gives new rows the highest id
                                // plus one, the automatic form receives a new IdFormaDesembolso
                                // every time this runs.
                                if (formaAuto != null)
                                {
                                    EliminarFormaDesembolso(IdSolicitud, formaAuto.IdFormaDesembolso);
                                }

                                JsonResponseBase resp = new JsonResponseBase();
                                FormaDesembolso data = new FormaDesembolso();
                                data.IdSolicitud = IdSolicitud;
                                // The target account is the first active agency account of the
                                // quotation currency with functionality CuentaPolizaVehiculo; the
                                // form type is the first active type of that currency whose Tipo
                                // matches the account's TipoCuenta.
                                var cuentaAgencia = db.CuentaAgencia.Where(q => q.IdMoneda == ret.IdMoneda && q.IdTipoFuncionalidadCuenta == (int)EnumFuncionalidadCuenta.CuentaPolizaVehiculo && q.Estado == true).FirstOrDefault();

                                var tfd = db.TipoFormaDesembolso.Where(q => q.IdMoneda == ret.IdMoneda && q.Tipo == cuentaAgencia.TipoCuenta && q.Estado == true).FirstOrDefault();

                                data.FormaDesembolso1 = tfd.IdTipoFormaDesembolso;
                                // ValorInicial, Comision, SegDesempleo and SegVida are stored as
                                // text copies of the quotation values; only Monto counts toward
                                // MontoLiquidato.
                                data.ValorInicial = ret.MontoPrestamo.ToString();
                                data.IdSucursal = sol.IdSucursal;
                                data.Comision = ret.MontoComision.ToString();
                                data.Monto = ret.SegAuto;
                                data.IdCuentaAgencia = cuentaAgencia.IdCuentaAgencia;
                                data.SegDesempleo = ret.SegDesempleo.ToString();
                                data.SegVida = ret.SegVida.ToString();
                                data.TipoRegistro = "A";
                                // GuardarFormaDesembolso commits in its own context; any code
                                // other than EXITOSO abandons the summary and returns null, after
                                // the old automatic row has already been deleted.
                                resp = GuardarFormaDesembolso(data);
                                if (resp.CodigoRespuesta != TipoCodigoRespuesta.EXITOSO.ToString())
                                    return null;
                            }

                            // Read after the delete and save above so the list includes the new
                            // automatic row. A null IdFormaDesembolso returns every form of the
                            // request, a value narrows it to that one form; account number and
                            // branch name fall back to empty text when the form has none.
                            ret.FormaDesembolsoList = db.FormaDesembolso
                                .Where(q => q.IdSolicitud == IdSolicitud && (IdFormaDesembolso == null || IdFormaDesembolso.Value == q.IdFormaDesembolso))
                                .Select(q => new JsonFormaDesembolsoDetalle
                                {
                                    Beneficiario = q.Beneficiario,
                                    Comision = q.Comision,
                                    DescCuenta = (q.CuentaAgencia == null ? String.Empty : q.CuentaAgencia.NumCuenta),
                                    DescSucursal = (q.Sucursal == null ? String.Empty : q.Sucursal.Descripcion),
                                    FormaDesembolso1 = q.FormaDesembolso1,
                                    IdCuentaAgencia = q.IdCuentaAgencia,
                                    IdFormaDesembolso = q.IdFormaDesembolso,
                                    IdSolicitud = q.IdSolicitud,
                                    IdSucursal = q.IdSucursal,
                                    Monto = q.Monto,
                                    SecCobis = q.SecCobis,
                                    SegDesempleo = q.SegDesempleo,
                                    SegVida = q.SegVida,
                                    TipoRegistro = q.TipoRegistro,
                                    ValorInicial = q.ValorInicial,
                                    XmlCobis = q.XmlCobis
                                }).ToList();

                            // The net amount is computed only while MontoDesembolso is zero on the
                            // response. It is the loan minus transfer, pledge constitution,
                            // commission and every premium except type 3, because the auto premium
                            // is paid out as its own form. Example: loan 10000, transfer 200,
                            // pledge 100, commission 300, life 50 and unemployment 30 give 10000 -
                            // 680 = 9320.
                            if (ret.MontoDesembolso == 0.00M)
                            {
                                Decimal sumaSeguros = 0.00M;
                                if (cot.SegurosCotizacion != null)
                                {
                                    sumaSeguros = cot.SegurosCotizacion.Where(q => q.Monto.HasValue && q.RubroSeguro.IdTipoRubroSeguro != 3).Sum(q => q.Monto.Value);
                                }
                                ret.MontoDesembolso = (MontoPrestamo - (MontoTraspaso + MontoConstitucionPrenda + MontoComision + sumaSeguros));
                            }
                            // MontoLiquidato sums Monto over every saved form of the request, the
                            // automatic form included; forms without an amount are skipped.
                            // Example: net 9320 with forms of 400 (auto) and 8000 leaves
                            // MontoPendiente 9320 - 8400 = 920, and a negative result means more
                            // was assigned than is available.
                            var tmpFormas = db.FormaDesembolso.Where(q => q.IdSolicitud == IdSolicitud && q.Monto != null).ToList();
                            if (tmpFormas.Count() > 0)
                                ret.MontoLiquidato = tmpFormas.Sum(q => q.Monto.Value);
                            ret.MontoPendiente = ret.MontoDesembolso - ret.MontoLiquidato;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return null;
            }
            return ret;
        }

        /// <summary>
        /// Inserts or replaces one disbursement form, matched on IdSolicitud plus
        /// IdFormaDesembolso. A new row gets the table-wide highest IdFormaDesembolso plus one,
        /// whatever id the caller sent: an empty table gives 1, a maximum of 57 gives 58. Any
        /// exception, a failed save included, returns ERROR instead of throwing.
        /// </summary>
        [HttpPost]
        public JsonResponseBase GuardarFormaDesembolso([FromBody]FormaDesembolso Model)
        {
            JsonResponseBase ret = new JsonResponseBase();
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    var existe = db.FormaDesembolso.Where(q => q.IdSolicitud == Model.IdSolicitud && q.IdFormaDesembolso == Model.IdFormaDesembolso).FirstOrDefault();
                    if (existe == null)
                    {
                        int id = 1;
                        if (db.FormaDesembolso.Count() > 0)
                            id = db.FormaDesembolso.Max(q => q.IdFormaDesembolso) + 1;
                        Model.IdFormaDesembolso = id;
                        db.FormaDesembolso.Add(Model);
                    }
                    else
                    {
                        // The row loaded by the existence check is detached first; otherwise the
                        // context would track two instances with the same key and attaching the
                        // incoming Model would throw. Marking Model Modified then writes all of
                        // its columns, so values the caller leaves empty overwrite stored ones.
                        db.Entry(existe).State = EntityState.Detached;
                        db.FormaDesembolso.Attach(Model);
                        db.Entry(Model).State = EntityState.Modified;
                    }
                    db.SaveChanges();
                    ret.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                }
                return ret;
            }
            catch (Exception ex)
            {
                ret.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return ret;
            }
        }


        /// <summary>
        /// Deletes one form identified by request and form id. When nothing matches, nothing
        /// changes and CodigoRespuesta is never assigned, so a miss does not read as EXITOSO.
        /// ObtenerFormaDesembolso calls this directly and ignores the result.
        /// </summary>
        [HttpGet]
        public JsonResponseBase EliminarFormaDesembolso(int IdSolicitud, int IdFormaDesembolso)
        {
            JsonResponseBase ret = new JsonResponseBase();
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    FormaDesembolso data = db.FormaDesembolso.Where(q => q.IdSolicitud == IdSolicitud && q.IdFormaDesembolso == IdFormaDesembolso).FirstOrDefault();
                    if (data != null)
                    {
                        db.FormaDesembolso.Remove(data);
                        db.SaveChanges();
                        ret.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                ret.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                return ret;
            }
        }


        /// <summary>
        /// Loads what the operation screen needs for one request: the request with quotation,
        /// applicants, stage data, internal accounts and credit purpose, the matching credit
        /// program terms, the operation type, the branch and the latest decision for the given
        /// stage. Related records are attached with one lookup query per related row rather than
        /// through Include.
        /// </summary>
        [HttpGet]
        public JsonCrearOperacion getDataModel(int NoSolicitud, string etapa)
        {

            JsonCrearOperacion respuesta = new JsonCrearOperacion();

            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    //Solicitud
                    respuesta.LineaCredito = ConfigurationManager.AppSettings["Cartera.LineaCredito"].ToString();


                    respuesta.Solicitud = db.Solicitud.Include(e => e.Cotizacion)
                                                       .Include(e => e.Solicitante)
                                                       .Include(e => e.DataFaseII)
                                                       .Include(e => e.CuentasInternas)
                                                       .Include(e => e.PropositoCredito)
                                                       .Where(s => s.IdSolicitud == NoSolicitud).FirstOrDefault();
                    if (respuesta.Solicitud != null)
                    {
                        // A request without a credit purpose gets the default from
                        // Cartera.IdPropositoCredito attached in memory; it reaches the caller but
                        // is not stored, since this method never calls SaveChanges.
                        if (respuesta.Solicitud.IdPropositoCredito == null)
                        {
                            int nParamIdPropositoCredito = int.Parse(ConfigurationManager.AppSettings["Cartera.IdPropositoCredito"].ToString());
                            respuesta.Solicitud.PropositoCredito = db.PropositoCredito.Where(e => e.IdPropositoCredito == nParamIdPropositoCredito).FirstOrDefault();
                            if (respuesta.Solicitud.PropositoCredito != null)
                                respuesta.Solicitud.IdPropositoCredito = respuesta.Solicitud.PropositoCredito.IdPropositoCredito;
                        }
                    }
                    if (respuesta.Solicitud.Cotizacion != null)
                    {

                        respuesta.Solicitud.Cotizacion.EjecutivoCotizacion = db.EjecutivoCotizacion.Where(x => x.IdCotizacion == respuesta.Solicitud.IdCotizacion).FirstOrDefault();
                        respuesta.Solicitud.Cotizacion.CondicionesTasaCotizacion = (ICollection<CondicionesTasaCotizacion>)db.CondicionesTasaCotizacion.Where(x => x.IdCotizacion == respuesta.Solicitud.IdCotizacion).ToList();
                        respuesta.Solicitud.Cotizacion.AgenciaVehiculo = db.AgenciaVehiculo.Where(x => x.IdAgenciaVehiculo == respuesta.Solicitud.Cotizacion.IdAgenciaVehiculo).FirstOrDefault();
                        respuesta.Solicitud.Cotizacion.Moneda = db.Moneda.Where(x => x.IdMoneda == respuesta.Solicitud.Cotizacion.IdMoneda).FirstOrDefault();
                        // Fetches the active program terms that match the quotation's program,
                        // campaign, currency, vehicle type, vehicle year and employee flag
                        // exactly.
                        respuesta.JsonProgramaCrediticio = ObtenerDetalleProgramaCrediticio(respuesta.Solicitud.Cotizacion.IdProgramaCrediticio, respuesta.Solicitud.Cotizacion.IdCampanna, respuesta.Solicitud.Cotizacion.IdMoneda, respuesta.Solicitud.Cotizacion.IdTipoVehiculo, respuesta.Solicitud.Cotizacion.IdAnnoVehiculo, respuesta.Solicitud.Cotizacion.EsColaborador);

                        // Cartera.TipoOperacionCredito holds two values separated by '|': the
                        // second is used when EsColaborador is true, the first otherwise, null
                        // included. Example: a setting "P1|P2" gives P2 to an employee quotation.
                        // CrearCuenta applies the same rule.
                        string TipoOperacionCredito = ConfigurationManager.AppSettings["Cartera.TipoOperacionCredito"].ToString();
                        string[] aTipoOperacionCredito = TipoOperacionCredito.Split('|');
                        if (respuesta.Solicitud.Cotizacion.EsColaborador == true)
                            respuesta.TipoOperacion = aTipoOperacionCredito[1];
                        else
                            respuesta.TipoOperacion = aTipoOperacionCredito[0];
                    }

                    if (respuesta.Solicitud.DataFaseII.FirstOrDefault() != null)
                    {
                        //INFORMACION PRODUCTO
                        foreach (var df in respuesta.Solicitud.DataFaseII)
                        {
                            // Each stage-data row gets its account type, statement delivery type,
                            // payment form and internal account attached by id.
                            df.TipoCuenta = db.TipoCuenta.Where(x => x.IdTipoCuenta == df.IdTipoCuenta).FirstOrDefault();
                            df.TipoEnvioCuenta = db.TipoEnvioCuenta.Where(x => x.IdTipoEnvioCuenta == df.IdTipoEnvioCuenta).FirstOrDefault();
                            df.FormaPago = db.FormaPago.Where(x => x.IdFormaPago == df.IdFormaPago).FirstOrDefault();
                            df.CuentasInternas = db.CuentasInternas.Where(x => x.IdCuenta == df.IdCuenta).FirstOrDefault();
                        }
                    }

                    if (respuesta.Solicitud.Solicitante.FirstOrDefault() != null)
                    {
                        foreach (var s in respuesta.Solicitud.Solicitante)
                        {
                            // For each applicant the client is loaded, then its work, phone, email
                            // and address lists, identification type and housing condition, one
                            // query at a time.
                            s.Cliente = db.Cliente.Where(x => x.IdCliente == s.IdCliente).FirstOrDefault();
                            s.Cliente.InformacionLaboralCliente = db.InformacionLaboralCliente.Where(x => x.IdCliente == s.IdCliente).ToList();
                            s.Cliente.TipoIdentificacion = db.TipoIdentificacion.Where(x => x.IdTipoIdentificacion == s.Cliente.IdTipoIdentificacion).FirstOrDefault();
                            s.Cliente.TelefonoCliente = db.TelefonoCliente.Where(x => x.IdCliente == s.IdCliente).ToList();
                            s.Cliente.EmailCliente = db.EmailCliente.Where(x => x.IdCliente == s.IdCliente).ToList();
                            s.Cliente.DireccionCliente = db.DireccionCliente.Where(x => x.IdCliente == s.IdCliente).ToList();
                            s.Cliente.CondicionVivienda = db.CondicionVivienda.Where(x => x.IdCondicionVivienda == s.Cliente.IdCondicionVivienda).FirstOrDefault();
                        }
                    }

                    if (respuesta.Solicitud != null)
                        respuesta.Solicitud.Sucursal = db.Sucursal.Where(x => x.IdSucursal == respuesta.Solicitud.IdSucursal).FirstOrDefault();

                    // The stage is found by comparing the trimmed DescripcionEtapa with etapa
                    // exactly as passed, so the argument must carry no surrounding spaces.
                    var IdEtapa = db.Etapas.Where(x => x.DescripcionEtapa.Trim() == etapa).FirstOrDefault().IdEtapa;
                    //aqui cargo la ultima HD
                    var mListaHistoria = db.HistorialDecision.Include(q => q.Decision).Include(q => q.Motivo).Where(hd => hd.IdSolicitud == NoSolicitud && hd.IdEtapa == IdEtapa).ToList();
                    // Of all decisions for this request and stage, only the one with the highest
                    // IdHistorialDecision is returned; with no history, HistorialDecision stays
                    // unset.
                    if (mListaHistoria.FirstOrDefault() != null)
                    {
                        var IdHistorial = mListaHistoria.Max(q => q.IdHistorialDecision);
                        respuesta.HistorialDecision = mListaHistoria.Where(hd => hd.IdHistorialDecision == IdHistorial).FirstOrDefault();
                    }

                }
            }
            catch (Exception ex)
            {
                // The catch logs a fixed message, the exception and each inner exception in turn,
                // then returns the partly filled response with ERROR and the exception message
                // appended to the description.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Error al obtener la información de la operación.");
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                var aux = ex.InnerException;
                while (aux != null)
                {
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", aux);
                    aux = aux.InnerException;
                }
                respuesta.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                respuesta.DescripcionRespuesta = "Error al obtener la información de la operación." + ex.Message;
            }
            return respuesta;
        }

        /// <summary>
        /// Returns the active program terms whose program, campaign, currency, vehicle type,
        /// vehicle year and employee flag equal the arguments in that order. Each result's rate
        /// conditions get their rate type, reference type and readjustment period attached, and
        /// only active conditions are copied to ProgramaCrediticioCondicionesTasaAdapted. On an
        /// error the log is written and _data is returned as it stands, null if the query itself
        /// failed.
        /// </summary>
        public List<JsonProgramaCrediticio> ObtenerDetalleProgramaCrediticio(int? id = default(int?), int? id2 = default(int?), int? id3 = default(int?), int? id4 = default(int?), int? id5 = default(int?), bool? id6 = default(bool?), int? id7 = default(int?))
        {
            List<JsonProgramaCrediticio> _data = null;
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    var info = db.ProgramaCrediticioCondiciones.Include(e => e.ProgramaCrediticio).Include(e => e.Campanna).Include(e => e.Moneda).Include(e => e.TipoVehiculo).Include(e => e.AnnoVehiculo).Include(e => e.ProgramaCrediticioCondicionesTasa).Where(pc => pc.IdProgramaCrediticio == id && pc.IdCampanna == id2 && pc.IdMoneda == id3 && pc.IdTipoVehiculo == id4 && pc.IdAnnoVehiculo == id5 && pc.EsColaborador == id6 && pc.Estado == true);
                    // The projection keeps both the related entities and their ids and
                    // descriptions, so callers can read either flat fields or whole objects.
                    _data = info.Select(pc => new JsonProgramaCrediticio { IdProgramaCrediticio = pc.IdProgramaCrediticio, Descripcion = pc.ProgramaCrediticio.Descripcion, Campanna = pc.Campanna, IdCampanna = pc.Campanna.IdCampanna, DescripcionCampanna = pc.Campanna.Descripcion, Moneda = pc.Moneda, IdMoneda = pc.Moneda.IdMoneda, DescripcionMoneda = pc.Moneda.Descripcion, TipoVehiculo = pc.TipoVehiculo, IdTipoVehiculo = pc.TipoVehiculo.IdTipoVehiculo, DescripcionTipoVehiculo = pc.TipoVehiculo.Descripcion, AnnoVehiculo = pc.AnnoVehiculo, IdAnnoVehiculo = pc.AnnoVehiculo.IdAnnoVehiculo, DescripcionAnnoVehiculo = pc.AnnoVehiculo.Descripcion, ProgramaCrediticioCondicionesTasa = pc.ProgramaCrediticioCondicionesTasa, PorcComision = pc.PorcComision, PorcPrimaMinima = pc.PorcPrimaMinima, PorcIngresoMinReq = pc.PorcIngresoMinReq, PeriodoMesesCredito = pc.PeriodoMesesCredito, PeriodoMesesGracia = pc.PeriodoMesesGracia, Estado = pc.Estado }).ToList();
                    foreach (JsonProgramaCrediticio _item in _data)
                    {
                        foreach (var temp in _item.ProgramaCrediticioCondicionesTasa)
                        {
                            temp.TipoTasa = db.TipoTasa.Where(e => e.IdTipoTasa == temp.IdTipoTasa).FirstOrDefault();
                            temp.TipoTasaReferencia = db.TipoTasaReferencia.Where(e => e.IdTipoTasaReferencia == temp.IdTipoTasaReferencia).FirstOrDefault();
                            temp.PeriodoReajuste = db.PeriodoReajuste.Where(e => e.IdPeriodoReajuste == temp.IdPeriodoReajuste).FirstOrDefault();
                        }

                        // TasaInteresFinal is the reference rate plus the spread, for example 5.50
                        // + 2.25 = 7.75.
                        _item.ProgramaCrediticioCondicionesTasaAdapted = _item.ProgramaCrediticioCondicionesTasa.Where(p => p.Estado == true).Select(p => new JsonProgramaCrediticioCondicionesTasa
                        {
                            DescripcionTipoTasa = p.TipoTasa.Descripcion,
                            DescripcionTipoTasaReferencia = p.TipoTasaReferencia.Descripcion,
                            DescripcionPeriodoReajuste = p.PeriodoReajuste.Descripcion,
                            Estado = p.Estado,
                            IdPeriodoReajuste = p.IdPeriodoReajuste,
                            IdProgramaCrediticioCondiciones = p.IdProgramaCrediticioCondiciones,
                            IdProgramaCrediticioCondicionesTasa = p.IdProgramaCrediticioCondicionesTasa,
                            IdTipoTasa = p.IdTipoTasa,
                            IdTipoTasaReferencia = p.IdTipoTasaReferencia,
                            Periodo = p.Periodo,
                            PeriodoReajuste = p.PeriodoReajuste,
                            PlazoMeses = p.PlazoMeses,
                            ProgramaCrediticioCondiciones = p.ProgramaCrediticioCondiciones,
                            Spread = p.Spread,
                            TasaMinima = p.TasaMinima,
                            TasaReferencia = p.TasaReferencia,
                            TipoTasa = p.TipoTasa,
                            TipoTasaReferencia = p.TipoTasaReferencia,
                            TasaInteresFinal = p.TasaReferencia + p.Spread
                        }).ToList();
                    }

                }

            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return _data;
        }

        /// <summary>
        /// Saves the stage data of a request in two parts: the credit purpose on the Solicitud row
        /// and one DataFaseII row per request, created or overwritten. Both changes are written by
        /// the single SaveChanges call below.
        /// </summary>
        [HttpPost]
        public JsonResponseBase GuardarDatos([FromBody]DataFaseII Model)
        {
            bool Nuevo = false;
            JsonResponseBase RetModel = new JsonResponseBase();
            try
            {
                using (PrendarioContext _context = new PrendarioContext())
                {
                    // The purpose update has its own try: if the request is missing or
                    // Model.Solicitud is null, the error is logged and the DataFaseII save still
                    // goes ahead.
                    try
                    {
                        var tmpSol = _context.Solicitud.Where(h => h.IdSolicitud == Model.IdSolicitud).FirstOrDefault();
                        tmpSol.IdPropositoCredito = Model.Solicitud.IdPropositoCredito;
                        // Detaching, reattaching and marking the same instance Modified makes the
                        // update write every column of the Solicitud, not only IdPropositoCredito.
                        _context.Entry(tmpSol).State = EntityState.Detached;
                        _context.Solicitud.Attach(tmpSol);
                        _context.Entry(tmpSol).State = EntityState.Modified;
                    }
                    catch (Exception ex)
                    {
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                    }

                    // Only the first DataFaseII of the request is updated; when none exists, a new
                    // one gets the table-wide highest IdDataFaseII plus one, or 1 for an empty
                    // table.
                    var data = _context.DataFaseII.Where(h => h.IdSolicitud == Model.IdSolicitud).FirstOrDefault();
                    if (data == null)
                    {
                        data = new DataFaseII();
                        int id = 1;
                        if (_context.DataFaseII.Count() > 0)
                            id = _context.DataFaseII.Max(q => q.IdDataFaseII) + 1;
                        data.IdDataFaseII = id;
                        Nuevo = true;
                    }

                    //INFORMACION PRODUCTO
                    data.IdSolicitud = Model.IdSolicitud;
                    data.TipoOperacion = Model.TipoOperacion;
                    data.NLinea = Model.NLinea;
                    data.ProgCrediticio = Model.ProgCrediticio;
                    data.Clasificacion = Model.Clasificacion;
                    data.NumeroGarantia = Model.NumeroGarantia;
                    data.ConsecutivoBien = Model.ConsecutivoBien;
                    data.PolizaAuto = Model.PolizaAuto;
                    data.CrearCuenta = Model.CrearCuenta;
                    data.IdTipoCuenta = Model.IdTipoCuenta;
                    // A blank or whitespace-only delivery type is stored as null rather than as
                    // text.
                    data.IdTipoEnvioCuenta = string.IsNullOrWhiteSpace(Model.IdTipoEnvioCuenta) ? null : Model.IdTipoEnvioCuenta;
                    data.IdFormaPago = Model.IdFormaPago;
                    data.IdCuenta = Model.IdCuenta;
                    data.NoOperacion = Model.NoOperacion;
                    data.FechaInicio = Model.FechaInicio;
                    data.InstruccionesEspeciales = Model.InstruccionesEspeciales;

                    // New rows are added; existing ones are marked Modified so every copied field
                    // is written, including fields the caller sent as null.
                    if (Nuevo == true)
                    {
                        _context.DataFaseII.Add(data);
                    }
                    else
                    {
                        _context.Entry(data).State = EntityState.Detached;
                        _context.DataFaseII.Attach(data);
                        _context.Entry(data).State = EntityState.Modified;
                    }

                    _context.SaveChanges();

                    RetModel.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation failures are flattened into one text, each error joined with "; "
                // after the exception message. It goes to both loggers and back to the caller in
                // DescripcionRespuesta.
                var errors = dbEx.EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage);
                var fullErrorMessage = string.Join("; ", errors);
                var exceptionMessage = string.Concat(dbEx.Message, " The validation errors are: ", fullErrorMessage);
                UltimusLogs.logger.Error(exceptionMessage);
                RetModel.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                RetModel.DescripcionRespuesta = exceptionMessage;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
            }
            catch (Exception ex)
            {
                // Other exceptions return ERROR with no description; the details, down each
                // InnerException, go only to the log.
                RetModel.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                var aux = ex.InnerException;
                while (aux != null)
                {
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", aux);
                    aux = aux.InnerException;
                }
            }

            return RetModel;
        }


        /// <summary>
        /// Returns only active branches as full entities; unlike ObtenerSucursalDesembolso it
        /// returns null, not an empty list, when the query fails.
        /// </summary>
        [HttpGet]
        public ICollection<Sucursal> ObtenerSucursal()
        {
            ICollection<Sucursal> _data = null;
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    _data = db.Sucursal.Where(d => d.Estado == true).ToList();
                }

            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return _data;
        }


        #region PrendarioAPPv2
        /// <summary>
        /// Emails the pledge document of a quotation. Recipients come from the request's own list,
        /// the active addresses of the quotation's sub-agency, or both, appended without removing
        /// duplicates. With no recipients nothing is generated or sent and CodigoRespuesta is never
        /// assigned; otherwise the document is generated first and mail goes out only if that
        /// succeeds.
        /// </summary>
        [HttpPost]
        public JsonResponseBase EnviarDocumentoPrenda(JsonEnviarEmailRequest req)
        {
            JsonResponseBase res = new JsonResponseBase();
            List<String> correos = new List<String>();

            try
            {
                if (req.IsEmailInputList)
                    correos.AddRange(req.EmailsInputList);

                if (req.IsEmailAgenciaList)
                {
                    using (PrendarioContext db = new PrendarioContext())
                    {
                        Cotizacion cot = db.Cotizacion.Where(q => q.IdCotizacion == req.IdCotizacion).FirstOrDefault();
                        if (cot != null)
                        {
                            // Addresses are taken from the quotation's sub-agency and only entries
                            // with Estado true are used; a missing quotation adds none.
                            var correosAgencias = db.CorreoAgencia.Include(x => x.SubAgenciaVehiculo.AgenciaVehiculo).Where(p => p.IdSubAgenciaVehiculo == cot.IdSubAgenciaVehiculo && p.Estado == true).Select(p => p.Email).ToList();
                            if (correosAgencias != null)
                            {
                                correos.AddRange(correosAgencias);
                            }
                        }
                    }
                }

                if (correos != null && correos.Count > 0)
                {
                    //Crear documento
                    DocumentosAPIController doc = new DocumentosAPIController();
                    // Document creation is delegated to DocumentosAPIController with the quotation
                    // id and 0; the returned path becomes the single attachment.
                    JsonDocumentoResponse docResponse = doc.ImprimirDocumentoPrendaDinamico(req.IdCotizacion, 0);
                    if (docResponse.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    {
                        String subject = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["NotificaciónDocumentoPrenda.Subject"]);
                        String body = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["NotificaciónDocumentoPrenda.Body"]);
                        // Convert.ToBoolean returns false for an absent setting, so the body is
                        // sent as plain text unless the key says otherwise.
                        Boolean isBodyHtml = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["NotificaciónDocumentoPrenda.IsBodyHtml"]);

                        List<String> filesPath = new List<string>() { docResponse.path };
                        List<String> to = new List<String>(correos);


                        EmailManager email = new EmailManager();
                        email.Send(body, isBodyHtml, subject, filesPath, to);

                        res.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        res.DescripcionRespuesta = "EXITOSO";

                    }
                    else
                    {
                        // A failed document passes its own code and description back unchanged, so
                        // callers see the document error rather than a generic one.
                        res.CodigoRespuesta = docResponse.CodigoRespuesta;
                        res.DescripcionRespuesta = docResponse.DescripcionRespuesta;
                    }
                }
            }
            catch (Exception ex)
            {
                res.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                var aux = ex.InnerException;
                while (aux != null)
                {
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", aux);
                    aux = aux.InnerException;
                }
            }

            return res;
        }


        /// <summary>
        /// Opens savings accounts for a request through the Pasivas service and stores each
        /// returned account in CuentasInternas. It reports EXITOSO without calling the service when
        /// the request already has internal accounts or AplicaIntegracionConCartera is not true, so
        /// repeated calls open accounts only once. Missing prerequisites return ADVERTENCIA with a
        /// message, service refusals ADVERTENCIA with the service text, and exceptions ERROR with
        /// the full exception text.
        /// </summary>
        [HttpPost]
        public JsonResponseBase CrearCuenta(JsonCrearCuenta datos)
        {
            JsonResponseBase _RetModel = new JsonResponseBase();

            Solicitud Solicitud = null;
            Cliente Cliente = null;
            DireccionCliente ClienteDireccion = null;
            EmailCliente ClienteEmail = null;
            TelefonoCliente ClienteTelefono = null;
            InformacionIngresosCliente IngresosCliente = null;

            try
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 1");
                PrendarioContext _context = new PrendarioContext();
                Solicitud = _context.Solicitud.Include("Cotizacion").Include("Sucursal").Where(t => t.IdSolicitud == datos.IdSolicitud).FirstOrDefault();
                // A null AplicaIntegracionConCartera is treated as false, so only requests flagged
                // true reach the service.
                Solicitud.AplicaIntegracionConCartera = Solicitud.AplicaIntegracionConCartera != null ? Solicitud.AplicaIntegracionConCartera : false;
                if (_context.CuentasInternas.Count(t => t.IdSolicitud == datos.IdSolicitud) > 0 || Solicitud.AplicaIntegracionConCartera.Value == false)
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                    return _RetModel;
                }

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 2");
                // The principal applicant supplies the client; First throws when the request has
                // none, which ends in the ERROR path.
                int idCliente = _context.Solicitante.First(t => t.IdSolicitud == datos.IdSolicitud && t.EsPrincipal == true).IdCliente;
                Cliente = _context.Cliente.FirstOrDefault(t => t.IdCliente == idCliente);
                // envioEstadoCuenta selects one contact record: DR and DL look up an address, ER
                // and EL an email, FR and FL a phone, each with its own fixed type code. Any other
                // value leaves all three null and is rejected below.
                if (datos.envioEstadoCuenta == "DR")
                    ClienteDireccion = _context.DireccionCliente.FirstOrDefault(t => t.IdCliente == idCliente && t.IdTipoDireccion == "DM");
                if (datos.envioEstadoCuenta == "DL")
                    ClienteDireccion = _context.DireccionCliente.FirstOrDefault(t => t.IdCliente == idCliente && t.IdTipoDireccion == "DC");
                if (datos.envioEstadoCuenta == "ER")
                    ClienteEmail = _context.EmailCliente.FirstOrDefault(t => t.IdCliente == idCliente && t.IdTipoEmail == 1);
                if (datos.envioEstadoCuenta == "EL")
                    ClienteEmail = _context.EmailCliente.FirstOrDefault(t => t.IdCliente == idCliente && t.IdTipoEmail == 2);
                if (datos.envioEstadoCuenta == "FR")
                    ClienteTelefono = _context.TelefonoCliente.FirstOrDefault(t => t.IdCliente == idCliente && t.IdTipoTelefono == "DMF");
                if (datos.envioEstadoCuenta == "FL")
                    ClienteTelefono = _context.TelefonoCliente.FirstOrDefault(t => t.IdCliente == idCliente && t.IdTipoTelefono == "DCF");
                IngresosCliente = _context.InformacionIngresosCliente.FirstOrDefault(t => t.IdCliente == idCliente);

                if (Solicitud == null)
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    _RetModel.DescripcionRespuesta = "IdSolicitud no existe";
                    return _RetModel;
                }
                if (Cliente == null)
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    _RetModel.DescripcionRespuesta = "Cliente no existe";
                    return _RetModel;
                }
                if (IngresosCliente == null)
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    _RetModel.DescripcionRespuesta = "Informacion de ingresos no existe";
                    return _RetModel;
                }
                if (Solicitud.Cotizacion == null)
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    _RetModel.DescripcionRespuesta = "Cotizacion no existe";
                    return _RetModel;
                }
                if (Solicitud.Sucursal == null)
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    _RetModel.DescripcionRespuesta = "Sucursal no existe";
                    return _RetModel;
                }
                // At most one of the six lookups above runs, so this rejects a code with no
                // matching record and the next check requires that one record to carry a
                // Secuencial.
                if (ClienteDireccion == null && ClienteEmail == null && ClienteTelefono == null)
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    _RetModel.DescripcionRespuesta = "La dirección seleccionada para el envío de estados de cuenta no se encuentra registrada";
                    return _RetModel;
                }
                if ((ClienteDireccion != null && ClienteDireccion.Secuencial != null) || (ClienteEmail != null && ClienteEmail.Secuencial != null) || (ClienteTelefono != null && ClienteTelefono.Secuencial != null))
                {
                }
                else
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    _RetModel.DescripcionRespuesta = "El deudor no tiene secuencial para este tipo de envío de estados de cuenta";
                    return _RetModel;
                }

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 3");
                // The product type follows the same '|' rule as getDataModel: second value for
                // employee quotations, first otherwise.
                string TipoOperacionCredito = ConfigurationManager.AppSettings["Cartera.TipoOperacionCredito"].ToString();
                string[] aTipoOperacionCredito = TipoOperacionCredito.Split('|');
                string TipoProductoCobis = string.Empty;
                if (Solicitud.Cotizacion.EsColaborador == true)
                    TipoProductoCobis = aTipoOperacionCredito[1];
                else
                    TipoProductoCobis = aTipoOperacionCredito[0];

                // Incomes are summed with nulls as zero: net uses salary, other, offshore and
                // variable, gross only salary and variable. Example: net salary 500, other null,
                // offshore 0 and variable 100 give IngresoNetoCol "600". CoEnvioEstadoCuenta is
                // the first letter of the delivery code and SecEnvioEstadoCuenta the Secuencial of
                // the matching record, so "ER" sends "E" with the email's Secuencial.
                var objRequest = new CrearCuentaRequest
                {
                    Incidente = Solicitud.Incidente.ToString(),
                    NumeroOperacion = datos.noOperacion,
                    TipoCuentaNueva = datos.tipoCuenta,
                    IngresoNetoCol = ((IngresosCliente.SalarioNetoCol ?? 0.00M) + (IngresosCliente.OtrosNetoCol ?? 0.00M) + (IngresosCliente.OffShoreNetoCol ?? 0.00M) + (IngresosCliente.VariableNetoCol ?? 0.00M)).ToString(),
                    IngresoNetoDol = ((IngresosCliente.SalarioNetoDol ?? 0.00M) + (IngresosCliente.OtrosNetoDol ?? 0.00M) + (IngresosCliente.OffShoreNetoDol ?? 0.00M) + (IngresosCliente.VariableNetoDol ?? 0.00M)).ToString(),
                    IngresoBrutoCol = ((IngresosCliente.SalarioBrutoCol ?? 0.00M) + (IngresosCliente.VariableBrutoCol ?? 0.00M)).ToString(),
                    IngresoBrutoDol = ((IngresosCliente.SalarioBrutoDol ?? 0.00M) + (IngresosCliente.VariableBrutoDol ?? 0.00M)).ToString(),
                    CoEnvioEstadoCuenta = datos.envioEstadoCuenta.Substring(0, 1),
                    SecEnvioEstadoCuenta = datos.envioEstadoCuenta.Substring(0, 1) == "D" ? ClienteDireccion.Secuencial.ToString() : (datos.envioEstadoCuenta.Substring(0, 1) == "E" ? ClienteEmail.Secuencial.ToString() : (datos.envioEstadoCuenta.Substring(0, 1) == "F" ? ClienteTelefono.Secuencial.ToString() : "")),
                    CodigoOficina = Solicitud.Sucursal.IdSucursal.ToString(),
                    Moneda = "20",
                    MontoApertura = Solicitud.Cotizacion.MontoPrestamo.ToString(),
                    Ente = Cliente.Ente,
                    TipoProducto = TipoProductoCobis,
                    CodigoOficial = datos.usuario,
                    strUsername = datos.usuario,
                    strPassword = "",
                    strProceso = datos.proceso
                };

                // Every request field is written to the log, with null shown as "null"; a failure
                // while building this text is logged and does not stop the call.
                try
                {
                    string parametros = "";
                    parametros += "\nCodigoOficial:" + (objRequest.CodigoOficial == null ? "null" : objRequest.CodigoOficial.ToString());
                    parametros += "\nCodigoOficina:" + (objRequest.CodigoOficina == null ? "null" : objRequest.CodigoOficina.ToString());
                    parametros += "\nCoEnvioEstadoCuenta:" + (objRequest.CoEnvioEstadoCuenta == null ? "null" : objRequest.CoEnvioEstadoCuenta.ToString());
                    parametros += "\nEnte:" + (objRequest.Ente == null ? "null" : objRequest.Ente.ToString());
                    parametros += "\nIncidente:" + (objRequest.Incidente == null ? "null" : objRequest.Incidente.ToString());
                    parametros += "\nIngresoBrutoCol:" + (objRequest.IngresoBrutoCol == null ? "null" : objRequest.IngresoBrutoCol.ToString());
                    parametros += "\nIngresoBrutoDol:" + (objRequest.IngresoBrutoDol == null ? "null" : objRequest.IngresoBrutoDol.ToString());
                    parametros += "\nIngresoNetoCol:" + (objRequest.IngresoNetoCol == null ? "null" : objRequest.IngresoNetoCol.ToString());
                    parametros += "\nIngresoNetoDol:" + (objRequest.IngresoNetoDol == null ? "null" : objRequest.IngresoNetoDol.ToString());
                    parametros += "\nMoneda:" + (objRequest.Moneda == null ? "null" : objRequest.Moneda.ToString());
                    parametros += "\nMontoApertura:" + (objRequest.MontoApertura == null ? "null" : objRequest.MontoApertura.ToString());
                    parametros += "\nNumeroOperacion:" + (objRequest.NumeroOperacion == null ? "null" : objRequest.NumeroOperacion.ToString());
                    parametros += "\nSecEnvioEstadoCuenta:" + (objRequest.SecEnvioEstadoCuenta == null ? "null" : objRequest.SecEnvioEstadoCuenta.ToString());
                    parametros += "\nstrPassword:" + (objRequest.strPassword == null ? "null" : objRequest.strPassword.ToString());
                    parametros += "\nstrProceso:" + (objRequest.strProceso == null ? "null" : objRequest.strProceso.ToString());
                    parametros += "\nstrUsername:" + (objRequest.strUsername == null ? "null" : objRequest.strUsername.ToString());
                    parametros += "\nTipoCuentaNueva:" + (objRequest.TipoCuentaNueva == null ? "null" : objRequest.TipoCuentaNueva.ToString());
                    parametros += "\nTipoProducto:" + (objRequest.TipoProducto == null ? "null" : objRequest.TipoProducto.ToString());
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 4 =>" + parametros);
                }
                catch (Exception ex)
                {
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 4 =>Estructura no capturada" + ex.Message);
                }

                CrearCuentaResponse objResponse = null;
                // The using block disposes the WCF client once the single call returns.
                using (var Proxy = new PasivasClient())
                {
                    objResponse = Proxy.CrearCuenta(objRequest);
                }
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 5 =>" + objResponse.ToString());
                // Any errCode other than "00" counts as a refusal: the service message is logged
                // and returned as ADVERTENCIA, and no accounts are stored.
                if (objResponse.errCode != "00")
                {
                    log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", objResponse.errMessage);
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    _RetModel.DescripcionRespuesta = objResponse.errMessage;
                    return _RetModel;
                }

                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 6");
                // Each CUENTA element under Resultado/CuentaAhorros becomes one CuentasInternas
                // row, with NUMCTA as the number and MONEDACTA parsed as an integer currency; a
                // non-numeric currency throws and returns ERROR before anything is saved.
                XmlDocument xml = new XmlDocument(); xml.LoadXml(objResponse.resultado);
                // New ids continue from the highest IdCuenta in the table, starting at 1 when it
                // is empty; with a maximum of 12 and two returned accounts the rows get 13 and 14.
                int corr = (_context.CuentasInternas.Select(t => t.IdCuenta).DefaultIfEmpty(0).Max()) + 1;
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 7=>" + objResponse.resultado);
                foreach (XmlNode xNode in xml.SelectNodes("//Resultado/CuentaAhorros/CUENTA"))
                {
                    _context.CuentasInternas.Add(new CuentasInternas
                    {
                        IdCuenta = corr++,
                        IdSolicitud = datos.IdSolicitud,
                        CuentaNueva = true,
                        IdTipoCuenta = null,
                        Ncuenta = xNode.SelectSingleNode("NUMCTA").InnerText,
                        IdMoneda = int.Parse(xNode.SelectSingleNode("MONEDACTA").InnerText)
                    });
                }
                // All new rows are written by one SaveChanges after the loop, each marked
                // CuentaNueva with no account type.
                _context.SaveChanges();
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Flag 8");
                _RetModel.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();

            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                _RetModel.DescripcionRespuesta = ex.ToString();
            }
            return _RetModel;

        }

        /// <summary>
        /// Envia la solicitud a proceso; si se aprueba y aplica integración con cartera, crea la operación, registra la tasa escalonada y el codeudor y notifica el documento de prenda
        /// </summary>
        [HttpPost]
        public JsonResponseBase Enviar([FromBody]JsonEnviarCreaOperacion _model)
        {
            // Step responses start null and _RetModel is created first inside the try, so the
            // catch has an object on which to set ERROR.
            JsonResponseBase _RetModel = null;
            GlobalAPIController _gac = null;
            JsonCrearOperacionResponse resACO = null;
            JsonResponseBase resRTE = null;
            JsonResponseBase resREC = null;
            try
            {
                _RetModel = new JsonResponseBase();
                _gac = new GlobalAPIController();
                using (PrendarioContext db = new PrendarioContext())
                {
                    // IdDecision is compared, trimmed, with the numeric text of
                    // EnumDecision.Aprobar; any other decision skips the portfolio steps and goes
                    // straight to _gac.Enviar.
                    if (_model.IdDecision.Trim() == Convert.ToString((int)EnumDecision.Aprobar))
                    {
                        var solicitud = db.Solicitud.Where(e => e.IdSolicitud == _model.IdSolicitud).FirstOrDefault();
                        // A null integration flag counts as false, so approvals without it are
                        // only forwarded.
                        solicitud.AplicaIntegracionConCartera = solicitud.AplicaIntegracionConCartera != null ? solicitud.AplicaIntegracionConCartera : false;
                        if (solicitud.AplicaIntegracionConCartera.Value)
                        {
                            // UserId is split on '/' and its second part is sent, for example
                            // "DOMAIN/user" sends "user".
                            resACO = _gac.CrearOperacion(new JsonCrearOperacionRequest
                            {
                                IdSolicitud = _model.IdSolicitud.Value,
                                ProcessName = _model.Process,
                                UserId = _model.UserId.Split('/')[1]
                            });
                            // Only an ERROR code stops the chain: it is rethrown so the catch logs
                            // it and _gac.Enviar is never reached. Other codes, ADVERTENCIA
                            // included, let the next step run.
                            if (resACO.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                            {
                                throw new Exception(resACO.DescripcionRespuesta);
                            }

                            // The stepped-rate registration needs the operation number and first
                            // capital payment date returned by CrearOperacion, so it must follow
                            // that call.
                            resRTE = _gac.RegistrarTasascalonada(new JsonRegistrarTasaEscalonadaRequest
                            {
                                FechaPrimerPago = resACO.FechaPrimerPagoCapital,
                                NoOperacion = resACO.NoOperacion,
                                IdSolicitud = _model.IdSolicitud.Value,
                                ProcessName = _model.Process,
                                UserId = _model.UserId.Split('/')[1]
                            });
                            if (resRTE.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                            {
                                throw new Exception(resRTE.DescripcionRespuesta);
                            }

                            // The co-debtor registration reuses the stepped-rate request type with
                            // only request, process and user set.
                            resREC = _gac.RegistrarCodeudor(new JsonRegistrarTasaEscalonadaRequest
                            {
                                IdSolicitud = _model.IdSolicitud.Value,
                                ProcessName = _model.Process,
                                UserId = _model.UserId.Split('/')[1]
                            });
                            if (resREC.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                            {
                                throw new Exception(resREC.DescripcionRespuesta);
                            }
                            //Notificar documento de prenda a usuario y correo agencia
                            if (_model.DocumentoPrenda != null)
                            {
                                // With no recipients EnviarDocumentoPrenda leaves its code unset
                                // rather than ERROR, so an empty recipient list does not block the
                                // submission.
                                var resDP = EnviarDocumentoPrenda(_model.DocumentoPrenda);
                                if (resDP.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                                {
                                    throw new Exception(resDP.DescripcionRespuesta);
                                }
                            }
                        }
                    }
                }
                // Forwarding runs only after the steps above succeeded or were skipped, and after
                // the data context has been disposed.
                _RetModel = _gac.Enviar(_model);
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                // The caller receives ERROR with no description; the reason is only in the log.
                _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }
            return _RetModel;
        }

        /// <summary>
        /// Checks, before the stage is completed, that the saved disbursement forms add up to the
        /// net amount. Amounts are computed as in ObtenerFormaDesembolso but without writing: the
        /// automatic auto-insurance form is not rebuilt, so its stored amount is used as is. A
        /// missing request or quotation throws and returns ERROR with the exception text.
        /// </summary>
        [HttpPost]
        public JsonResponseBase ValidarCuadreFormasDesembolso([FromBody]FormaDesembolso _model)
        {
            JsonFormaDesembolso datos = new JsonFormaDesembolso();
            JsonResponseBase _RetModel = new JsonResponseBase();
            Solicitud sol = null;
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    sol = db.Solicitud.Where(q => q.IdSolicitud == _model.IdSolicitud).FirstOrDefault();
                    if (sol == null)
                    {
                        throw new Exception("No se pudo obtener la información de la solicitud");
                    }

                    var cot = db.Cotizacion.Include("SegurosCotizacion.RubroSeguro").Where(q => q.IdCotizacion == sol.IdCotizacion).FirstOrDefault();
                    if (cot == null)
                    {
                        throw new Exception("No se pudo obtener la información de la cotizacion");
                    }

                    decimal MontoPrestamo = cot.MontoPrestamo ?? 0.0M;
                    decimal MontoTraspaso = cot.MontoTraspaso ?? 0.0M;
                    decimal MontoConstitucionPrenda = cot.MontoConstitucionPrenda ?? 0.0M;
                    decimal MontoComision = cot.MontoComision ?? 0.0M;

                    datos.IdAgenciaVehiculo = cot.IdAgenciaVehiculo;
                    datos.IdMoneda = cot.IdMoneda;
                    datos.MontoPrestamo = MontoPrestamo;
                    datos.MontoComision = MontoComision;

                    // Premium lookups mirror ObtenerFormaDesembolso; the three fields are filled
                    // but only the non-auto total affects the result.
                    var tmpSeguro = cot.SegurosCotizacion.Where(q => q.RubroSeguro.IdTipoRubroSeguro == 1).FirstOrDefault();
                    if (tmpSeguro != null)
                        datos.SegVida = tmpSeguro.Monto;

                    tmpSeguro = cot.SegurosCotizacion.Where(q => q.RubroSeguro.IdTipoRubroSeguro == 3).FirstOrDefault();
                    if (tmpSeguro != null)
                        datos.SegAuto = tmpSeguro.Monto;

                    tmpSeguro = cot.SegurosCotizacion.Where(q => q.RubroSeguro.IdTipoRubroSeguro == 2).FirstOrDefault();
                    if (tmpSeguro != null)
                        datos.SegDesempleo = tmpSeguro.Monto;

                    // Same net formula: loan minus transfer, pledge constitution, commission and
                    // every premium except type 3.
                    if (datos.MontoDesembolso == 0.00M)
                    {
                        Decimal sumaSeguros = 0.00M;
                        if (cot.SegurosCotizacion != null)
                        {
                            sumaSeguros = cot.SegurosCotizacion.Where(q => q.Monto.HasValue && q.RubroSeguro.IdTipoRubroSeguro != 3).Sum(q => q.Monto.Value);
                        }
                        datos.MontoDesembolso = (MontoPrestamo - (MontoTraspaso + MontoConstitucionPrenda + MontoComision + sumaSeguros));
                    }

                    // Example: a net of 9320 with forms totalling 9320 leaves 0 and passes; forms
                    // of 9300 leave 20 and return ADVERTENCIA.
                    var tmpFormas = db.FormaDesembolso.Where(q => q.IdSolicitud == _model.IdSolicitud && q.Monto != null).ToList();
                    if (tmpFormas.Count() > 0)
                        datos.MontoLiquidato = tmpFormas.Sum(q => q.Monto.Value);
                    datos.MontoPendiente = datos.MontoDesembolso - datos.MontoLiquidato;
                }

                // The balance must be exactly zero, with no tolerance, unless
                // AplicaIntegracionConCartera is not true (false or null), in which case the check
                // passes whatever the balance. The warning text carries an HTML line break for
                // display.
                if (datos.MontoPendiente == 0.00M || sol.AplicaIntegracionConCartera != true)
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                    _RetModel.DescripcionRespuesta = "EXITOSO";
                }
                else
                {
                    _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    _RetModel.DescripcionRespuesta = "Estimado usuario, el saldo registrado en las formas de desembolso no cuadra a cero.<br>Por favor verifique antes de completar la etapa.";
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                _RetModel.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                _RetModel.DescripcionRespuesta = ex.ToString();
            }
            return _RetModel;
        }

        #endregion
    }
}
