namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.Profesion")]
    public partial class Profesion
    {
        public Profesion()
        {
            this.Cliente = new HashSet<Cliente>();
        }

        /// <summary>
        /// Up to five characters, like Cliente.IdProfesion; the maintenance module numbers new rows as
        /// text.
        /// </summary>
        [Key]
        [StringLength(5)]
        public string IdProfesion { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<Cliente> Cliente { get; set; }
    }
}
