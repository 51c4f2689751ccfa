namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Prendario.SensibilizacionSolicitud")]
    public partial class SensibilizacionSolicitud
    {
        /// <summary>
        /// First of two key parts. The second is IdCliente. Find takes them in that order. Both are
        /// assigned by the caller.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdSolicitud { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCliente { get; set; }

        /// <summary>
        /// Nullable, so a row can be saved without an incidente value.
        /// </summary>
        public int? ss_incidente { get; set; }

        [StringLength(30)]
        public string ss_identificacion { get; set; }

        /// <summary>
        /// Non-nullable bool: if it is never set, it is saved as false and never as null.
        /// </summary>
        public bool ss_tipocliente { get; set; }

        [StringLength(20)]
        public string ss_tipocambio { get; set; }

        /// <summary>
        /// Stored as text, not a number. A value longer than 20 characters fails validation on
        /// SaveChanges.
        /// </summary>
        [StringLength(20)]
        public string ss_esc1_cuota { get; set; }

        [StringLength(20)]
        public string ss_esc1_ingresosnetos { get; set; }

        [StringLength(20)]
        public string ss_esc1_cuotaingreso { get; set; }

        [StringLength(20)]
        public string ss_esc1_endeudamiento { get; set; }

        [StringLength(20)]
        public string ss_esc1_tasa { get; set; }

        [StringLength(20)]
        public string ss_esc1_tipocambio_esp { get; set; }

        [StringLength(20)]
        public string ss_esc2_cuota { get; set; }

        [StringLength(20)]
        public string ss_esc2_ingresosnetos { get; set; }

        [StringLength(20)]
        public string ss_esc2_cuotaingreso { get; set; }

        [StringLength(20)]
        public string ss_esc2_endeudamiento { get; set; }

        [StringLength(20)]
        public string ss_esc2_tasa { get; set; }

        [StringLength(20)]
        public string ss_esc2_tipocambio_esp { get; set; }

        [StringLength(20)]
        public string ss_esc3_cuota { get; set; }

        [StringLength(20)]
        public string ss_esc3_ingresosnetos { get; set; }

        [StringLength(20)]
        public string ss_esc3_cuotaingreso { get; set; }

        [StringLength(20)]
        public string ss_esc3_endeudamiento { get; set; }

        [StringLength(20)]
        public string ss_esc3_tasa { get; set; }

        [StringLength(20)]
        public string ss_esc3_tipocambio_esp { get; set; }

        /// <summary>
        /// Allows 50 characters. A Solicitud.Proceso value of up to 48 fits here, but
        /// SensibilizacionResumen.sr_proceso allows only 30.
        /// </summary>
        [StringLength(50)]
        public string ss_proceso { get; set; }

        /// <summary>
        /// Virtual, so Entity Framework proxies can load the related Cliente on first access.
        /// </summary>
        public virtual Cliente Cliente { get; set; }

        public virtual Solicitud Solicitud { get; set; }
    }
}
