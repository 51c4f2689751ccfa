/*
 * Catalog entity for Catalogos.Motivo: a described motive, typed by TipoMotivo, that approval
 * data, decision history and request motives refer to through three collections the constructor
 * starts empty.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.Motivo")]
    public class Motivo
    {
        public Motivo()
        {
            this.DatosAprobacion = new HashSet<DatosAprobacion>();
            this.HistorialDecision = new HashSet<HistorialDecision>();
            this.MotivoSolicitud = new HashSet<MotivoSolicitud>();
        }
        /// <summary>
        /// The caller supplies this key and the database does not generate it, so IdMotivo must be
        /// set before a new Motivo is saved.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdMotivo { get; set; }
        public Nullable<int> IdTipoMotivo { get; set; }
    
        [StringLength(250)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<DatosAprobacion> DatosAprobacion { get; set; }
        public virtual ICollection<HistorialDecision> HistorialDecision { get; set; }
        public virtual TipoMotivo TipoMotivo { get; set; }
        public virtual ICollection<MotivoSolicitud> MotivoSolicitud { get; set; }
    }
}
