namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Prendario.SituacionActual")]
    public partial class SituacionActual
    {
        /// <summary>
        /// Single-column key that the database does not generate. The caller must assign a unique
        /// value before adding the row.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdSituacionActual { get; set; }

        /// <summary>
        /// Nullable: when null, the Solicitud navigation stays empty.
        /// </summary>
        public int? IdSolicitud { get; set; }

        public int? IdCliente { get; set; }

        public int? Incidente { get; set; }

        [StringLength(48)]
        public string Proceso { get; set; }

        [StringLength(30)]
        public string Identificacion { get; set; }

        /// <summary>
        /// Three states: true, false, or null when not recorded.
        /// </summary>
        public bool? EsDeudor { get; set; }

        /// <summary>
        /// Holds exactly one character at most.
        /// </summary>
        [StringLength(1)]
        public string Estado { get; set; }

        [StringLength(30)]
        public string IdOperacion { get; set; }

        [StringLength(50)]
        public string Moneda { get; set; }

        /// <summary>
        /// Date kept as text of up to 15 characters. FecInicio allows only 10, and
        /// SituacionHistorica.FecVencimiento also allows only 10.
        /// </summary>
        [StringLength(15)]
        public string FecVencimiento { get; set; }

        [StringLength(50)]
        public string TipoOperacion { get; set; }

        [StringLength(50)]
        public string Condicion { get; set; }

        [StringLength(50)]
        public string EstadoOperacion { get; set; }

        public int? DiasAtraso { get; set; }

        [StringLength(50)]
        public string EntidadAcreedora { get; set; }

        /// <summary>
        /// Saldo, CuotasEquivalente and MontoOriginal are strings of up to 20 characters. Sums or
        /// comparisons need parsing first.
        /// </summary>
        [StringLength(20)]
        public string Saldo { get; set; }

        [StringLength(20)]
        public string CuotasEquivalente { get; set; }

        [StringLength(20)]
        public string MontoOriginal { get; set; }

        [StringLength(10)]
        public string FecInicio { get; set; }

        [StringLength(50)]
        public string MontoNoDesembolsado { get; set; }

        public int? Cancela { get; set; }

        /// <summary>
        /// Nullable decimal. Null means no value, not zero.
        /// </summary>
        public decimal? CuotaPrincipal { get; set; }

        public decimal? CuotaIntereses { get; set; }

        [StringLength(50)]
        public string TipoTasa { get; set; }

        public decimal? TasaNominal { get; set; }

        public decimal? DTI_MiniEndeudamiento { get; set; }

        /// <summary>
        /// Virtual navigations. They load lazily through the matching nullable IdCliente and
        /// IdSolicitud.
        /// </summary>
        public virtual Cliente Cliente { get; set; }

        public virtual Solicitud Solicitud { get; set; }
    }
}
