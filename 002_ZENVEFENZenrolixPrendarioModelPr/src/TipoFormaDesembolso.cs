/*
 * Maps a string-keyed catalog row that carries a currency id and a short Tipo code, and navigates
 * to the related Moneda.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoFormaDesembolso")]
    public class TipoFormaDesembolso
    {
        [Key]
        [StringLength(10)]
        public string IdTipoFormaDesembolso { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        /// <summary>
        /// Non-nullable, so a new instance holds 0 until it is assigned.
        /// </summary>
        public int IdMoneda { get; set; }
        [StringLength(3)]
        public string Tipo { get; set; }
    
        public Nullable<bool> Estado { get; set; }
    
        public virtual Moneda Moneda { get; set; }
    }
}
