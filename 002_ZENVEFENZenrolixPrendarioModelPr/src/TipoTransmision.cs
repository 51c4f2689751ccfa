/*
 * Maps an integer-keyed catalog row and the Garantia records that point to it, in the same shape
 * as TipoTraccion.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoTransmision")]
    public class TipoTransmision
    {
        public TipoTransmision()
        {
            this.Garantia = new HashSet<Garantia>();
        }
    
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoTransmision { get; set; }
        /// <summary>
        /// Up to fifty characters; longer text fails Entity Framework validation before the insert.
        /// </summary>
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<Garantia> Garantia { get; set; }
    }
}
