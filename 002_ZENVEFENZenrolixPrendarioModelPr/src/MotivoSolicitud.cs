/*
 * Records a motive attached to a Solicitud in Global.MotivoSolicitud. It holds a comment, the
 * source and target stage and user, and a registration time, with links to Motivo and Solicitud.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Global.MotivoSolicitud")]
    public class MotivoSolicitud
    {
        /// <summary>
        /// Composite key of two caller-supplied ints; Column Order 0 and 1 fix their position in
        /// the key, which is needed when more than one property carries Key.
        /// </summary>
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdMotivoSolicitud { get; set; }
    
        [Key]
        [Column(Order=1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdMotivoSolicitudSec { get; set; }
        public Nullable<int> IdSolicitud { get; set; }
        public Nullable<int> IdMotivo { get; set; }
    
        [StringLength(2000)]
        public string Comentario { get; set; }
    
        [StringLength(50)]
        public string EtapaOrigen { get; set; }
    
        [StringLength(50)]
        public string EtapaDestino { get; set; }
    
        [StringLength(50)]
        public string UsuarioOrigen { get; set; }
    
        [StringLength(50)]
        public string UsuarioDestino { get; set; }
        public Nullable<System.DateTime> FeRegistro { get; set; }
        /// <summary>
        /// An int here, unlike the bool Estado of the catalog entities.
        /// </summary>
        public Nullable<int> Estado { get; set; }
    
        public virtual Motivo Motivo { get; set; }
        public virtual Solicitud Solicitud { get; set; }
    }
}
