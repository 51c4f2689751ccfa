/*
 * Holds the values of a new-vehicle loan quote. Amounts, rates, dates and contact details are all
 * strings, so they must arrive already formatted, and nothing here calculates or checks them. The
 * only structured member is the payment schedule, a list of row objects. Several breakdown lines
 * come as numbered fields instead of a collection.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class PlantillaCotizacionAutoNuevo
    {
        public PlantillaCotizacionAutoNuevo()
        {
            // The schedule starts as an empty list, so rows can be added without a null check. The
            // public setter can still replace it, including with null.
            this.tabla_pagos = new List<PlantillaCotizacionAutoNuevoTablaPagos>();
        }

        public string comision { get; set; }
        public string condiciones_credito { get; set; }
        public string correo_ejecutivo { get; set; }
        public string desglose_cuota_1 { get; set; }
        public string desglose_cuota_2 { get; set; }
        /// <summary>
        /// Numbered fields are separate slots. This model has three each for vehicle insurance, for
        /// the installment without insurance and for the total, but only two for desglose_cuota.
        /// </summary>
        public string desglose_cuota_seguro_vehiculo_1 { get; set; }
        public string desglose_cuota_seguro_vehiculo_2 { get; set; }
        public string desglose_cuota_seguro_vehiculo_3 { get; set; }
        public string desglose_cuota_sin_seguros_1 { get; set; }
        public string desglose_cuota_sin_seguros_2 { get; set; }
        public string desglose_cuota_sin_seguros_3 { get; set; }
        public string desglose_cuota_total_1 { get; set; }
        public string desglose_cuota_total_2 { get; set; }
        public string desglose_cuota_total_3 { get; set; }
        public string detalles_deducciones_comision { get; set; }
        public string detalles_deducciones_desembolso_neto { get; set; }
        public string detalles_deducciones_seguro_vehicuo { get; set; }
        public string detalles_deducciones_seguros_adicionales { get; set; }
        public string detalles_deducciones_traspaso { get; set; }
        public string ejecutivo { get; set; }
        public string fecha { get; set; }
        /// <summary>
        /// Required income is kept in both colones and dollars, whatever moneda says.
        /// </summary>
        public string ingreso_requerido_colones { get; set; }
        public string ingreso_requerido_dolares { get; set; }
        public string modalidad { get; set; }
        public string moneda { get; set; }
        public string monto_credito { get; set; }
        public string nombre_cliente { get; set; }
        public string numero_cedula { get; set; }
        public string plazo_meses { get; set; }
        public string poliza_adicionales_desempleo { get; set; }
        public string poliza_adicionales_vida { get; set; }
        public string prima { get; set; }
        public string prima_minima { get; set; }
        public string programa { get; set; }
        public List<PlantillaCotizacionAutoNuevoTablaPagos> tabla_pagos { get; set; }
        public string telefono { get; set; }
        public string telefonos { get; set; }
        public string valor_vehiculo { get; set; }
    }
}
