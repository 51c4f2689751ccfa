/*
 * Extends the income, stability and employment models with an applicant-type id and adds computed
 * net-income totals to the income entry. The colón and dollar totals each add four nullable
 * amounts, counting a missing one as zero. The combined total then converts one currency into the
 * other with TasaTipoCambioDolar, choosing the direction by IdMoneda. A separate sensitivity entry
 * holds two strings and a decimal.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonInformacionIngresosCliente : ZENVEFEN.Zenrolix.PrendarioModel.Prendario.InformacionIngresosCliente
    {
        public int? IdTipoSolicitante { get; set; }

        public decimal TotalIngresosNetosColones
        {
            get
            {
                return (SalarioNetoCol.HasValue ? (decimal)SalarioNetoCol : 0) +                       
                       (VariableNetoCol.HasValue ? (decimal)VariableNetoCol : 0) +                       
                       (OffShoreNetoCol.HasValue ? (decimal)OffShoreNetoCol : 0) +                       
                       (OtrosNetoCol.HasValue ? (decimal)OtrosNetoCol : 0);
            }
        }

        public decimal TotalIngresosNetosDolares
        {
            get
            {
                return (SalarioNetoDol.HasValue ? (decimal)SalarioNetoDol : 0) +                       
                       (VariableNetoDol.HasValue ? (decimal)VariableNetoDol : 0) +                       
                       (OffShoreNetoDol.HasValue ? (decimal)OffShoreNetoDol : 0) +                       
                       (OtrosNetoDol.HasValue ? (decimal)OtrosNetoDol : 0);
            }
        }

        /// <summary>
        /// Gives combined net income in the currency chosen by IdMoneda: for 0, null or any other
        /// value, colones plus dollars times the rate, e.g. 500000 + 100 × 500 = 550000; for 1,
        /// dollars plus colones divided by the rate, e.g. 100 + 500000 / 500 = 1100.
        /// </summary>
        public decimal TotalIngresosNetos
        {
            get
            {
                decimal lDecTotal = 0;

                // With a rate of zero or below the whole total is 0, which also keeps the division
                // in case 1 from dividing by zero.
                if (TasaTipoCambioDolar > 0)
                {
                    switch (IdMoneda)
                    {
                        case 0:
                            lDecTotal += (TotalIngresosNetosColones) + (TotalIngresosNetosDolares * TasaTipoCambioDolar);
                            break;
                        case 1:
                            lDecTotal += (TotalIngresosNetosDolares) + (TotalIngresosNetosColones / TasaTipoCambioDolar);
                            break;
                        default:
                            lDecTotal += (TotalIngresosNetosColones) + (TotalIngresosNetosDolares * TasaTipoCambioDolar);
                            break;
                    }
                }

                return lDecTotal;
            }
        }

        public decimal TasaTipoCambioDolar { get; set; }
        public int? IdMoneda { get; set; }
    }

    public class JsonAnalisisEstabilidad : ZENVEFEN.Zenrolix.PrendarioModel.Prendario.AnalisisEstabilidad
    {
        public int? IdTipoSolicitante { get; set; }
    }

    public class JsonInformacionLaboralCliente : ZENVEFEN.Zenrolix.PrendarioModel.Prendario.InformacionLaboralCliente
    {
        public int? IdTipoSolicitante { get; set; }
        public string DescripcionTipoFuenteIngreso { get; set; }
    }

    public class JsonSensibilizacionSolicitud
    {
        public int? IdTipoSolicitante { get; set; }
        public string ss_esc3_ingresosnetos { get; set; }
        public string ss_esc3_cuota { get; set; }
        public decimal NvecesCubreCuota { get; set; }           
    }
}
