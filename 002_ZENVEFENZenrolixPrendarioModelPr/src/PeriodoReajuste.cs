/*
 * Maps Catalogos.PeriodoReajuste, keyed by a text of at most two characters, the same cap
 * ProgramaCrediticioCondicionesTasa puts on its IdPeriodoReajuste.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.PeriodoReajuste")]
    public partial class PeriodoReajuste
    {
        public PeriodoReajuste()
        {
            // Starts empty so a new instance can take CondicionesTasaCotizacion rows without a
            // null check.
            this.CondicionesTasaCotizacion = new HashSet<CondicionesTasaCotizacion>();
        }

        [Key]
        [StringLength(2)]
        public string IdPeriodoReajuste { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<CondicionesTasaCotizacion> CondicionesTasaCotizacion { get; set; }
    }
}
