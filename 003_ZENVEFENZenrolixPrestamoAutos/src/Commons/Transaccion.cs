/*
 * Outcome of an operation. Resultado starts true and Error starts null, so a new instance reports
 * success until it is changed.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class Transaccion
    {
        public Transaccion()
        {
            this.Resultado = true;
        }
        public bool Resultado { get; set; }
        public string Error { get; set; }
    }
}
