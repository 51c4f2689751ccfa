/*
 * Maps Global.InformacionIngresosCliente: at most one row per Cliente, holding income amounts in
 * Col and Dol column pairs plus three text fields.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Global.InformacionIngresosCliente")]
    public partial class InformacionIngresosCliente
    {
        /// <summary>
        /// Shares its key with the client: at most one row per Cliente.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCliente { get; set; }
        /// <summary>
        /// Every amount is nullable and comes as a Col and Dol pair; an unset figure is null, not
        /// zero, and in C# adding null to a decimal? gives null.
        /// </summary>
        public Nullable<decimal> SalarioBrutoCol { get; set; }
        public Nullable<decimal> SalarioBrutoDol { get; set; }
        public Nullable<decimal> SalarioNetoCol { get; set; }
        public Nullable<decimal> SalarioNetoDol { get; set; }
        public Nullable<decimal> VariableBrutoCol { get; set; }
        public Nullable<decimal> VariableBrutoDol { get; set; }
        public Nullable<decimal> VariableNetoCol { get; set; }
        public Nullable<decimal> VariableNetoDol { get; set; }
        public Nullable<decimal> OffShoreNetoCol { get; set; }
        public Nullable<decimal> OffShoreNetoDol { get; set; }
        public Nullable<decimal> OtrosNetoCol { get; set; }
        public Nullable<decimal> OtrosNetoDol { get; set; }
        /// <summary>
        /// Text here, while Catalogos.EstratoSocial is a separate entity; no navigation joins them
        /// in this class.
        /// </summary>
        public string EstratoSocial { get; set; }
        public string Concepto { get; set; }
        public string RubrosModeloSalario { get; set; }

        public virtual Cliente Cliente { get; set; }
    }
}
