/*
 * Maps the catalog of formalization conditions and the per-request rows that apply each condition.
 * Those rows start in an empty set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.CondicionesFormalizacion")]
    public partial class CondicionesFormalizacion
    {
        public CondicionesFormalizacion()
        {
            this.CondicionesFormalizacionSolicitud = new HashSet<CondicionesFormalizacionSolicitud>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCondicionesFormalizacion { get; set; }
        /// <summary>
        /// This has no StringLength, unlike the other descriptions here, so this class sets no
        /// length limit on it.
        /// </summary>
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<CondicionesFormalizacionSolicitud> CondicionesFormalizacionSolicitud { get; set; }
    }
}
