/*
 * Maps Catalogos.Procesos, the parent side of Etapas: each process lists its stages, which point
 * back through IdProceso.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.Procesos")]
    public partial class Procesos
    {
        public Procesos()
        {
            // Starts empty so stages can be added to a new process without a null check.
            this.Etapas = new HashSet<Etapas>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdProceso { get; set; }
        public string NombreProceso { get; set; }

        public virtual ICollection<Etapas> Etapas { get; set; }
    }
}
