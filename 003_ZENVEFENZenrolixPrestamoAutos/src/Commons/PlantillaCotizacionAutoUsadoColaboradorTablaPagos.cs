/*
 * One used-vehicle payment row as six display strings. Unlike the new-vehicle rows, it has no
 * monthly interest percentage column.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class PlantillaCotizacionAutoUsadoColaboradorTablaPagos
    {
        public string Periodo { get; set; }
        public string SaldoInicial { get; set; }
        public string Capital { get; set; }
        public string InteresMensual { get; set; }
        public string Mensualidad { get; set; }
        public string SaldoFinal { get; set; }
    }
}
