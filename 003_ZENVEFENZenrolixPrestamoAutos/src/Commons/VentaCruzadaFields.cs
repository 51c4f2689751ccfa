/*
 * Results of a cross-sale check: the proposed limit and debt level as strings, the approved limit
 * as a decimal, a first-signature flag, and a transaction result that starts as success.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class VentaCruzadaFields
    {
        public VentaCruzadaFields()
        {
            this.ResultadoTransaccion = new Transaccion();
        }

        public Transaccion ResultadoTransaccion { get; set; }
        public string LimitePropuesto { get; set; }
        public string NivelEndeudamiento { get; set; }
        public bool EsPrimeraFirma { get; set; }
        public decimal LimiteAprobado { get; set; }
    }
}
