/*
 * Maps a Cotizacion.EjecutivoCotizacion row: the name, codes and contact data of an executive,
 * plus the EjecutivoAgencia name and email, for one Cotizacion. The Cotizacion reaches it through
 * its EjecutivoCotizacion reference.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cotizacion.EjecutivoCotizacion")]
    public partial class EjecutivoCotizacion
    {
        /// <summary>
        /// Shares its key with the quote: at most one row per Cotizacion.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCotizacion { get; set; }
        /// <summary>
        /// All text, with no length limit or required flag set here.
        /// </summary>
        public string NombreEjecutivo { get; set; }
        public string CodOficial { get; set; }
        public string LoginEjecutivo { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
        public string EjecutivoAgenciaNombre { get; set; }
        public string EjecutivoAgenciaEmail { get; set; }

        public virtual Cotizacion Cotizacion { get; set; }
    }
}
