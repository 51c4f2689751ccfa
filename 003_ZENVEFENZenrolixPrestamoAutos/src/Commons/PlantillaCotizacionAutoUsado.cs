/*
 * Holds the values of a used-vehicle loan quote as preformatted strings, with the payment schedule
 * as a list of rows. Unlike the new-vehicle model, it records the vehicle model and the required
 * down payment. Its deductions include pledge registration, first-month insurance and a separate
 * total. Each breakdown line has two numbered slots.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
	public class PlantillaCotizacionAutoUsado
	{
        public PlantillaCotizacionAutoUsado()
        {
            // The schedule starts as an empty list so rows can be added without a null check.
            this.tabla_pagos = new List<PlantillaCotizacionAutoUsadoTablaPagos>();
        }

        public string condiciones_credito { get; set; }
        public string correo_ejecutivo { get; set; }
        public string desglose_cuota_seguro_vehiculo_1 { get; set; }
        public string desglose_cuota_seguro_vehiculo_2 { get; set; }
        public string desglose_cuota_sin_seguros_1 { get; set; }
        public string desglose_cuota_sin_seguros_2 { get; set; }
        public string desglose_cuota_total_1 { get; set; }
        public string desglose_cuota_total_2 { get; set; }
        public string detalles_deducciones_comision { get; set; }
        public string detalles_deducciones_constitucion_prenda { get; set; }
        public string detalles_deducciones_desembolso_neto_ap { get; set; }
        public string detalles_deducciones_seguro_desempleo { get; set; }
        public string detalles_deducciones_seguro_primer_mes { get; set; }
        /// <summary>
        /// The total is its own string and is not derived from the other deduction fields, so
        /// whoever fills the model must keep it consistent with them.
        /// </summary>
        public string detalles_deducciones_total_deducciones { get; set; }
        public string detalles_deducciones_traspaso { get; set; }
        public string ejecutivo { get; set; }
        public string fecha { get; set; }
        public string ingreso_requerido_colones { get; set; }
        public string ingreso_requerido_dolares { get; set; }
        public string modelo_vehiculo { get; set; }
        public string moneda { get; set; }
        public string monto_credito { get; set; }
        public string nombre_cliente { get; set; }
        public string numero_cedula { get; set; }
        public string plazo_meses { get; set; }
        public string poliza_adicionales_desempleo { get; set; }
        public string poliza_adicionales_vida { get; set; }
        public string prima { get; set; }
        public string prima_requerida { get; set; }
        /// <summary>
        /// These rows have no monthly interest percentage column.
        /// </summary>
        public List<PlantillaCotizacionAutoUsadoTablaPagos> tabla_pagos { get; set; }
        public string telefono { get; set; }
        public string telefonos { get; set; }
        public string valor_vehiculo { get; set; }
    }
}
