/*
 * Holds a disbursement breakdown: a list of disbursement lines, each a disbursement model with
 * branch and account descriptions, plus insurance, commission, loan, disbursed, settled and
 * pending amounts and agency and currency ids.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonFormaDesembolso
    {
        /// <summary>
        /// Starts the list empty and every amount at zero, so the nullable insurance, commission
        /// and loan amounts read as 0 rather than null until set; the agency and currency ids stay
        /// null.
        /// </summary>
        public JsonFormaDesembolso()
        {
            FormaDesembolsoList = new List<JsonFormaDesembolsoDetalle>();

            SegVida = (decimal)0;
            SegDesempleo = (decimal)0;
            SegAuto = (decimal)0;
            MontoComision = (decimal)0;
            MontoPrestamo = (decimal)0;

            MontoDesembolso = 0;
            MontoLiquidato = 0;
            MontoPendiente = 0;
        }

        public List<JsonFormaDesembolsoDetalle> FormaDesembolsoList { get; set; }
        public decimal? SegVida { get; set; }
        public decimal? SegDesempleo { get; set; }
        public decimal? SegAuto { get; set; }
        public decimal? MontoComision { get; set; }
        public decimal? MontoPrestamo { get; set; }
        public decimal MontoDesembolso { get; set; }
        public decimal MontoLiquidato { get; set; }
        public decimal MontoPendiente { get; set; }
        public int? IdAgenciaVehiculo { get; set; }
        public int? IdMoneda { get; set; }
    }

    public class JsonFormaDesembolsoDetalle : ZENVEFEN.Zenrolix.PrendarioModel.Prendario.FormaDesembolso
    {
        public string DescSucursal { get; set; }
        public string DescCuenta { get; set; }
    }
}
