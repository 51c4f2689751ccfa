/*
 * Maps Catalogos.Provincia, the parent of the Canton rows held in its collection.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.Provincia")]
    public partial class Provincia
    {
        public Provincia()
        {
            // Starts empty so Canton rows can be added without a null check.
            this.Canton = new HashSet<Canton>();
        }

        /// <summary>
        /// The id is assigned by the caller, not the database.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdProvincia { get; set; }
        public string Descripcion { get; set; }

        public virtual ICollection<Canton> Canton { get; set; }
    }
}
