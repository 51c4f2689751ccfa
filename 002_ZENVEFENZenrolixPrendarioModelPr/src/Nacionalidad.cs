/*
 * Nationality catalog in Catalogos.Nacionalidad, holding a country name, an abbreviation of at
 * most three characters and a description.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.Nacionalidad")]
    public class Nacionalidad
    {
        public Nacionalidad()
        {
            this.Cliente = new HashSet<Cliente>();
            Cliente1 = new HashSet<Cliente>();
        }
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdNacionalidad { get; set; }
    
        [StringLength(50)]
        public string Pais { get; set; }
    
        [StringLength(3)]
        public string Abreviatura { get; set; }
    
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        /// <summary>
        /// The two separate Cliente collections mean Cliente refers to this entity through two
        /// distinct relationships. Each collection holds the clients of one of them, and the
        /// constructor starts both empty.
        /// </summary>
        public virtual ICollection<Cliente> Cliente { get; set; }
        public virtual ICollection<Cliente> Cliente1 { get; set; }
    }
}
