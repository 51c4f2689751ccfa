/*
 * Maps the vehicle-year catalog and the quotes and credit-program conditions that point at each
 * entry. Both sets start empty in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.AnnoVehiculo")]
    public partial class AnnoVehiculo
    {
        public AnnoVehiculo()
        {
            this.Cotizacion = new HashSet<Cotizacion>();
            this.ProgramaCrediticioCondiciones = new HashSet<ProgramaCrediticioCondiciones>();
        }

        /// <summary>
        /// The application assigns this key, not the database, so every insert needs an explicit
        /// unique value.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdAnnoVehiculo { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<Cotizacion> Cotizacion { get; set; }
        public virtual ICollection<ProgramaCrediticioCondiciones> ProgramaCrediticioCondiciones { get; set; }
    }
}
