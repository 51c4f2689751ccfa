/*
 * Holds the values of a new-vehicle quote in its colaborador form. Like the other quote models,
 * every value is a preformatted string except the payment schedule. Compared with
 * PlantillaCotizacionAutoNuevo, it has two slots for each breakdown line instead of three and no
 * fields for the installment without insurance, the program or the modality. Its deductions list
 * the credit amount and unemployment insurance instead of additional insurance and transfer.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class PlantillaCotizacionAutoNuevoColaborador
    {
        public PlantillaCotizacionAutoNuevoColaborador()
        {
            // The schedule starts empty so rows can be appended straight away. The setter can
            // still replace it.
            this.tabla_pagos = new List<PlantillaCotizacionAutoNuevoColaboradorTablaPagos>();
        }

        public string comision { get; set; }
        public string condiciones_credito { get; set; }
        public string correo_ejecutivo { get; set; }
        public string desglose_cuota_1 { get; set; }
        public string desglose_cuota_2 { get; set; }
        public string desglose_cuota_seguro_vehiculo_1 { get; set; }
        public string desglose_cuota_seguro_vehiculo_2 { get; set; }
        public string desglose_cuota_total_1 { get; set; }
        public string desglose_cuota_total_2 { get; set; }
        public string detalles_deducciones_comision { get; set; }
        public string detalles_deducciones_desembolso_neto { get; set; }
        public string detalles_deducciones_monto_credito { get; set; }
        public string detalles_deducciones_seguro_desempleo { get; set; }
        public string detalles_deducciones_seguro_vehiculo { get; set; }
        public string ejecutivo { get; set; }
        public string fecha { get; set; }
        public string ingreso_requerido_colones { get; set; }
        public string ingreso_requerido_dolares { get; set; }
        public string moneda { get; set; }
        public string monto_credito { get; set; }
        public string nombre_cliente { get; set; }
        public string numero_cedula { get; set; }
        public string plazo_meses { get; set; }
        public string poliza_adicionales_desempleo { get; set; }
        public string poliza_adicionales_vida { get; set; }
        public string prima { get; set; }
        public string prima_minima { get; set; }
        /// <summary>
        /// Its rows are a separate type from those of the non-colaborador model, even though they
        /// have the same columns, so a list of one cannot be assigned to the other.
        /// </summary>
        public List<PlantillaCotizacionAutoNuevoColaboradorTablaPagos> tabla_pagos { get; set; }
        public string telefono { get; set; }
        public string telefonos { get; set; }
        public string valor_vehiculo { get; set; }
    }
}
