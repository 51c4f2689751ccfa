/*
 * Maps Cotizacion.ProgramaCrediticioCondicionesTasa: rate rows of one
 * ProgramaCrediticioCondiciones, each with optional rate type, reference type and adjustment
 * period plus nullable term, reference rate, spread and minimum rate.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cotizacion.ProgramaCrediticioCondicionesTasa")]
    public partial class ProgramaCrediticioCondicionesTasa
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdProgramaCrediticioCondicionesTasa { get; set; }
        /// <summary>
        /// Required: each rate row belongs to exactly one condition set.
        /// </summary>
        public int IdProgramaCrediticioCondiciones { get; set; }
        public Nullable<int> IdTipoTasa { get; set; }
        public Nullable<int> IdTipoTasaReferencia { get; set; }

        /// <summary>
        /// Capped at two characters, the same cap PeriodoReajuste puts on its key.
        /// </summary>
        [StringLength(2)]
        public string IdPeriodoReajuste { get; set; }
        public Nullable<int> Periodo { get; set; }
        public Nullable<int> PlazoMeses { get; set; }
        public Nullable<decimal> TasaReferencia { get; set; }
        public Nullable<decimal> Spread { get; set; }
        public Nullable<decimal> TasaMinima { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ProgramaCrediticioCondiciones ProgramaCrediticioCondiciones { get; set; }
        public virtual TipoTasa TipoTasa { get; set; }
        public virtual TipoTasaReferencia TipoTasaReferencia { get; set; }
        public virtual PeriodoReajuste PeriodoReajuste { get; set; }
    }
}
