namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Prendario.SituacionHistorica")]
    public partial class SituacionHistorica
    {
        /// <summary>
        /// The caller assigns this key. Each new row needs a distinct value.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdSituacionHistorica { get; set; }

        /// <summary>
        /// Nullable links to the request and client. A row with nulls has no parent navigation.
        /// </summary>
        public int? IdSolicitud { get; set; }

        public int? IdCliente { get; set; }

        public int? Incidente { get; set; }

        [StringLength(48)]
        public string Proceso { get; set; }

        [StringLength(30)]
        public string Identificacion { get; set; }

        public bool? EsDeudor { get; set; }

        [StringLength(1)]
        public string Estado { get; set; }

        [StringLength(30)]
        public string IdOperacion { get; set; }

        /// <summary>
        /// Allows 10 characters, compared with 15 for the same column in SituacionActual.
        /// </summary>
        [StringLength(10)]
        public string FecVencimiento { get; set; }

        [StringLength(100)]
        public string EstadoOperacion { get; set; }

        [StringLength(100)]
        public string MotivoLiquidacion { get; set; }

        /// <summary>
        /// AtrasoMaximo and AtrasoMedio are text of up to 50 characters, not integers.
        /// </summary>
        [StringLength(50)]
        public string AtrasoMaximo { get; set; }

        [StringLength(50)]
        public string AtrasoMedio { get; set; }

        [StringLength(100)]
        public string CategoriaOperacion { get; set; }

        [StringLength(30)]
        public string PeriodoReportado { get; set; }

        /// <summary>
        /// Nullable int: null means not reported.
        /// </summary>
        public int? MesesReportados { get; set; }

        [StringLength(50)]
        public string EntidadAcreedora { get; set; }

        [StringLength(50)]
        public string Ponderador { get; set; }

        /// <summary>
        /// Virtual for lazy loading of the owning client and request.
        /// </summary>
        public virtual Cliente Cliente { get; set; }

        public virtual Solicitud Solicitud { get; set; }
    }
}
