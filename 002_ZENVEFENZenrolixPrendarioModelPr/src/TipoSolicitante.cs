/*
 * Maps an integer-keyed catalog row and exposes the Solicitante rows that reference it as a
 * virtual collection.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoSolicitante")]
    public class TipoSolicitante
    {
        public TipoSolicitante()
        {
            // Initialized here so the collection is empty, not null, until Entity Framework loads
            // it.
            this.Solicitante = new HashSet<Solicitante>();
        }
    
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoSolicitante { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<Solicitante> Solicitante { get; set; }
    }
}
