/*
 * Maps an integer-keyed catalog shared by two dependents, ProgramaCrediticioCondicionesTasa and
 * CondicionesTasaCotizacion, each reachable through its own virtual collection.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoTasa")]
    public class TipoTasa
    {
        public TipoTasa()
        {
            // Both sets are created up front, so adding related rows to a new instance needs no
            // null check.
            this.ProgramaCrediticioCondicionesTasa = new HashSet<ProgramaCrediticioCondicionesTasa>();
            this.CondicionesTasaCotizacion = new HashSet<CondicionesTasaCotizacion>();
        }
    
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoTasa { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<ProgramaCrediticioCondicionesTasa> ProgramaCrediticioCondicionesTasa { get; set; }
        public virtual ICollection<CondicionesTasaCotizacion> CondicionesTasaCotizacion { get; set; }
    }
}
