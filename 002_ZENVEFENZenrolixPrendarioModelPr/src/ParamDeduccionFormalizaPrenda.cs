/*
 * Deduction parameters in Catalogos.ParamDeduccionFormalizaPrenda, each with a description, an
 * optional deduction type and vehicle type, and an amount and a percentage.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.ParamDeduccionFormalizaPrenda")]
    public class ParamDeduccionFormalizaPrenda
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdParamDeduccion { get; set; }
        /// <summary>
        /// Plain id with no navigation property, so no relationship is mapped from this class.
        /// </summary>
        public Nullable<int> IdTipoDeduccion { get; set; }
    
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<int> IdTipoVehiculo { get; set; }
        public Nullable<decimal> Monto { get; set; }
        public Nullable<decimal> Porcentaje { get; set; }
        public Nullable<bool> Estado { get; set; }
    }
}
