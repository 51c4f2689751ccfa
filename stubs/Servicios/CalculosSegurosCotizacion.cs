// Stand-in for the insurance and payment-plan calculator (WCFPrendarioSeguros.ICalculosSegurosCotizacion), which can't
// be had: it computes the level-payment table, the pledge and transfer fees and the monthly auto, life and unemployment
// premiums from the amounts and rates each request carries (the rules below are the stand-in's own).
// Rates are percentages (10 is 10 %); amounts are rounded to cents; error_code "00" is success, "99" a failure.
using System;
using System.Collections.Generic;
using System.Linq;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFPrendarioSeguros;

namespace Servicios
{
    public class CalculosSegurosCotizacion : ICalculosSegurosCotizacion
    {
        private const string Exito = "00";
        private const string Falla = "99";

        /// <summary>
        /// PlazoMeses rows. The first PeriodoGracia months pay only interest; the rest pay the level payment of an
        /// annuity over the remaining months at TasaInteres / 12 a month. The last row takes the balance left, so the
        /// principal paid adds up to MontoPrestamo.
        /// </summary>
        public TablaCotizacionResponse CalcularTablaCotizacion(TablaCotizacionRequest req)
        {
            if (req == null || req.PlazoMeses <= 0 || req.MontoPrestamo <= 0 || req.TasaInteres < 0
                || req.PeriodoGracia < 0 || req.PeriodoGracia >= req.PlazoMeses)
                return new TablaCotizacionResponse { error_code = Falla, error_message = "Datos de la tabla no válidos: monto, tasa, plazo o gracia." };

            double tasaMensual = req.TasaInteres / 100 / 12;
            int mesesCuota = req.PlazoMeses - req.PeriodoGracia;
            double cuota = Redondear(tasaMensual == 0
                ? req.MontoPrestamo / mesesCuota
                : req.MontoPrestamo * tasaMensual / (1 - Math.Pow(1 + tasaMensual, -mesesCuota)));

            var plan = new List<PlanPago>();
            double saldo = req.MontoPrestamo, interesAcumulado = 0, capitalPagado = 0;
            DateTime fechaAnterior = req.FechaPrimerPago.AddMonths(-1);
            for (int periodo = 1; periodo <= req.PlazoMeses; periodo++)
            {
                DateTime fecha = req.FechaPrimerPago.AddMonths(periodo - 1);
                double interes = Redondear(saldo * tasaMensual);
                double capital;
                if (periodo <= req.PeriodoGracia)
                    capital = 0;
                else if (periodo == req.PlazoMeses)
                    capital = saldo;
                else
                    capital = Math.Min(cuota - interes, saldo);
                interesAcumulado += interes;
                capitalPagado += capital;
                plan.Add(new PlanPago
                {
                    Periodo = periodo,
                    FechaPago = fecha,
                    DiasMes = (fecha - fechaAnterior).Days,
                    SaldoInicial = saldo,
                    PorcentajeInteresMensual = Math.Round(req.TasaInteres / 12, 4),
                    InteresMensual = interes,
                    Capital = capital,
                    Mensualidad = Redondear(capital + interes),
                    SaldoFinal = saldo - capital,
                    InteresAcumulado = Redondear(interesAcumulado),
                    InteresPagado = Redondear(interesAcumulado),
                    SaldoPagado = capitalPagado
                });
                saldo -= capital;
                fechaAnterior = fecha;
            }
            return new TablaCotizacionResponse { error_code = Exito, error_message = "EXITOSO", plandePagos = plan };
        }

        /// <summary>
        /// Fees of a used vehicle's transfer and pledge, on the vehicle value (in colones: a dollar value is converted at
        /// tipoCambio and the fees back). The scales give the percent of the first step whose amount (key) is at or above
        /// the value, or of the last step.
        /// MontoTraspaso = value * (porcentajeImpuestoTraspaso + transfer scale) / 100;
        /// MontoConstPrenda = value * (pledge scale + porcentajeTimbreAgrario + porcentajeTimbreRegNacional) / 100 + the five
        /// stamp amounts. porcentajeComision is not a fee here: the quote charges its commission itself.
        /// </summary>
        public GastosAdministrativosResponse ObtenerGastosAdministrativosResponse(CotizadorVehiculoRequest req)
        {
            if (req == null || req.gastosAdmRequest == null || req.valorVehiculo < 0)
                return new GastosAdministrativosResponse { error_code = Falla, error_message = "Faltan los datos de los gastos administrativos." };
            bool dolares = req.moneda == CotizadorVehiculoRequest.Moneda.DOLARES;
            if (dolares && req.tipoCambio <= 0)
                return new GastosAdministrativosResponse { error_code = Falla, error_message = "Tipo de cambio no válido." };

            var g = req.gastosAdmRequest;
            double valor = dolares ? req.valorVehiculo * req.tipoCambio : req.valorVehiculo;
            double traspaso = valor * (g.porcentajeImpuestoTraspaso + PorcentajeEscala(g.porcentajesTraspaso, valor)) / 100;
            double prenda = valor * (PorcentajeEscala(g.porcentajesConstitucionPrenda, valor) + g.porcentajeTimbreAgrario + g.porcentajeTimbreRegNacional) / 100
                + g.montoTimbreArchivoNacional + g.montoTimbreColegioAbogados + g.montoTimbreCruzRoja + g.montoTimbreFiscal + g.montoTimbreParquesNacionales;
            if (dolares)
            {
                traspaso /= req.tipoCambio;
                prenda /= req.tipoCambio;
            }
            return new GastosAdministrativosResponse { error_code = Exito, error_message = "EXITOSO", MontoTraspaso = Redondear(traspaso), MontoConstPrenda = Redondear(prenda) };
        }

