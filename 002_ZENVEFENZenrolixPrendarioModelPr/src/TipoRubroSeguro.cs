/*
 * Maps an integer-keyed catalog row with two non-nullable flags, Estado and Requerido, linked to
 * its RubroSeguro rows.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoRubroSeguro")]
    public class TipoRubroSeguro
    {
        public TipoRubroSeguro()
        {
            this.RubroSeguro = new HashSet<RubroSeguro>();
        }
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoRubroSeguro { get; set; }
        /// <summary>
        /// Required rejects a null or empty description during validation and makes the column
        /// non-nullable.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Descripcion { get; set; }
        /// <summary>
        /// Both flags default to false on a new instance.
        /// </summary>
        public bool Estado { get; set; }
        public bool Requerido { get; set; }
    
        public virtual ICollection<RubroSeguro> RubroSeguro { get; set; }
    }
}
