/*
 * Stamp-deduction parameters in Catalogos.ParamDeduccionFormalizaPrendaTimbre, keyed by a
 * caller-assigned id. Each row holds a one-character TipoCalculo code, a mnemonic of up to five
 * characters, and a decimal amount and percentage.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.ParamDeduccionFormalizaPrendaTimbre")]
    public class ParamDeduccionFormalizaPrendaTimbre
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdParamTimbre { get; set; }
    
        [StringLength(50)]
        public string Descripcion { get; set; }
    
        [StringLength(1)]
        public string TipoCalculo { get; set; }
    
        [StringLength(5)]
        public string Nemonico { get; set; }
        /// <summary>
        /// Both are nullable, so either may be absent on a row.
        /// </summary>
        public Nullable<decimal> Monto { get; set; }
        public Nullable<decimal> Porcentaje { get; set; }
        public Nullable<bool> Estado { get; set; }
    }
}
