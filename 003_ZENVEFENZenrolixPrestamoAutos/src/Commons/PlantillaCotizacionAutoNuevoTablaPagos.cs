/*
 * One row of the new-vehicle payment schedule. It has seven string columns, including the monthly
 * interest percentage, and nothing checks that the balances add up.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class PlantillaCotizacionAutoNuevoTablaPagos
    {
        public string Periodo { get; set; } 
        public string SaldoInicial { get; set; } 
        public string PorcentajeInteresMensual { get; set; }
        public string Capital { get; set; } 
        public string InteresMensual { get; set; } 
        public string Mensualidad { get; set; } 
        public string SaldoFinal { get; set; }
    }
}
