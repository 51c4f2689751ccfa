/*
 * Flat catalog of rejection motives in Catalogos.MotivoRechazo, with no navigation properties.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.MotivoRechazo")]
    public class MotivoRechazo
    {
        /// <summary>
        /// Caller-assigned key: the database does not generate it, so code must set a unique value.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdRechazo { get; set; }
    
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    }
}
