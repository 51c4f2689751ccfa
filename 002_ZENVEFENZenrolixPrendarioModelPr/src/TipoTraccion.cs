/*
 * Maps an integer-keyed catalog whose rows are referenced by Garantia records, reachable through a
 * virtual collection.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoTraccion")]
    public class TipoTraccion
    {
        public TipoTraccion()
        {
            // Starts empty, so the collection is never null on an instance built in code.
            this.Garantia = new HashSet<Garantia>();
        }
    
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoTraccion { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<Garantia> Garantia { get; set; }
    }
}