        /// <summary>
        /// Monthly auto premium, the sum of the sub-lines sent (INS or MAPFRE list), each filled in and sent back.
        /// INS: valorVehiculo * porcentajeValorActual / 100 (the whole value when 0) * porcentajeSeguro / 100 a year, / 12.
        /// MAPFRE: net annual premium inMontoValorActual (mode Monto) or insured value * inPorcentajeSeguro / 100 (mode
        /// Porcentaje), less inPorcentajeDescuento, plus inPorcRecFraccionado, plus inPorcentajeIVA on that; / 12 a month.
        /// </summary>
        public SegurosAutoResponse CalcularSeguroAuto(SeguroAutoRequest req)
        {
            if (req == null || (req.INSubRubroSeguroINS == null && req.INSubRubroSeguroMAPFRE == null))
                return new SegurosAutoResponse { error_code = Falla, error_message = "No se recibieron subrubros del seguro de auto." };

            double total = 0;
            if (req.INSubRubroSeguroINS != null)
                foreach (SubRubroSeguroINS s in req.INSubRubroSeguroINS)
                {
                    double asegurado = s.valorVehiculo * (s.porcentajeValorActual > 0 ? s.porcentajeValorActual / 100 : 1);
                    s.outPrimaTotalMensual = Redondear(asegurado * s.porcentajeSeguro / 100 / 12);
                    total += s.outPrimaTotalMensual;
                }
            if (req.INSubRubroSeguroMAPFRE != null)
                foreach (SubRubroSeguroMAPFRE s in req.INSubRubroSeguroMAPFRE)
                {
                    double asegurado = s.inValorVehiculo * (s.inPorcentajeValorActual > 0 ? s.inPorcentajeValorActual / 100 : 1);
                    s.outPrimaNetaAnual = Redondear(s.inModoCalculo == EnumeradoresModoCalculo.Monto ? s.inMontoValorActual : asegurado * s.inPorcentajeSeguro / 100);
                    s.outDescuentoAnual = Redondear(s.outPrimaNetaAnual * s.inPorcentajeDescuento / 100);
                    s.outRecargoPagoFraccionado = Redondear((s.outPrimaNetaAnual - s.outDescuentoAnual) * s.inPorcRecFraccionado / 100);
                    s.outIVAAnual = Redondear((s.outPrimaNetaAnual - s.outDescuentoAnual + s.outRecargoPagoFraccionado) * s.inPorcentajeIVA / 100);
                    s.outPrimaTotalAnual = Redondear(s.outPrimaNetaAnual - s.outDescuentoAnual + s.outRecargoPagoFraccionado + s.outIVAAnual);
                    s.outPrimaTotalMensual = Redondear(s.outPrimaTotalAnual / 12);
                    total += s.outPrimaTotalMensual;
                }
            return new SegurosAutoResponse
            {
                error_code = Exito,
                error_message = "EXITOSO",
                MontoSeguroAuto = Redondear(total),
                OUTSubRubroSeguroINS = req.INSubRubroSeguroINS,
                OUTSubRubroSeguroMAPFRE = req.INSubRubroSeguroMAPFRE
            };
        }

        /// <summary>
        /// Monthly life premium: montoCredito * (porcentajeSeguro + porcentajeSeguro2 + porcentajeSeguro3) / 100, plus UG
        /// as a fixed monthly amount.
        /// </summary>
        public SegurosVidaResponse CalcularSeguroVida(SeguroVidaRequest req)
        {
            if (req == null || req.montoCredito < 0)
                return new SegurosVidaResponse { error_code = Falla, error_message = "Monto de crédito no válido." };
            double prima = req.montoCredito * (req.porcentajeSeguro + req.porcentajeSeguro2 + req.porcentajeSeguro3) / 100 + req.UG;
            return new SegurosVidaResponse { error_code = Exito, error_message = "EXITOSO", MontoSeguroVida = Redondear(prima) };
        }

        /// <summary>
        /// Monthly unemployment premium on the payment it covers (payment without insurance + auto + life premiums):
        /// covered * (porcentajeSeguro + porcentajeSeguroDesempleoA + porcentajeSeguroDesempleoB) / 100.
        /// </summary>
        public SegurosDesempleoResponse CalcularSeguroDesempleo(SeguroDesempleoRequest req)
        {
            if (req == null || req.montoCuotaSinSeguro < 0)
                return new SegurosDesempleoResponse { error_code = Falla, error_message = "Cuota no válida." };
            double cubierto = req.montoCuotaSinSeguro + req.montoSeguroVehiculo + req.montoSeguroVida;
            double prima = cubierto * (req.porcentajeSeguro + req.porcentajeSeguroDesempleoA + req.porcentajeSeguroDesempleoB) / 100;
            return new SegurosDesempleoResponse { error_code = Exito, error_message = "EXITOSO", MontoSeguroDesempleo = Redondear(prima) };
        }

        private static double PorcentajeEscala(List<KeyValuePairOfdoubledouble> escala, double valor)
        {
            if (escala == null || escala.Count == 0)
                return 0;
            var ordenada = escala.OrderBy(e => e.key).ToList();
            return (ordenada.FirstOrDefault(e => e.key >= valor) ?? ordenada.Last()).value;
        }

        private static double Redondear(double monto)
        {
            return Math.Round(monto, 2, MidpointRounding.AwayFromZero);
        }
    }
}
