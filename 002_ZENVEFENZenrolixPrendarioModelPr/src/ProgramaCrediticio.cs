/*
 * Maps Cotizacion.ProgramaCrediticio, which owns many ProgramaCrediticioCondiciones rows and at
 * most one IngresoRequerido, the latter sharing this row's key.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cotizacion.ProgramaCrediticio")]
    public partial class ProgramaCrediticio
    {
        public ProgramaCrediticio()
        {
            this.ProgramaCrediticioCondiciones = new HashSet<ProgramaCrediticioCondiciones>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdProgramaCrediticio { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        /// <summary>
        /// A single reference, not a collection: IngresoRequerido uses IdProgramaCrediticio as its
        /// own key, so there can be only one per program.
        /// </summary>
        public virtual IngresoRequerido IngresoRequerido { get; set; }
        public virtual ICollection<ProgramaCrediticioCondiciones> ProgramaCrediticioCondiciones { get; set; }
    }
}
