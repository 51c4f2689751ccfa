/*
 * Maps Catalogos.EstadoCivil: a text key, a description and a nullable Estado, with a collection
 * of the Cliente rows that use it.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.EstadoCivil")]
    public partial class EstadoCivil
    {
        public EstadoCivil()
        {
            // Starts empty so clients can be added to a new instance without a null check.
            this.Cliente = new HashSet<Cliente>();
        }

        [Key]
        [StringLength(3)]
        public string IdEstadoCivil { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<Cliente> Cliente { get; set; }
    }
}
