/*
 * One used-vehicle payment row as six strings, from period through closing balance, with no rate
 * column.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class PlantillaCotizacionAutoUsadoTablaPagos
    {
        public string Periodo { get; set; } 
        public string SaldoInicial { get; set; } 
        public string Capital { get; set; } 
        public string InteresMensual { get; set; } 
        public string Mensualidad { get; set; } 
        public string SaldoFinal { get; set; }
    }
}
