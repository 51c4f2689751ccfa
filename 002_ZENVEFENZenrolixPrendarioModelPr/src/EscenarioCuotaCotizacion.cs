namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cotizacion.EscenarioCuotaCotizacion")]
    public partial class EscenarioCuotaCotizacion
    {
        /// <summary>
        /// Shares its key with the quote: at most one row per Cotizacion.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCotizacion { get; set; }

        public virtual Cotizacion Cotizacion { get; set; }
    }
}
