namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Global.Solicitante")]
    public partial class Solicitante
    {
        /// <summary>
        /// Key order is IdSolicitud, IdCliente, IdTipoSolicitante. Find expects the values in that
        /// order.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdSolicitud { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCliente { get; set; }

        [Key]
        [Column(Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoSolicitante { get; set; }

        /// <summary>
        /// Nullable flag: null is a third state, distinct from false.
        /// </summary>
        public bool? EsPrincipal { get; set; }

        public virtual TipoSolicitante TipoSolicitante { get; set; }

        public virtual Cliente Cliente { get; set; }

        public virtual Solicitud Solicitud { get; set; }
    }
}
