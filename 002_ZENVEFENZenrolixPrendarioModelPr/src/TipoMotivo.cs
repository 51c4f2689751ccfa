/*
 * Maps an integer-keyed catalog whose rows group Motivo records through a virtual one-to-many
 * collection.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoMotivo")]
    public class TipoMotivo
    {
        public TipoMotivo()
        {
            this.Motivo = new HashSet<Motivo>();
        }
    
        /// <summary>
        /// With DatabaseGeneratedOption.None the caller must assign a unique id, and a duplicate id
        /// is rejected as a key conflict.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoMotivo { get; set; }
        [StringLength(100)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<Motivo> Motivo { get; set; }
    }
}
