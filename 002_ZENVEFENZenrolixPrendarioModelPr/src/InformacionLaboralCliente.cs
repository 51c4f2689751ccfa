/*
 * Maps Global.InformacionLaboralCliente: employment rows of a Cliente, each linked to a required
 * employer type, an optional income-source code and an optional position code.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Global.InformacionLaboralCliente")]
    public partial class InformacionLaboralCliente
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdInfoLaboral { get; set; }
        /// <summary>
        /// Not part of the key, so one client can have many rows; EsEmpleoActual is a required flag
        /// on each.
        /// </summary>
        public int IdCliente { get; set; }

        /// <summary>
        /// Capped at five characters, the same cap IngresoRequerido puts on its IdFuenteIngreso.
        /// </summary>
        [StringLength(5)]
        public string IdFuenteIngreso { get; set; }
        public int IdTipoEmpleador { get; set; }
        public string IdPuestoActual { get; set; }
        public string NombreEmpresa { get; set; }
        public string ActividadEmpresa { get; set; }
        public string CedulaJuridica { get; set; }
        public string CodContador { get; set; }
        public string CodEmpPlanilla { get; set; }
        public string DesEmpPlanilla { get; set; }
        public Nullable<DateTime> FeIngreso { get; set; }
        public bool EsEmpleoActual { get; set; }
        /// <summary>
        /// Nullable, unlike EsEmpleoActual, so it has three states: true, false and unset.
        /// </summary>
        public Nullable<bool> Valido { get; set; }
        public Nullable<int> Secuencial { get; set; }

        public virtual Cliente Cliente { get; set; }
        public virtual TipoFuenteIngreso TipoFuenteIngreso { get; set; }
        public virtual TipoEmpleador TipoEmpleador { get; set; }
        public virtual PuestoActual PuestoActual { get; set; }
    }
}
