/*
 * Maps a Prendario.DatosAprobacion row: the Decision, Motivo, Recomendacion and Excepciones chosen
 * for a Solicitud, plus a recommended limit, conclusion texts and up to four signing users.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.DatosAprobacion")]
    public partial class DatosAprobacion
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDatosAprobacion { get; set; }
        /// <summary>
        /// Even IdSolicitud is nullable, so a row can exist without a Solicitud.
        /// </summary>
        public Nullable<int> IdSolicitud { get; set; }
        public Nullable<int> IdDecision { get; set; }
        public Nullable<int> IdMotivo { get; set; }
        public Nullable<int> IdRecomendacion { get; set; }
        public Nullable<int> IdExcepcion { get; set; }
        /// <summary>
        /// Excepcion2 has no navigation property here, so it is a bare number that loading the row
        /// does not resolve.
        /// </summary>
        public Nullable<int> Excepcion2 { get; set; }
        public Nullable<bool> TieneExcepciones { get; set; }
        public Nullable<decimal> LimiteRecomendado { get; set; }
        /// <summary>
        /// A plain int: reads 0 when never set.
        /// </summary>
        public int TipoAprobacionCaso { get; set; }
        public string ConclusionJustificacion { get; set; }
        public string ConclusionRecomendacion { get; set; }
        public string UsuarioFirma1 { get; set; }
        public string UsuarioFirma2 { get; set; }
        public string UsuarioFirma3 { get; set; }
        public string UsuarioFirma4 { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual Decision Decision { get; set; }
        public virtual Motivo Motivo { get; set; }
        public virtual Recomendacion Recomendacion { get; set; }
        public virtual Excepciones Excepciones { get; set; }
    }
}
