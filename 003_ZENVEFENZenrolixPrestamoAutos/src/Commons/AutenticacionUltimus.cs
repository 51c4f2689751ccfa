/*
 * Holds the outcome of an authentication against Ultimus: a transaction result that starts as
 * success, an authenticated flag that starts false, and a signature path.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class AutenticacionUltimus
    {
        public AutenticacionUltimus()
        {
            this.ResultadoTransaccion = new Transaccion();
            this.Autenticado = false;
        }

        public Transaccion ResultadoTransaccion { get; set; }
        public bool Autenticado { get; set; }
        public string RutaFirma { get; set; }
    }
}
