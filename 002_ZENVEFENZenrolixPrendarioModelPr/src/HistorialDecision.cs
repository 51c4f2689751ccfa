/*
 * Maps Global.HistorialDecision: each row records, for one Etapas row, an optional decision,
 * reason and request, plus the signing user as text.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Global.HistorialDecision")]
    public partial class HistorialDecision
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdHistorialDecision { get; set; }
        public Nullable<int> IdSolicitud { get; set; }
        /// <summary>
        /// Required, unlike the other ids here, so every entry names a stage.
        /// </summary>
        public int IdEtapa { get; set; }
        public Nullable<int> IdDecision { get; set; }
        public Nullable<int> IdMotivo { get; set; }
        /// <summary>
        /// Plain text; no navigation ties it to a user entity.
        /// </summary>
        public string UsuarioFirma { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual Etapas Etapas { get; set; }
        public virtual Decision Decision { get; set; }
        public virtual Motivo Motivo { get; set; }
    }
}
