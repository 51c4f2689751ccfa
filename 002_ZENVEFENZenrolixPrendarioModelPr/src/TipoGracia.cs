/*
 * Maps an integer-keyed catalog row that both Cotizacion and ProgramaCrediticioCondiciones records
 * reference, exposing each side as a virtual collection that Entity Framework can override for
 * lazy loading.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoGracia")]
    public class TipoGracia
    {
        public TipoGracia()
        {
            // Both sets start empty, so a freshly built instance can be handed to the context with
            // no related rows.
            this.Cotizacion = new HashSet<Cotizacion>();
            this.ProgramaCrediticioCondiciones = new HashSet<ProgramaCrediticioCondiciones>();
        }
    
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoGracia { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<Cotizacion> Cotizacion { get; set; }
        public virtual ICollection<ProgramaCrediticioCondiciones> ProgramaCrediticioCondiciones { get; set; }
    }
}
