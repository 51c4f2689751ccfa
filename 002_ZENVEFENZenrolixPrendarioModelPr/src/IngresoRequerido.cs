/*
 * Maps Catalogos.IngresoRequerido: for one ProgramaCrediticio, a minimum income amount and two
 * multiplier percentages, tied to a condition set, a Moneda and an income-source code.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.IngresoRequerido")]
    public partial class IngresoRequerido
    {
        /// <summary>
        /// Shares its key with the credit program: at most one row per ProgramaCrediticio.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdProgramaCrediticio { get; set; }
        /// <summary>
        /// Required link to a ProgramaCrediticioCondiciones row, which lists these rows in its
        /// IngresoRequerido collection.
        /// </summary>
        public int IdProgramaCrediticioCondiciones { get; set; }
        public int IdMoneda { get; set; }

        [StringLength(5)]
        public string IdFuenteIngreso { get; set; }
        /// <summary>
        /// These three decimals are non-nullable: a new instance holds 0 in each until it is set,
        /// and 0 is what gets saved if none is assigned.
        /// </summary>
        public decimal IngresoMinColones { get; set; }
        public decimal PorcMultiplicadorCol { get; set; }
        public decimal PorcMultiplicadorDol { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ProgramaCrediticio ProgramaCrediticio { get; set; }
        public virtual ProgramaCrediticioCondiciones ProgramaCrediticioCondiciones { get; set; }
        public virtual Moneda Moneda { get; set; }
        public virtual TipoFuenteIngreso TipoFuenteIngreso { get; set; }
    }
}
