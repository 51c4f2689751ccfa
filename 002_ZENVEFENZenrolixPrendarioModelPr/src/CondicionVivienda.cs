/*
 * Maps the housing-condition catalog and the clients that point at each entry, and that set starts
 * empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.CondicionVivienda")]
    public partial class CondicionVivienda
    {
        public CondicionVivienda()
        {
            this.Cliente = new HashSet<Cliente>();
        }

        /// <summary>
        /// An int key set by the application, of the same type as the nullable
        /// Cliente.IdCondicionVivienda.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCondicionVivienda { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<Cliente> Cliente { get; set; }
    }
}
