/*
 * Response payload that bundles one client's employment, income, contact and address records with
 * totals derived from the income record. Each per-currency total adds up whichever of the four net
 * income amounts are set for that currency and treats missing ones as zero. TotalIngresosNetos
 * reads both per-currency totals and converts one into the other with TasaTipoCambioDolar.
 * IdMoneda picks the currency of the result. The caller must set a positive rate before reading
 * the combined total, or it comes back as 0.
 */
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public class JsonInfoLaboralDetalle : JsonResponseBase
    {
        public InformacionLaboralCliente InformacionLaboralCliente { get; set; }
        public InformacionIngresosCliente InformacionIngresosCliente { get; set; }
        public Cliente Cliente { get; set; }
        public TelefonoCliente Telefono { get; set; }
        public TelefonoCliente Fax { get; set; }
        public EmailCliente Email { get; set; }
        public DireccionCliente Direccion { get; set; }
        public Provincia Provincia { get; set; }
        public Canton Canton { get; set; }
        public Distrito Distrito { get; set; }

        // datos propios de los ingresos
        public decimal TotalIngresosNetosColones {
            get
            {
                decimal saldo = 0;
                // A null InformacionIngresosCliente gives 0 instead of throwing, and each unset
                // amount is skipped. For example, salary 500000 and variable 100000 with the rest
                // unset gives 600000.
                if (InformacionIngresosCliente != null)
                {
                    if (InformacionIngresosCliente.SalarioNetoCol.HasValue)
                        saldo = saldo + InformacionIngresosCliente.SalarioNetoCol.Value;

                    if (InformacionIngresosCliente.VariableNetoCol.HasValue)
                        saldo = saldo + InformacionIngresosCliente.VariableNetoCol.Value;

                    if (InformacionIngresosCliente.OffShoreNetoCol.HasValue)
                        saldo = saldo + InformacionIngresosCliente.OffShoreNetoCol.Value;

                    if (InformacionIngresosCliente.OtrosNetoCol.HasValue)
                        saldo = saldo + InformacionIngresosCliente.OtrosNetoCol.Value;
                }

                return saldo;
            }
        }

        public decimal TotalIngresosNetosDolares {
            get
            {
                decimal saldo = 0;
                if (InformacionIngresosCliente != null)
                {
                    if (InformacionIngresosCliente.SalarioNetoDol.HasValue)
                        saldo = saldo + InformacionIngresosCliente.SalarioNetoDol.Value;

                    if (InformacionIngresosCliente.VariableNetoDol.HasValue)
                        saldo = saldo + InformacionIngresosCliente.VariableNetoDol.Value;

                    if (InformacionIngresosCliente.OffShoreNetoDol.HasValue)
                        saldo = saldo + InformacionIngresosCliente.OffShoreNetoDol.Value;

                    if (InformacionIngresosCliente.OtrosNetoDol.HasValue)
                        saldo = saldo + InformacionIngresosCliente.OtrosNetoDol.Value;
                }

                return saldo;
            }
        }

        public decimal TotalIngresosNetos
        {
            get {
                decimal saldo = 0;
                if(InformacionIngresosCliente != null)
                {
                    // A rate of zero or below leaves the total at 0, which also keeps the dollar
                    // case from dividing by zero.
                    if(TasaTipoCambioDolar > 0)
                    {
                        switch(IdMoneda)
                        {
                            //en colones
                            case 0:
                                // The result is in colones, so the dollar total is multiplied by
                                // the rate. For example, 600000 colones plus 1000 dollars at a
                                // rate of 500 gives 1100000.
                                saldo = saldo + TotalIngresosNetosColones + (TotalIngresosNetosDolares * TasaTipoCambioDolar);
                                break;
                            // en dolares
                            case 1:
                                // The result is in dollars, so the colones total is divided by the
                                // rate. For example, 1000 dollars plus 600000 colones at a rate of
                                // 500 gives 2200.
                                saldo = saldo + TotalIngresosNetosDolares + (TotalIngresosNetosColones / TasaTipoCambioDolar);
                                break;
                            // Any other value, including a null IdMoneda, is handled the same way
                            // as the colones case.
                            default:
                                saldo = saldo + TotalIngresosNetosColones + (TotalIngresosNetosDolares * TasaTipoCambioDolar);
                                break;
                        }
                    }
                }
                return saldo;
            }
        }
        /// <summary>
        /// Colones per dollar, as the conversions above use it. It must be positive for
        /// TotalIngresosNetos to be nonzero.
        /// </summary>
        public decimal TasaTipoCambioDolar { get; set; }
        public int? IdMoneda { get; set; }


    }
}
