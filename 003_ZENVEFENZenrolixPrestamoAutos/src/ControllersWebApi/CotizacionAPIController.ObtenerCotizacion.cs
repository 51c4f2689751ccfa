/*
 * Builds a loan quote for a vehicle from one posted request. Used vehicles first get pledge and
 * transfer deductions from calcularGastosAdministrativos; then auto, life and unemployment
 * premiums come from stored parameter rows or manual amounts and feed calcularMontoCredito. The
 * rate conditions are trimmed to the loan term, each drives one calcularPrestamo call, and the
 * resulting rows are joined into one plan and summarised per condition and per year. Missing
 * parameters return a warning early, and helper error codes become exceptions caught once at the
 * end. The request itself is changed, since its conditions are trimmed, removed and filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFPrendarioSeguros;
using Newtonsoft.Json;
using System.Web.SessionState;
using System.Net.Http.Headers;
using System.Data.Entity;
using TipoVehiculo = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumTipoVehiculo;
using TipoDeduccion = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumTipoDeduccion;
using Aseguradoras = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumAseguradora;
using TiposGracia = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumGracia;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class CotizacionAPIController : ApiController
    {
        /// <summary>
        /// Takes the request from the body and reports the outcome in CodigoRespuesta as EXITOSO,
        /// ADVERTENCIA or ERROR. It does not use an HTTP status for this, because exceptions from
        /// the quote steps are caught at the end of the method.
        /// </summary>
        [System.Web.Http.HttpPost]
        public JsonCotizacionResponse ObtenerCotizacion([System.Web.Http.FromBody] JsonCotizacionRequest request)
        {
            // Divisor that turns a percentage into a fraction, so 12 becomes 0.12. It is used for
            // the period-1 rate passed to CalculaCuotaBase and for the commission.
            int decimalesPorcentaje = 100;

            JsonCotizacionResponse oResponse = new JsonCotizacionResponse();

            // Holds the loan term in months first. It is later reused for the number of whole
            // years a rate condition covers when the yearly table is built.
            int nCantidadMesesCotizar = 0;
            // In the amortization loop this is the plazo of the previous rate condition. It is
            // reset to 0 before the summary loop, where it becomes a running month offset.
            int numMesesAnterior = 0;
            // In the amortization loop, montoCuota carries the balance still to be financed and
            // montoCredito carries the months still left in the term.
            double montoCuota;
            double montoCredito;
            int nAnnos;
            TablaCotizacionRequest request_tabla = null;
            TablaCotizacionResponse response_tabla = null;
            // Final plan returned as planPago. It is filled by joining the per-period slices and
            // then renumbering them.
            List<JsonPlanPago> _listaPlanPago = new List<JsonPlanPago>();
            // One list of plan rows per rate condition, added in ascending Periodo order.
            List<List<JsonPlanPago>> _listaPlanPagoPorPeriodo = new List<List<JsonPlanPago>>();

            // Seguros collects every premium row built for the quote. SegurosIncluidosCuota holds
            // the rows added to the monthly installment, and its sum is the montoProteccionTotal
            // added to each CuotaFinal.
            List<SegurosCotizacion> Seguros = new List<SegurosCotizacion>();
            List<SegurosCotizacion> SegurosIncluidosCuota = new List<SegurosCotizacion>();


            // Per-condition and per-year summary rows, returned as DesgloseCuota and
            // DesgloseTabla.
            List<ResumenCotizacion> _listaResumenCotizacion = new List<ResumenCotizacion>();
            List<ResumenCotizacion> _listaResumenCotizacionTabla = new List<ResumenCotizacion>();
            try
            {
                // These two totals are the sixth and seventh arguments of the second
                // calcularMontoCredito call. The rubro loop stores the life premium in
                // montoDescuento and the unemployment premium in montoIVA, and both start at zero
                // so absent rubros add nothing.
                double? montoDescuento = 0;
                double? montoIVA = 0;

                double tasaInteresPrimerPeriodo;

                // Set only when a single AUTO rubro is present. The rubro loop reads its insurer
                // id again to choose the premium breakdown.
                RubroSeguro _rubroSegVehiculo = null;
                // Default auto result is success with a zero premium. It stays in effect when
                // there is no single AUTO rubro, or when the insurer id matches none of the cases
                // below, so later reads of response.MontoSeguroAuto get 0.
                SegurosAutoResponse response = new SegurosAutoResponse() { error_code = "00", error_message = "EXITOSO", MontoSeguroAuto = 0 };
                // These stay null unless their own sections run. The rubro loop reads them for
                // VIDA and DESEMPLEO rubros.
                SegurosVidaResponse responseVida = null;
                SegurosDesempleoResponse responseDesemp = null;

                #region deducciones
                //DEDUCCIONES 
                double MontoConstPrenda = 0;
                double MontoTraspaso = 0;
                // Deductions are computed only for used vehicles. New vehicles keep both amounts
                // at zero, and those zeros flow into calcularMontoCredito and MontoDesembolso.
                if (request.IdTipoVehiculo == (int)TipoVehiculo.USADO)
                {
                    List<ParamDeduccionFormalizaPrenda> ParamDeduccionFormalizaPrenda = ObtenerParamDeduccionFormalizaPrenda(request.IdTipoVehiculo);
                    List<ParamDeduccionFormalizaPrendaTimbre> ParamDeduccionFormalizaPrendaTimbre = ObtenerParamDeduccionFormalizaPrendaTimbre();
                    List<KeyValuePairOfdoubledouble> porcentajesConstitucionPrenda = new List<KeyValuePairOfdoubledouble>();
                    List<KeyValuePairOfdoubledouble> porcentajesTraspaso = new List<KeyValuePairOfdoubledouble>();
                    // Splits the deduction parameter rows into two lists of (Monto, Porcentaje)
                    // pairs by deduction type. Rows of any other type are dropped.
                    foreach (ParamDeduccionFormalizaPrenda oParamTemp in ParamDeduccionFormalizaPrenda)
                    {
                        KeyValuePairOfdoubledouble temp;
                        temp = new KeyValuePairOfdoubledouble() { key = (double)oParamTemp.Monto, value = (double)oParamTemp.Porcentaje };

                        switch (oParamTemp.IdTipoDeduccion)
                        {
                            case (int)TipoDeduccion.TIMBRES: porcentajesTraspaso.Add(temp); break;
                            case (int)TipoDeduccion.CONSTITUCION_DE_PRENDA: porcentajesConstitucionPrenda.Add(temp); break;
                        }
                    }

                    // Each stamp amount or percentage is looked up by its trimmed mnemonic in the
                    // stamp rows. Moneda and TipoVehiculo are chosen by searching the upper-cased
                    // description for COLON or NUEVO, and anything else maps to DOLARES or USADO.
                    CotizadorVehiculoRequest gastosRequest = new CotizadorVehiculoRequest
                    {
                        gastosAdmRequest = new CotizadorVehiculoRequest.GastosAdministrativosRequest
                        {
                            montoTimbreArchivoNacional = (double)(ParamDeduccionFormalizaPrendaTimbre.Where(e => e.Nemonico.Trim() == "TAN").Select(x => x.Monto).FirstOrDefault()),
                            montoTimbreColegioAbogados = (double)(ParamDeduccionFormalizaPrendaTimbre.Where(e => e.Nemonico.Trim() == "TCA").Select(x => x.Monto).FirstOrDefault()),
                            montoTimbreCruzRoja = (double)(ParamDeduccionFormalizaPrendaTimbre.Where(e => e.Nemonico.Trim() == "TCR").Select(x => x.Monto).FirstOrDefault()),
                            montoTimbreFiscal = (double)(ParamDeduccionFormalizaPrendaTimbre.Where(e => e.Nemonico.Trim() == "TFI").Select(x => x.Monto).FirstOrDefault()),
                            montoTimbreParquesNacionales = (double)(ParamDeduccionFormalizaPrendaTimbre.Where(e => e.Nemonico.Trim() == "TPN").Select(x => x.Monto).FirstOrDefault()),
                            porcentajeComision = (double)request.PorcComision,
                            porcentajeImpuestoTraspaso = (double)(ParamDeduccionFormalizaPrendaTimbre.Where(e => e.Nemonico.Trim() == "ITR").Select(x => x.Porcentaje).FirstOrDefault()),
                            porcentajeTimbreAgrario = (double)(ParamDeduccionFormalizaPrendaTimbre.Where(e => e.Nemonico.Trim() == "TAG").Select(x => x.Porcentaje).FirstOrDefault()),
                            porcentajeTimbreRegNacional = (double)(ParamDeduccionFormalizaPrendaTimbre.Where(e => e.Nemonico.Trim() == "TRN").Select(x => x.Porcentaje).FirstOrDefault()),
                            porcentajesConstitucionPrenda = porcentajesConstitucionPrenda,
                            porcentajesTraspaso = porcentajesTraspaso
                        },
                        tipoCambio = (double)request.TipoCambio,
                        valorVehiculo = (double)request.ValorVehiculo,
                        moneda = (request.Moneda.Descripcion.ToUpper().IndexOf("COLON") > -1 ? CotizadorVehiculoRequest.Moneda.COLONES : CotizadorVehiculoRequest.Moneda.DOLARES),
                        tipoVehiculo = (request.TipoVehiculo.Descripcion.ToUpper().IndexOf("NUEVO") > -1 ? CotizadorVehiculoRequest.TipoVehiculo.NUEVO : CotizadorVehiculoRequest.TipoVehiculo.USADO),

                    };

                    // The helper reports failure through error_code. Any code other than "00"
                    // becomes an exception, which skips the rest of the quote and lands in the
                    // outer catch as an ERROR response.
                    GastosAdministrativosResponse gastosResponse = calcularGastosAdministrativos(gastosRequest);
                    if (gastosResponse.error_code != "00")
                    {
                        throw new Exception(gastosResponse.error_message);
                    }

                    MontoConstPrenda = gastosResponse.MontoConstPrenda;
                    MontoTraspaso = gastosResponse.MontoTraspaso;
                }
                #endregion

                #region seguro auto

                // All insurance parameter rows are loaded once here. They are then filtered in
                // memory for auto, life and unemployment.
                List<ParamCalculoSeguro> _ParamCalculoSeguro = ObtenerParamCalculoSeguro();
                List<ParamCalculoSeguro> _ParamCalculoSeguroAuto = null;

                // Auto premium passed to the unemployment request. The rubro loop overwrites it
                // when an AUTO rubro is included in the installment.
                double MontoSeguroAuto = 0;

                // Count() == 1 means the auto premium is computed only when exactly one rubro is
                // described as AUTO. None, or two or more, leave the default zero premium.
                if (request.Rubros != null && request.Rubros.Where(q => q.Descripcion == "AUTO").Count() == 1)
                {
                    int _IdRubroSegAuto = (request.Rubros.Where(q => q.Descripcion == "AUTO").Select(q => q.IdRubroSeguro).FirstOrDefault());

                    // Loads the chosen rubro together with its insurer and type. If no row
                    // matches, _rubroSegVehiculo is null, reading IdAseguradora throws, and the
                    // outer catch handles it.
                    using (PrendarioContext contex = new PrendarioContext())
                    {
                        _rubroSegVehiculo = (contex.RubroSeguro

                            .Include(r => r.Aseguradora)
                            .Include(r => r.TipoRubroSeguro)

                            .Where(r => r.IdRubroSeguro == _IdRubroSegAuto)).FirstOrDefault();

                    }

                    switch (_rubroSegVehiculo.IdAseguradora)
                    {
                        // For this insurer no calculation is made and the premium is zero.
                        case (int)Aseguradoras.FEDPA:
                            response = new SegurosAutoResponse() { error_code = "00", error_message = "EXITOSO", MontoSeguroAuto = 0 };
                            break;
                        // For this insurer, parameter rows are selected by currency, vehicle type,
                        // collaborator flag and the AUTO rubro. New and used vehicles pick rows
                        // differently.
                        case (int)Aseguradoras.INS:

                            switch (request.IdTipoVehiculo)
                            {
                                case (int)TipoVehiculo.NUEVO:

                                    #region Parámetros de solicitud de seguro de automovil de ins para vehiculo Nuevo

                                    // Pairs every parameter row with every request rubro and keeps
                                    // the pairs whose rubro is AUTO and whose rubro id and type
                                    // match the parameter. Only one AUTO rubro exists here, so
                                    // each parameter row appears at most once, and for new
                                    // vehicles every match is kept.
                                    _ParamCalculoSeguroAuto = _ParamCalculoSeguro.SelectMany(oParam => request.Rubros, (oParam, rubro) => new { oParam, rubro }).Where(c => (c.oParam.IdMoneda == request.IdMoneda && c.oParam.IdTipoVehiculo == request.IdTipoVehiculo
                                        && c.oParam.EsColaborador == request.EsColaborador
                                        && c.oParam.EsColaborador == request.EsColaborador
                                        //SE AGREGO LAS SIGUIENTES CONDICIONES AL WHERE PORQUE UN DETERMINADO RUBRO PUEDE TENER MAS DE UN CODIGO(IDENTIFICADOR UNICO) PARA EL CALCULO DEL SEGURO EN PARAMETROS
                                        && c.rubro.Descripcion == "AUTO"
                                        && c.oParam.RubroSeguro.IdTipoRubroSeguro == c.rubro.IdTipoRubroSeguro
                                        && c.oParam.IdRubroSeguro == c.rubro.IdRubroSeguro
                                        && c.oParam.IdRubroSeguro == _rubroSegVehiculo.IdRubroSeguro)).Select(c => c.oParam).ToList();
                                    #endregion
                                    break;
                                case (int)TipoVehiculo.USADO:

                                    // For used vehicles the matching rows are sorted by
                                    // MontoValActualVeh in ascending order. This lets the loop
                                    // below take the first bracket that covers the vehicle value.
                                    var lstVehUsado = _ParamCalculoSeguro.SelectMany(oParam => request.Rubros, (oParam, rubro) => new { oParam, rubro }).Where(c => (c.oParam.IdMoneda == request.IdMoneda && c.oParam.IdTipoVehiculo == request.IdTipoVehiculo
                                        && c.oParam.EsColaborador == request.EsColaborador
                                        && c.oParam.EsColaborador == request.EsColaborador
                                        //SE AGREGO LAS SIGUIENTES CONDICIONES AL WHERE PORQUE UN DETERMINADO RUBRO PUEDE TENER MAS DE UN CODIGO(IDENTIFICADOR UNICO) PARA EL CALCULO DEL SEGURO EN PARAMETROS
                                        && c.rubro.Descripcion == "AUTO"
                                        && c.oParam.RubroSeguro.IdTipoRubroSeguro == c.rubro.IdTipoRubroSeguro
                                        && c.oParam.IdRubroSeguro == c.rubro.IdRubroSeguro
                                        && c.oParam.IdRubroSeguro == _rubroSegVehiculo.IdRubroSeguro)).Select(c => c.oParam).OrderBy(e => (double?)e.MontoValActualVeh).ToList();

                                    #region Parámetros de solicitud de seguro de automovil de ins para vehiculo usado

                                    _ParamCalculoSeguroAuto = new List<ParamCalculoSeguro>();
                                    // Keeps only the first row whose ceiling is at least the
                                    // vehicle value. With ceilings of 5,000,000, 10,000,000 and
                                    // 20,000,000 and a value of 8,000,000, the 10,000,000 row is
                                    // chosen. A value above every ceiling leaves the list empty.
                                    foreach (ParamCalculoSeguro paramCalcSeguro in lstVehUsado)
                                    {
                                        if ((double)request.ValorVehiculo <= paramCalcSeguro.MontoValActualVeh.Value)
                                        {
                                            _ParamCalculoSeguroAuto.Clear();
                                            _ParamCalculoSeguroAuto.Add(paramCalcSeguro);
                                            break;
                                        }
                                    }
                                    #endregion
                                    break;
                            }

                            // With no usable parameters a warning is returned at once. Nothing is
                            // logged and none of the later sections run.
                            if (_ParamCalculoSeguroAuto == null || _ParamCalculoSeguroAuto.Count == 0)
                            {
                                oResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                                oResponse.DescripcionRespuesta = "No se encontraron los parámetros para el cálculo del seguro de auto.";
                                return oResponse;
                            }

                            #region Parámetros de solicitud de seguro de automovil de ins
                            List<SubRubroSeguroINS> INSubRubroSeguroINS = new List<SubRubroSeguroINS>();

                            // Builds one input item per selected row. porcentajeInteresCredito is
                            // TasaReferencia plus Spread from the period-1 condition.
                            foreach (ParamCalculoSeguro oParametroSeguro in _ParamCalculoSeguroAuto)
                            {
                                INSubRubroSeguroINS.Add(new SubRubroSeguroINS()
                                {
                                    tipoCambio = (double)request.TipoCambio,
                                    valorVehiculo = (double)request.ValorVehiculo,
                                    moneda = (request.Moneda.Descripcion.ToUpper().IndexOf("COLON") > -1 ? EnumeradoresMoneda.COLONES : EnumeradoresMoneda.DOLARES),
                                    tipoVehiculo = (request.TipoVehiculo.Descripcion.ToUpper().IndexOf("NUEVO") > -1 ? WCFPrendarioSeguros.EnumeradoresTipoVehiculo.NUEVO : WCFPrendarioSeguros.EnumeradoresTipoVehiculo.USADO),
                                    esColaborador = (bool)request.EsColaborador,
                                    montoValorActual = (double)(oParametroSeguro.MontoValActualVeh ?? 0),
                                    porcentajeSeguro = (double)(oParametroSeguro.PorcSeguro ?? 0),
                                    porcentajeValorActual = (double)(oParametroSeguro.PorcValActualVeh ?? 0),
                                    porcentajeInteresCredito = (double)request.CondicionesTasaCotizacion.Where(x => x.Periodo == 1).Select(e => e.TasaReferencia + e.Spread).FirstOrDefault()
                                });
                            }
                            response = calcularSeguroAuto(new SeguroAutoRequest()
                            {
                                aseguradora = WCFPrendarioSeguros.EnumeradoresAseguradora.INS,
                                INSubRubroSeguroINS = INSubRubroSeguroINS
                            });
                            #endregion
                            break;
                        // For this insurer, rows are matched by currency and bodywork type instead
                        // of vehicle type and collaborator flag. Every matching row becomes one
                        // sub-rubro input.
                        case (int)Aseguradoras.MAPFRE:

                            _ParamCalculoSeguroAuto = _ParamCalculoSeguro.SelectMany(oParam => request.Rubros, (oParam, rubro) => new { oParam, rubro }).Where(c => (c.oParam.IdMoneda == request.IdMoneda && c.oParam.IdCarroceriaVehiculo == request.IdCarroceriaVehiculo
                                   && c.rubro.Descripcion == "AUTO"
                                   && c.oParam.RubroSeguro.IdTipoRubroSeguro == c.rubro.IdTipoRubroSeguro
                                   && c.oParam.IdRubroSeguro == c.rubro.IdRubroSeguro
                                   && c.oParam.IdRubroSeguro == _rubroSegVehiculo.IdRubroSeguro)).Select(c => c.oParam).ToList();

                            if (_ParamCalculoSeguroAuto == null || _ParamCalculoSeguroAuto.Count == 0)
                            {
                                oResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                                oResponse.DescripcionRespuesta = "No se encontraron los parámetros para el cálculo del seguro de auto.";
                                return oResponse;
                            }

                            List<SubRubroSeguroMAPFRE> INSubRubroSeguroMAPFRE = new List<SubRubroSeguroMAPFRE>();

                            foreach (ParamCalculoSeguro oParametroSeguro in _ParamCalculoSeguroAuto)
                            {
                                INSubRubroSeguroMAPFRE.Add(new SubRubroSeguroMAPFRE()
                                {
                                    inIdSubRubroSeguro = oParametroSeguro.IdSubRubroSeguro,
                                    inModoCalculo = (oParametroSeguro.ModoCalculo.Value == 1 ? EnumeradoresModoCalculo.Monto : EnumeradoresModoCalculo.Porcentaje),
                                    inMontoValorActual = (double)(oParametroSeguro.MontoValActualVeh ?? 0),
                                    inPorcentajeDescuento = (double)(oParametroSeguro.PorcDescuento ?? 0),
                                    inPorcentajeIVA = (double)(oParametroSeguro.PorcIVA ?? 0),
                                    inPorcentajeSeguro = (double)(oParametroSeguro.PorcSeguro ?? 0),
                                    inPorcentajeValorActual = (double)(oParametroSeguro.PorcValActualVeh ?? 0),
                                    inPorcRecFraccionado = (double)(oParametroSeguro.PorcRecFraccionado ?? 0),
                                    inValorVehiculo = (double)(request.ValorVehiculo ?? 0)
                                });
                            }
                            response = calcularSeguroAuto(new SeguroAutoRequest()
                            {
                                aseguradora = WCFPrendarioSeguros.EnumeradoresAseguradora.MAPFRE,
                                INSubRubroSeguroMAPFRE = INSubRubroSeguroMAPFRE
                            });
                            break;
                    }

                    // This check sits after the switch so it covers both calculated insurers. The
                    // zero-premium paths carry "00" and pass.
                    if (response.error_code != "00")
                    {
                        throw new Exception(response.error_message);
                    }

                    MontoSeguroAuto = response.MontoSeguroAuto;

                    // Manual auto premium is read from the first SegurosCotizacion of the first
                    // RubroSeguro of the AUTO rubro. Any exception while navigating, such as from
                    // an empty collection, falls back to zero.
                    if (request.EsSeguroAutoManual == true)
                    {
                        decimal potentialDecimal = 0;
                        decimal? monto = 0;
                        try
                        {
                            monto = request.Rubros.Where(e => e.Descripcion == "AUTO")
                            .Select(e => (e.RubroSeguro.FirstOrDefault().SegurosCotizacion.FirstOrDefault().Monto)).FirstOrDefault();
                            monto = monto.HasValue ? monto : potentialDecimal;
                        }
                        catch (Exception ex)
                        {
                            monto = potentialDecimal;
                        }
                        // A manual amount of zero keeps the calculated premium, and any other
                        // amount replaces it. The response object is rebuilt so later reads of
                        // response.MontoSeguroAuto see the manual figure.
                        response = new SegurosAutoResponse() { error_code = "00", error_message = "EXITOSO", MontoSeguroAuto = (monto.Value != 0 ? (double)monto.Value : MontoSeguroAuto) };
                        if (response.MontoSeguroAuto != 0)
                            MontoSeguroAuto = response.MontoSeguroAuto;
                    }

                }

                #endregion

                #region Seguro de Vida

                // First pass of the financed amount, using the auto premium and zero in the other
                // two premium slots. It is the base for the life premium and the unemployment
                // installment, and it is recomputed once all premiums are known.
                double MontoCredito = calcularMontoCredito((double)request.ValorVehiculo, (double)request.MontoPrima, MontoTraspaso, MontoConstPrenda, response.MontoSeguroAuto, 0, 0, (double)request.PorcComision);

                if (request.Rubros != null && request.Rubros.Where(q => q.Descripcion == "VIDA").Count() == 1)
                {
                    // Life parameters match the VIDA rubro by id and type. A row with no currency
                    // matches any currency.
                    List<ParamCalculoSeguro> ParamCalculoSeguroVida = _ParamCalculoSeguro.SelectMany(oParam => request.Rubros, (oParam, rubro) => new { oParam, rubro })
                            .Where(c => (c.rubro.Descripcion == "VIDA"
                                        && c.oParam.RubroSeguro.IdTipoRubroSeguro == c.rubro.IdTipoRubroSeguro
                                        && c.oParam.IdRubroSeguro == c.rubro.IdRubroSeguro
                                        && ((c.oParam.IdMoneda) != null ? c.oParam.IdMoneda == request.IdMoneda : true)))
                                .Select(c => c.oParam).ToList();

                    // Same early warning pattern as for auto. Nothing computed so far is returned.
                    if (ParamCalculoSeguroVida == null || ParamCalculoSeguroVida.Count == 0)
                    {
                        oResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        oResponse.DescripcionRespuesta = "No se encontraron los parámetros para el cálculo del seguro de vida.";
                        return oResponse;
                    }

                    // Unlike the auto case, a manual life amount of zero is used as is, because no
                    // calculated value exists here to fall back on.
                    if (request.EsSeguroVidaManual == true)
                    {
                        decimal potentialDecimal = 0;
                        decimal? monto = 0;
                        try
                        {
                            monto = request.Rubros.Where(e => e.Descripcion == "VIDA")
                            .Select(e => (e.RubroSeguro.FirstOrDefault().SegurosCotizacion.FirstOrDefault().Monto)).FirstOrDefault();
                            monto = monto.HasValue ? monto : potentialDecimal;
                        }
                        catch (Exception ex)
                        {
                            monto = potentialDecimal;
                        }

                        responseVida = new SegurosVidaResponse() { error_code = "00", error_message = "EXITOSO", MontoSeguroVida = (double)monto.Value };
                    }
                    else
                    {
                        // Only the first matching parameter row drives the request, including
                        // which insurer is called. The credit base is the first-pass MontoCredito.
                        SeguroVidaRequest SegVidaRequest = new SeguroVidaRequest();

                        SegVidaRequest.aseguradora = (EnumeradoresAseguradora)ParamCalculoSeguroVida.FirstOrDefault().IdAseguradora;
                        SegVidaRequest.montoCredito = MontoCredito;
                        SegVidaRequest.porcentajeSeguro = ParamCalculoSeguroVida.FirstOrDefault().PorcSeguro != null ? ParamCalculoSeguroVida.FirstOrDefault().PorcSeguro.Value : 0;
                        SegVidaRequest.porcentajeSeguro2 = ParamCalculoSeguroVida.FirstOrDefault().PorcSeguro2 != null ? ParamCalculoSeguroVida.FirstOrDefault().PorcSeguro2.Value : 0;

                        SegVidaRequest.porcentajeSeguro3 = ParamCalculoSeguroVida.FirstOrDefault().PorcSeguro3 != null ? ParamCalculoSeguroVida.FirstOrDefault().PorcSeguro3.Value : 0;
                        SegVidaRequest.UG = ParamCalculoSeguroVida.FirstOrDefault().UG != null ? ParamCalculoSeguroVida.FirstOrDefault().UG.Value : 0;

                        responseVida = calcularSeguroVida(SegVidaRequest);
                        if (responseVida.error_code != "00")
                        {
                            throw new Exception(responseVida.error_message);
                        }
                    }
                }

                #endregion

                #region seguro desempleo

                if (request.Rubros != null && request.Rubros.Where(q => q.Descripcion == "DESEMPLEO").Count() == 1)
                {
                    // Unemployment parameters treat a null currency, vehicle type, collaborator
                    // flag or income source as a wildcard. A non-null income source is compared
                    // after trimming both sides.
                    List<ParamCalculoSeguro> ParamCalculoSeguroDesempleo = _ParamCalculoSeguro.SelectMany(oParam => request.Rubros, (oParam, rubro) => new { oParam, rubro }).Where(c => (c.rubro.Descripcion == "DESEMPLEO" && c.oParam.RubroSeguro.IdTipoRubroSeguro == c.rubro.IdTipoRubroSeguro
                            //SE AGREGO LAS SIGUIENTES CONDICIONES AL WHERE PORQUE UN DETERMINADO RUBRO PUEDE TENER MAS DE UN CODIGO(IDENTIFICADOR UNICO) PARA EL CALCULO DEL SEGURO EN PARAMETROS
                            && c.oParam.IdRubroSeguro == c.rubro.IdRubroSeguro
                                        && ((c.oParam.IdMoneda) != null ? c.oParam.IdMoneda == request.IdMoneda : true)
                                        && ((c.oParam.IdTipoVehiculo) != null ? c.oParam.IdTipoVehiculo == request.IdTipoVehiculo : true)
                                        && ((c.oParam.EsColaborador) != null ? c.oParam.EsColaborador == request.EsColaborador : true)
                                        && (c.oParam.IdFuenteIngreso != null ? c.oParam.IdFuenteIngreso.Trim() == request.IdFuenteIngreso.Trim() : true))
                        ).Select(c => c.oParam).ToList();

                    // Same early warning for unemployment parameters.
                    if (ParamCalculoSeguroDesempleo == null || ParamCalculoSeguroDesempleo.Count == 0)
                    {
                        oResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        oResponse.DescripcionRespuesta = "No se encontraron los parámetros para el cálculo del seguro de desempleo.";
                        return oResponse;
                    }

                    if (request.EsSeguroDesempleoManual == true)
                    {
                        decimal potentialDecimal = 0;
                        decimal? monto = 0;
                        try
                        {
                            monto = request.Rubros.Where(e => e.Descripcion == "DESEMPLEO")
                            .Select(e => (e.RubroSeguro.FirstOrDefault().SegurosCotizacion.FirstOrDefault().Monto)).FirstOrDefault();
                            monto = monto.HasValue ? monto : potentialDecimal;
                        }
                        catch (Exception ex)
                        {
                            monto = potentialDecimal;
                        }

                        responseDesemp = new SegurosDesempleoResponse() { error_code = "00", error_message = "EXITOSO", MontoSeguroDesempleo = (double)monto.Value }; ;
                    }
                    else
                    {
                        if (ParamCalculoSeguroDesempleo != null && ParamCalculoSeguroDesempleo.Count > 0)
                        {
                            SeguroDesempleoRequest SegDemplRequest = new SeguroDesempleoRequest();
                            SegDemplRequest.aseguradora = (EnumeradoresAseguradora)ParamCalculoSeguroDesempleo.FirstOrDefault().IdAseguradora;

                            // At this point MontoSeguroAuto holds the calculated or manual auto
                            // premium, or 0 when there is no AUTO rubro.
                            SegDemplRequest.montoSeguroVehiculo = MontoSeguroAuto;

                            // The life section has already run. With one VIDA rubro it either
                            // returned early or set responseVida, so reading it here is backed.
                            if (request.Rubros != null && request.Rubros.Where(q => q.Descripcion == "VIDA").Count() == 1)
                            {
                                SegDemplRequest.montoSeguroVida = responseVida.MontoSeguroVida;
                            }
                            else
                            {
                                SegDemplRequest.montoSeguroVida = 0;
                            }


                            SegDemplRequest.porcentajeSeguro = ParamCalculoSeguroDesempleo.FirstOrDefault().PorcSeguro == null ? 0 : ParamCalculoSeguroDesempleo.FirstOrDefault().PorcSeguro.Value;

                            SegDemplRequest.porcentajeSeguroDesempleoA = ParamCalculoSeguroDesempleo.FirstOrDefault().PorcDesempleoA == null ? 0 : ParamCalculoSeguroDesempleo.FirstOrDefault().PorcDesempleoA.Value;

                            SegDemplRequest.porcentajeSeguroDesempleoB = ParamCalculoSeguroDesempleo.FirstOrDefault().PorcDesempleoB == null ? 0 : ParamCalculoSeguroDesempleo.FirstOrDefault().PorcDesempleoB.Value;

                            // The base installment without insurance uses the period-1
                            // TasaReferencia plus Spread divided by 100 as the rate, the full term
                            // in months, and the first-pass financed amount. With no period-1
                            // condition ctc is null and this throws.
                            CondicionesTasaCotizacion ctc = (request.CondicionesTasaCotizacion.Where(x => x.Periodo == 1)).FirstOrDefault();
                            SegDemplRequest.montoCuotaSinSeguro = CalculaCuotaBase((double)((ctc.TasaReferencia + ctc.Spread) / decimalesPorcentaje), (int)request.PeriodoMesesCredito, MontoCredito);

                            responseDesemp = calcularSeguroDesempleo(SegDemplRequest);

                            if (responseDesemp.error_code != "00")
                            {
                                throw new Exception(responseDesemp.error_message);
                            }
                        }
                        else
                        {
                            responseDesemp = new SegurosDesempleoResponse() { MontoSeguroDesempleo = 0 };
                        }
                    }
                }

                #endregion

                // Walks every rubro returned by ObtenerInfoRubroSeguro(null) and acts only on
                // those whose id appears in the request. The output order therefore follows this
                // list, not the request.
                List<RubroSeguro> rubrosPlazo = ObtenerInfoRubroSeguro(null);
                foreach (RubroSeguro rubro in rubrosPlazo)
                {
                    #region insert into SegurosCotizacion
                    if (request.Rubros.Select(q => q.IdRubroSeguro).Contains(rubro.IdRubroSeguro))
                    {
                        decimal MontoPrima = 0;
                        bool bEspecificaMonto = false;

                        //Se agregan los montos calculados
                        switch (rubro.TipoRubroSeguro.Descripcion.ToUpper())
                        {
                            case "AUTO":
                                MontoPrima = (decimal)response.MontoSeguroAuto;
                                bEspecificaMonto = true;
                                #region SegurosCotizacionDesglose
                                // The breakdown depends on the insurer. One branch keeps only each
                                // output item's monthly premium under sub-rubro "O", another
                                // copies the full annual breakdown per sub-rubro, and any other
                                // insurer gets one row with the total premium.
                                switch (_rubroSegVehiculo.IdAseguradora)
                                {
                                    case (int)Aseguradoras.INS:
                                        rubro.SegurosCotizacionDesglose = new List<SegurosCotizacionDesglose>();
                                        if (response.OUTSubRubroSeguroINS != null)
                                        {
                                            foreach (SubRubroSeguroINS oSub in response.OUTSubRubroSeguroINS)
                                            {
                                                rubro.SegurosCotizacionDesglose.Add(new SegurosCotizacionDesglose()
                                                {
                                                    IdCotizacion = -1,
                                                    IdRubroSeguro = rubro.IdRubroSeguro,
                                                    IdSubRubroSeguro = "O",
                                                    MontoDescuentoAnual = 0,
                                                    MontoIVAAnual = 0,
                                                    MontoPrimaNetaAnual = 0,
                                                    MontoPrimaTotalAnual = 0,
                                                    MontoPrimaTotalMensual = oSub.outPrimaTotalMensual,
                                                    MontoRecargoPagoFraccionado = 0
                                                });
                                            }
                                        }
                                        break;
                                    case (int)Aseguradoras.MAPFRE:
                                        rubro.SegurosCotizacionDesglose = new List<SegurosCotizacionDesglose>();
                                        if (response.OUTSubRubroSeguroMAPFRE != null)
                                        {
                                            foreach (SubRubroSeguroMAPFRE oSub in response.OUTSubRubroSeguroMAPFRE)
                                            {
                                                rubro.SegurosCotizacionDesglose.Add(new SegurosCotizacionDesglose()
                                                {
                                                    IdCotizacion = -1,
                                                    IdRubroSeguro = rubro.IdRubroSeguro,
                                                    IdSubRubroSeguro = oSub.inIdSubRubroSeguro,
                                                    MontoDescuentoAnual = oSub.outDescuentoAnual,
                                                    MontoIVAAnual = oSub.outIVAAnual,
                                                    MontoPrimaNetaAnual = oSub.outPrimaNetaAnual,
                                                    MontoPrimaTotalAnual = oSub.outPrimaTotalAnual,
                                                    MontoPrimaTotalMensual = oSub.outPrimaTotalMensual,
                                                    MontoRecargoPagoFraccionado = oSub.outRecargoPagoFraccionado
                                                });
                                            }
                                        }
                                        break;
                                    default:
                                        rubro.SegurosCotizacionDesglose = new List<SegurosCotizacionDesglose>();
                                        rubro.SegurosCotizacionDesglose.Add(new SegurosCotizacionDesglose()
                                        {
                                            IdCotizacion = -1,
                                            IdRubroSeguro = rubro.IdRubroSeguro,
                                            IdSubRubroSeguro = "O",
                                            MontoDescuentoAnual = 0,
                                            MontoIVAAnual = 0,
                                            MontoPrimaNetaAnual = 0,
                                            MontoPrimaTotalAnual = 0,
                                            MontoPrimaTotalMensual = (double)MontoPrima,
                                            MontoRecargoPagoFraccionado = 0
                                        });
                                        break;
                                }
                                #endregion
                                break;
                            case "VIDA":
                                // responseVida and responseDesemp are set by their sections
                                // whenever exactly one matching request rubro exists. These cases
                                // read them without a null check.
                                MontoPrima = (decimal)responseVida.MontoSeguroVida;
                                bEspecificaMonto = true;
                                break;
                            case "DESEMPLEO":
                                MontoPrima = (decimal)responseDesemp.MontoSeguroDesempleo;
                                bEspecificaMonto = true;
                                break;
                        }

                        if (bEspecificaMonto)
                        {
                            SegurosCotizacion oCotSeg = new SegurosCotizacion()
                            {
                                Cotizacion = null,
                                IdCotizacion = -1,
                                IdRubroSeguro = rubro.IdRubroSeguro,
                                Monto = MontoPrima,
                                RubroSeguro = rubro
                            };
                            Seguros.Add(oCotSeg);

                            // True when some request rubro has the same description as this
                            // rubro's type. FirstOrDefault over the projected bools returns false
                            // when none does.
                            bool bRubroIncluidoEnPrima = request.Rubros.Where(x => x.Descripcion == rubro.TipoRubroSeguro.Descripcion).Select(x => true).FirstOrDefault();
                            if (bRubroIncluidoEnPrima)
                            {
                                SegurosIncluidosCuota.Add(oCotSeg);

                                // Sends each included premium to the variable the second
                                // calcularMontoCredito call receives: auto into MontoSeguroAuto,
                                // life into montoDescuento and unemployment into montoIVA.
                                switch (rubro.TipoRubroSeguro.Descripcion.ToUpper())
                                {
                                    case "AUTO":
                                        MontoSeguroAuto = (double)MontoPrima;
                                        break;

                                    case "VIDA":
                                        montoDescuento = (double)MontoPrima;
                                        break;

                                    case "DESEMPLEO":
                                        montoIVA = (double)MontoPrima;
                                        break;
                                }
                            }
                        }
                    }

                    #endregion
                }

                #region monto credito
                //Se recalcula el monto credito                                        

                MontoCredito = calcularMontoCredito((double)request.ValorVehiculo, (double)request.MontoPrima, MontoTraspaso, MontoConstPrenda, response.MontoSeguroAuto, (double)montoDescuento, (double)montoIVA, (double)request.PorcComision);

                #endregion

                #region calculo plan de pagos

                #region movimiento de seguro a plan de pago si aplica
                // Full term in months. It is also the starting value of the trimming counter
                // below.
                nCantidadMesesCotizar = (int)request.PeriodoMesesCredito;

                //se pone el numero de meses correcto en el request
                int _mesesTemp = (int)nCantidadMesesCotizar;
                bool EsPrimerValorPositivo = false;
                // Trims the rate conditions, in their stored list order, to the loan term. Each
                // plazo is subtracted while it fits, the first one that does not fit is cut to the
                // months left, and all later ones get 0. For a 60-month term, plazos 12, 36, 60
                // become 12, 36, 12, and with plazos 12, 48, 24 the third becomes 0.
                foreach (CondicionesTasaCotizacion CondicionesTasaCotizacion in request.CondicionesTasaCotizacion)
                {
                    if (_mesesTemp - (int)CondicionesTasaCotizacion.PlazoMeses >= 0)
                    {
                        _mesesTemp = _mesesTemp - (int)CondicionesTasaCotizacion.PlazoMeses;
                    }
                    else if (EsPrimerValorPositivo == false)
                    {
                        CondicionesTasaCotizacion.PlazoMeses = _mesesTemp;
                        EsPrimerValorPositivo = true;
                    }
                    else { CondicionesTasaCotizacion.PlazoMeses = 0; }

                }

                //se quitan los plazos inferiores a 0
                var CondicionesTasaCotizacionMenorCero = request.CondicionesTasaCotizacion.Where(x => x.PlazoMeses <= 0).Select(y => y).ToList();

                //se quita de la lista de condiciones tasa
                foreach (CondicionesTasaCotizacion item in CondicionesTasaCotizacionMenorCero)
                {
                    // Conditions left at zero or below are removed from the request itself. Only
                    // conditions with months left take part from here on.
                    request.CondicionesTasaCotizacion.Remove(item);
                }

                // Collects the distinct Periodo values. Where two conditions share a Periodo, the
                // loops below use only the first one through First().
                var CondicionesTasaCotizacionDistint = request.CondicionesTasaCotizacion.Select(e => e.Periodo).GroupBy(e => e).Select(x => x.First()).Select(h => h).ToList();

                // Starting state: every month of the term remains, and the whole financed amount
                // is the balance.
                montoCredito = (double)request.PeriodoMesesCredito;
                montoCuota = MontoCredito;

                // Each period recomputes a full schedule for the months still left, at its own
                // rate, from the balance reached at the end of the previous period. With plazos
                // 12, 36, 12 on 60 months, period 1 runs 60 months from the credit amount. Period
                // 2 runs 48 months from the month-12 balance, and period 3 runs 12 months from the
                // month-36 balance of the second schedule.
                foreach (int nPeriodo in CondicionesTasaCotizacionDistint.OrderBy(e => e))
                {
                    CondicionesTasaCotizacion CondicionesTasaCotizacion = request.CondicionesTasaCotizacion.Where(e => e.Periodo == nPeriodo).First();
                    montoCredito = montoCredito - numMesesAnterior;

                    tasaInteresPrimerPeriodo = 0;
                    tasaInteresPrimerPeriodo = (double)(CondicionesTasaCotizacion.TasaReferencia + CondicionesTasaCotizacion.Spread);

                    // The rate is reference plus spread, raised to TasaMinima when it is lower.
                    if (tasaInteresPrimerPeriodo < (double)CondicionesTasaCotizacion.TasaMinima)
                        tasaInteresPrimerPeriodo = (double)CondicionesTasaCotizacion.TasaMinima;

                    #region dia deposito buscado

                    DateTime fechaPago = new DateTime();
                    bool esFechaValida = false;
                    int sumaMes = 0;

                    // The first payment date uses today's day of the month in next month. When
                    // that day does not exist, the DateTime constructor throws and the day is
                    // lowered by one until it is valid. On 31 January the tries are 31 and 30
                    // February, then 29 in a leap year, or down to 28 otherwise.
                    while (!esFechaValida)
                    {
                        try
                        {
                            fechaPago = new DateTime(DateTime.Now.AddMonths(1).Year, DateTime.Now.AddMonths(1).Month, DateTime.Now.Day - (int)sumaMes);
                            esFechaValida = true;
                        }
                        catch (Exception ex)
                        {
                            sumaMes = sumaMes + 1;
                        }
                    }

                    #endregion

                    // PeriodoGracia is passed only to the first period, and only when the grace
                    // type is CONDICION_3. Every later period gets 0.
                    request_tabla = new TablaCotizacionRequest()
                    {
                        TasaInteres = tasaInteresPrimerPeriodo,
                        PlazoMeses = (int)montoCredito, //SERA PLAZO MENOS MESES ANTERIORES
                        MontoPrestamo = montoCuota,
                        FechaPrimerPago = fechaPago,
                        PeriodoGracia = ((nPeriodo == 1 && request.IdTipoGracia == (int)TiposGracia.CONDICION_3) ? (int)request.PeriodoMesesGracia : 0)
                    };

                    response_tabla = calcularPrestamo(request_tabla);
                    // A null result and error code "99" both become exceptions. Any other code is
                    // accepted.
                    if (response_tabla == null)
                    {
                        throw new Exception("No fue posible obtener el resultado de la cotización");
                    }
                    else if (response_tabla.error_code == "99")
                    {
                        throw new Exception(response_tabla.error_message);
                    }
                    // The balance at the last month of this condition becomes the opening balance
                    // of the next period. First() throws if the schedule has no row with that
                    // period.
                    montoCuota = response_tabla.plandePagos.Where(e => e.Periodo == CondicionesTasaCotizacion.PlazoMeses.Value).Select(x => x.SaldoFinal).First();

                    List<JsonPlanPago> plandePagosTemp = response_tabla.plandePagos.ToList().Select(x => new JsonPlanPago
                    {
                        Capital = x.Capital,
                        DiasMes = x.DiasMes,
                        FechaPago = x.FechaPago,
                        InteresAcumulado = x.InteresAcumulado,
                        InteresMensual = x.InteresMensual,
                        InteresPagado = x.InteresPagado,
                        Mensualidad = x.Mensualidad,
                        Periodo = x.Periodo,
                        PorcentajeInteresMensual = x.PorcentajeInteresMensual,
                        SaldoFinal = x.SaldoFinal,
                        SaldoInicial = x.SaldoInicial,
                        SaldoPagado = x.SaldoPagado
                    }).ToList();

                    //SE QUITAN LOS DEMAS PERIODO POR QUE OTRAS CONDICIONES LOS INCLUYEN, ES EL CASO DEL ORIGINO DE
                    //MES PARA EL AÑO 1, Y EL MES 13 CALCULADO NUEVAMENTE PARA EL SIGUIENTE PERIODO. PUEDE HABER MAS ESCENARIOS
                    plandePagosTemp.RemoveAll(e => e.Periodo > CondicionesTasaCotizacion.PlazoMeses.Value);

                    _listaPlanPagoPorPeriodo.Add(plandePagosTemp);
                    // The plazo just used is subtracted from the remaining months on the next
                    // iteration.
                    numMesesAnterior = (int)CondicionesTasaCotizacion.PlazoMeses;
                }


                foreach (List<JsonPlanPago> _tempLista in _listaPlanPagoPorPeriodo)
                {
                    _listaPlanPago.AddRange(_tempLista);
                }

                // Each slice starts its Periodo at 1, so rows are renumbered by position. Slices
                // of 12, 36 and 12 rows become periods 1 to 60.
                _listaPlanPago = _listaPlanPago.Select((x, index) => new JsonPlanPago
                {
                    Capital = x.Capital,
                    DiasMes = x.DiasMes,
                    FechaPago = x.FechaPago,
                    InteresAcumulado = x.InteresAcumulado,
                    InteresMensual = x.InteresMensual,
                    InteresPagado = x.InteresPagado,
                    Mensualidad = x.Mensualidad,
                    Periodo = index + 1,
                    PorcentajeInteresMensual = x.PorcentajeInteresMensual,
                    SaldoFinal = x.SaldoFinal,
                    SaldoInicial = x.SaldoInicial,
                    SaldoPagado = x.SaldoPagado

                }).ToList();
                #endregion
                #endregion

                // recorrido para crear la lista resumen cotizacion


                nAnnos = 0;
                // This flag is checked only before each condition's year loop. Once three years
                // are reached, the current condition still finishes its years and later conditions
                // add none, so plazos 12, 36, 12 give years 1 to 4.
                bool CalcularCincoAnnos = true;

                // numMesesAnterior now accumulates, so plazo plus offset points at the last row of
                // each condition in the renumbered plan. In the example above that is rows 12, 48
                // and 60.
                numMesesAnterior = 0;
                foreach (int nPeriodo in CondicionesTasaCotizacionDistint.OrderBy(e => e))
                {
                    CondicionesTasaCotizacion CondicionesTasaCotizacion = request.CondicionesTasaCotizacion.Where(e => e.Periodo == nPeriodo).First();

                    double montoCuotaMensual = _listaPlanPago.Where(x => x.Periodo == CondicionesTasaCotizacion.PlazoMeses.Value + numMesesAnterior).Select(e => e.Mensualidad).First();
                    // CuotaFinal here includes only the auto premium. It is overwritten after
                    // calcularIngresoMinimo, so that call sees the auto-only figure.
                    ResumenCotizacion _resumenCotizacion = new ResumenCotizacion()
                    {
                        Periodo = nPeriodo,
                        CuotaSinSeguro = montoCuotaMensual,
                        CuotaSeguroVehiculo = response.MontoSeguroAuto,
                        CuotaFinal = montoCuotaMensual + response.MontoSeguroAuto,
                        TasaInteres = CondicionesTasaCotizacion.TasaReferencia + CondicionesTasaCotizacion.Spread
                    };
                    _listaResumenCotizacion.Add(_resumenCotizacion);
                    #region calculo 5 annos
                    // Each branch takes the whole years in the condition's plazo by integer
                    // division. A 6-month condition adds no year row.
                    switch (nPeriodo)
                    {
                        case 1:
                            nCantidadMesesCotizar = (int)(CondicionesTasaCotizacion.PlazoMeses / 12);
                            break;
                        case 2:
                            nCantidadMesesCotizar = (int)(CondicionesTasaCotizacion.PlazoMeses / 12);
                            break;
                        default:
                            nCantidadMesesCotizar = (int)(CondicionesTasaCotizacion.PlazoMeses / 12);
                            break;
                    }
                    if (CalcularCincoAnnos == true)
                    {
                        for (int i = 0; i < nCantidadMesesCotizar; i++)
                        {
                            nAnnos = nAnnos + 1;
                            ResumenCotizacion _resumenCotizacionTabla = new ResumenCotizacion()
                            {
                                Anno = nAnnos,
                                CuotaSinSeguro = montoCuotaMensual,
                                CuotaSeguroVehiculo = response.MontoSeguroAuto,
                                CuotaFinal = montoCuotaMensual + response.MontoSeguroAuto,
                                TasaInteres = CondicionesTasaCotizacion.TasaReferencia + CondicionesTasaCotizacion.Spread

                            };
                            _listaResumenCotizacionTabla.Add(_resumenCotizacionTabla);
                            if (nAnnos >= 3)
                            {
                                CalcularCincoAnnos = false;
                            }
                        }
                    }
                    numMesesAnterior = numMesesAnterior + (int)CondicionesTasaCotizacion.PlazoMeses;
                    #endregion
                }


                // Runs before CuotaFinal is reset below. Index 0 of the result feeds
                // IngresogReqCol and index 1 feeds IngresogReqDol.
                double[] ingresoMinimo = calcularIngresoMinimo(request, _listaResumenCotizacion);
                // Sum of the premiums flagged as included in the installment. It replaces the
                // auto-only figure in both summaries.
                double montoProteccionTotal = (double)SegurosIncluidosCuota.Sum(e => e.Monto);
                foreach (ResumenCotizacion item in _listaResumenCotizacion)
                {
                    item.CuotaFinal = item.CuotaSinSeguro + montoProteccionTotal;
                }

                foreach (ResumenCotizacion item in _listaResumenCotizacionTabla)
                {
                    item.CuotaFinal = item.CuotaSinSeguro + montoProteccionTotal;
                }
                #region Eventos,Periodos,Otros

                // Loads the rate type, reference type and adjustment period entities for each
                // remaining condition. The projection below reads Descripcion from each one, so an
                // id with no matching row makes it throw.
                using (PrendarioContext dbContext = new PrendarioContext())
                {
                    foreach (CondicionesTasaCotizacion condicion in request.CondicionesTasaCotizacion)
                    {
                        condicion.TipoTasa = dbContext.TipoTasa.Where(e => e.IdTipoTasa == condicion.IdTipoTasa).FirstOrDefault();
                        condicion.TipoTasaReferencia = dbContext.TipoTasaReferencia.Where(e => e.IdTipoTasaReferencia == condicion.IdTipoTasaReferencia).FirstOrDefault();
                        condicion.PeriodoReajuste = dbContext.PeriodoReajuste.Where(e => e.IdPeriodoReajuste == condicion.IdPeriodoReajuste).FirstOrDefault();
                    }
                }


                List<JsonProgramaCrediticioCondicionesTasa> ListJsonProgramaCrediticioCondicionesTasa = request.CondicionesTasaCotizacion.Select(p => new JsonProgramaCrediticioCondicionesTasa
                {
                    DescripcionTipoTasa = p.TipoTasa.Descripcion,
                    DescripcionTipoTasaReferencia = p.TipoTasaReferencia.Descripcion,
                    DescripcionPeriodoReajuste = p.PeriodoReajuste.Descripcion,
                    IdPeriodoReajuste = p.IdPeriodoReajuste,
                    IdTipoTasa = p.IdTipoTasa,
                    IdTipoTasaReferencia = p.IdTipoTasaReferencia,
                    Periodo = p.Periodo,
                    PeriodoReajuste = p.PeriodoReajuste,
                    PlazoMeses = p.PlazoMeses,
                    Spread = p.Spread,
                    TasaMinima = p.TasaMinima,
                    TasaReferencia = p.TasaReferencia,
                    TipoTasa = p.TipoTasa,
                    TipoTasaReferencia = p.TipoTasaReferencia,
                    TasaInteresFinal = p.TasaReferencia + p.Spread
                }).ToList();

                // Built from the trimmed conditions and the full term.
                string _enunciadoCondiciones = GetEnunciadoCondiciones(ListJsonProgramaCrediticioCondicionesTasa, (int)request.PeriodoMesesCredito);
                #endregion

                oResponse.EnunciadoCondiciones = _enunciadoCondiciones;
                oResponse.MontoCredito = MontoCredito;
                // The commission is the financed amount times PorcComision divided by 100, rounded
                // to 2 decimals with halves away from zero.
                oResponse.MontoComision = Math.Round((MontoCredito * (double)(request.PorcComision / decimalesPorcentaje)), 2, MidpointRounding.AwayFromZero);
                // The disbursement is the financed amount less the deductions, commission and
                // included premiums. For example, 10,000 less 200 transfer, 100 pledge, 250
                // commission and 50 premiums gives 9,400.
                oResponse.MontoDesembolso = MontoCredito - ((double)(MontoTraspaso + MontoConstPrenda) + (double)oResponse.MontoComision + montoProteccionTotal);
                oResponse.IngresogReqCol = ingresoMinimo[0];
                oResponse.IngresogReqDol = ingresoMinimo[1];
                oResponse.TipoCambio = (double)request.TipoCambio;
                oResponse.planPago = _listaPlanPago;
                oResponse.DesgloseCuota = _listaResumenCotizacion;
                oResponse.DesgloseTabla = _listaResumenCotizacionTabla;
                oResponse.Seguros = Seguros;
                oResponse.SegurosEnCotizacion = SegurosIncluidosCuota;
                oResponse.MontoConstitucionPrenda = MontoConstPrenda;
                oResponse.MontoTraspaso = MontoTraspaso;
                oResponse.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
            catch (Exception ex)
            {
                // Any exception above, including helper error codes turned into exceptions, is
                // logged and reported as ERROR with no description. The method then returns the
                // response normally instead of rethrowing.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                oResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }
            return oResponse;
        }
    }
}
