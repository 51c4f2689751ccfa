/*
 * Parameter row for insurance calculations in Catalogos.ParamCalculoSeguro. Its nullable ids and
 * flags (insurer, vehicle type and body, currency, insurance item and sub-item, income source,
 * collaborator flag) describe the case a row applies to. Its percentage and amount fields hold the
 * values for that case, and ModoCalculo is stored alongside them. The class only stores these
 * values and applies none of them itself.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.ParamCalculoSeguro")]
    public class ParamCalculoSeguro
    {
        /// <summary>
        /// Unlike most keys in these catalogs, this one has no DatabaseGeneratedOption.None, so key
        /// generation follows the mapping's default.
        /// </summary>
        [Key]
        public int IdParamCalculoSeguro { get; set; }
        public Nullable<int> IdAseguradora { get; set; }
        public Nullable<int> IdTipoVehiculo { get; set; }
        public Nullable<int> IdMoneda { get; set; }
        public Nullable<int> IdRubroSeguro { get; set; }
    
        [StringLength(5)]
        public string IdFuenteIngreso { get; set; }
        public Nullable<bool> EsColaborador { get; set; }
        /// <summary>
        /// Percentages are double here, not decimal as in the deduction parameters, so a value like
        /// 0.1 is stored approximately and sums may need rounding.
        /// </summary>
        public Nullable<double> PorcSeguro { get; set; }
        public Nullable<double> PorcValActualVeh { get; set; }
        public Nullable<double> MontoValActualVeh { get; set; }
        public Nullable<double> PorcDesempleoA { get; set; }
        public Nullable<double> PorcDesempleoB { get; set; }
        public Nullable<bool> Estado { get; set; }
        public Nullable<int> ModoCalculo { get; set; }
    
        [StringLength(5)]
        public string IdSubRubroSeguro { get; set; }
        public Nullable<int> IdCarroceriaVehiculo { get; set; }
        public Nullable<double> PorcDescuento { get; set; }
        public Nullable<double> PorcIVA { get; set; }
        public Nullable<double> PorcRecFraccionado { get; set; }
        public Nullable<double> PorcSeguro2 { get; set; }
        public Nullable<double> PorcSeguro3 { get; set; }
        public Nullable<double> UG { get; set; }
    
        public virtual Aseguradora Aseguradora { get; set; }
        public virtual CarroceriaVehiculo CarroceriaVehiculo { get; set; }
        public virtual Moneda Moneda { get; set; }
        public virtual RubroSeguro RubroSeguro { get; set; }
        public virtual SubRubroSeguro SubRubroSeguro { get; set; }
        public virtual TipoFuenteIngreso TipoFuenteIngreso { get; set; }
        public virtual TipoVehiculo TipoVehiculo { get; set; }
    }
}
