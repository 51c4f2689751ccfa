/*
 * Maps each row of the Prendario.SensibilizacionResumen table to an Entity Framework entity. The
 * key is made of six columns. The properties holding the values are nullable doubles: one "cuota"
 * and one "endeuda" figure for each of the columns named normal, leve, moderado and severo. The
 * class has no navigation properties, so related rows are found only by matching sr_solicitud or
 * sr_idcliente in queries.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Prendario.SensibilizacionResumen")]
    public partial class SensibilizacionResumen
    {
        /// <summary>
        /// First of six key parts, ordered 0 to 5 by the Column attributes. DbSet.Find must get the
        /// values in this order: incidente, solicitud, proceso, idcliente, identificacion,
        /// co_moneda. DatabaseGeneratedOption.None means the caller supplies the value.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int sr_incidente { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int sr_solicitud { get; set; }

        /// <summary>
        /// String key part capped at 30 characters. Entity Framework validation rejects a longer
        /// value when SaveChanges is called.
        /// </summary>
        [Key]
        [Column(Order = 2)]
        [StringLength(30)]
        public string sr_proceso { get; set; }

        [Key]
        [Column(Order = 3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int sr_idcliente { get; set; }

        [Key]
        [Column(Order = 4)]
        [StringLength(30)]
        public string sr_identificacion { get; set; }

        /// <summary>
        /// Null here means no figure is stored for this column. It is not zero.
        /// </summary>
        public double? sr_cuota_esc_normal { get; set; }

        public double? sr_cuota_esc_leve { get; set; }

        public double? sr_cuota_esc_moderado { get; set; }

        public double? sr_cuota_esc_severo { get; set; }

        /// <summary>
        /// Its key position comes from Order = 5, not from where it is declared. This is why it is
        /// the last value passed to Find.
        /// </summary>
        [Key]
        [Column(Order = 5)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int sr_co_moneda { get; set; }

        public double? sr_endeuda_esc_normal { get; set; }

        public double? sr_endeuda_esc_leve { get; set; }

        public double? sr_endeuda_esc_moderado { get; set; }

        public double? sr_endeuda_esc_severo { get; set; }
    }
}
