/*
 * Catalog entity for the Catalogos.Morosidad table. It is keyed by a short text code and linked to
 * CategoriaRiesgo and Cliente rows through two navigation collections.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.Morosidad")]
    public class Morosidad
    {
        /// <summary>
        /// Starts both collections empty, so a new instance can be added to without null checks.
        /// </summary>
        public Morosidad()
        {
            this.CategoriaRiesgo = new HashSet<CategoriaRiesgo>();
            this.Cliente = new HashSet<Cliente>();
        }
        [Key]
        [StringLength(5)]
        public string IdMorosidad { get; set; }
    
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<CategoriaRiesgo> CategoriaRiesgo { get; set; }
        public virtual ICollection<Cliente> Cliente { get; set; }
    }
}
