/*
 * One row of a payment schedule as display strings: period, opening balance, monthly rate,
 * principal, interest, installment and closing balance.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
	public class PlantillaCotizacionAutoNuevoColaboradorTablaPagos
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
