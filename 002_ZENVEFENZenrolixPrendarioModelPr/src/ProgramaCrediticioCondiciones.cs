/*
 * Maps Cotizacion.ProgramaCrediticioCondiciones: one condition set of a ProgramaCrediticio, fixed
 * by required ids for Campanna, Moneda, TipoVehiculo, AnnoVehiculo and TipoGracia, with nullable
 * percentages and terms. Its rate rows and required-income rows hang off it as two collections.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cotizacion.ProgramaCrediticioCondiciones")]
    public partial class ProgramaCrediticioCondiciones
    {
        public ProgramaCrediticioCondiciones()
        {
            // Both collections start empty, so rate and income rows can be added to a new instance
            // without a null check.
            this.ProgramaCrediticioCondicionesTasa = new HashSet<ProgramaCrediticioCondicionesTasa>();
            this.IngresoRequerido = new HashSet<IngresoRequerido>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdProgramaCrediticioCondiciones { get; set; }
        /// <summary>
        /// The six ids here are non-nullable ints, so a row cannot leave any of them unset; a
        /// forgotten one is saved as 0.
        /// </summary>
        public int IdProgramaCrediticio { get; set; }
        public int IdCampanna { get; set; }
        public int IdMoneda { get; set; }
        public int IdTipoVehiculo { get; set; }
        public int IdAnnoVehiculo { get; set; }
        public int IdTipoGracia { get; set; }
        public Nullable<decimal> PorcComision { get; set; }
        public Nullable<decimal> PorcPrimaMinima { get; set; }
        public Nullable<decimal> PorcIngresoMinReq { get; set; }
        public Nullable<int> PeriodoMesesCredito { get; set; }
        public Nullable<int> PeriodoMesesGracia { get; set; }
        public string Promocion { get; set; }
        /// <summary>
        /// These nullable bools have a third state, null, distinct from false; in C# an if test
        /// needs == true or .Value on them.
        /// </summary>
        public Nullable<bool> EsColaborador { get; set; }
        public Nullable<bool> AplicaCompraTasa { get; set; }
        public Nullable<decimal> PorcCompraTasa { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ProgramaCrediticio ProgramaCrediticio { get; set; }
        public virtual Campanna Campanna { get; set; }
        public virtual Moneda Moneda { get; set; }
        public virtual TipoVehiculo TipoVehiculo { get; set; }
        public virtual AnnoVehiculo AnnoVehiculo { get; set; }
        public virtual TipoGracia TipoGracia { get; set; }
        public virtual ICollection<ProgramaCrediticioCondicionesTasa> ProgramaCrediticioCondicionesTasa { get; set; }
        public virtual ICollection<IngresoRequerido> IngresoRequerido { get; set; }
    }
}
