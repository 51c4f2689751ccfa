/*
 * Maps the campaign catalog and the quotes and credit-program conditions tied to each campaign.
 * Both sets are created empty on construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.Campanna")]
    public partial class Campanna
    {
        public Campanna()
        {
            this.Cotizacion = new HashSet<Cotizacion>();
            this.ProgramaCrediticioCondiciones = new HashSet<ProgramaCrediticioCondiciones>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCampanna { get; set; }
        [StringLength(100)]
        public string Descripcion { get; set; }
        /// <summary>
        /// Nullable, so readers must handle null apart from true and false.
        /// </summary>
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<Cotizacion> Cotizacion { get; set; }
        public virtual ICollection<ProgramaCrediticioCondiciones> ProgramaCrediticioCondiciones { get; set; }
    }
}
