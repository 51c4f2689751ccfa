/*
 * Socio-economic level catalog in Catalogos.NivelSocioEconomico, shaped like NivelEducacion:
 * caller-assigned int key, description and nullable status.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.NivelSocioEconomico")]
    public class NivelSocioEconomico
    {
        public NivelSocioEconomico()
        {
            this.Cliente = new HashSet<Cliente>();
        }
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdNivelSocioEconomico { get; set; }
    
        [StringLength(50)]
        public string Descripcion { get; set; }
        /// <summary>
        /// Nullable, so a row can hold true, false or no value, and reads must handle null.
        /// </summary>
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<Cliente> Cliente { get; set; }
    }
}
