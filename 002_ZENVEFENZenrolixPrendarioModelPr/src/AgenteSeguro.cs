/*
 * Maps one insurance agent row, with its contact data, to an optional insurer and to the
 * quote-insurance rows that use the agent. The constructor creates that set empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.AgenteSeguro")]
    public partial class AgenteSeguro
    {
        public AgenteSeguro()
        {
            this.SegurosCotizacion = new HashSet<SegurosCotizacion>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdAgenteSeguro { get; set; }
        /// <summary>
        /// Nullable, so an agent can be stored with no insurer, and the Aseguradora reference is
        /// then null as well.
        /// </summary>
        public Nullable<int> IdAseguradora { get; set; }
        [StringLength(100)]
        public string NombreCompleto { get; set; }
        /// <summary>
        /// Only the length is checked here, at most 50 characters, and nothing in this class checks
        /// the address format.
        /// </summary>
        [StringLength(50)]
        public string Email { get; set; }
        [StringLength(50)]
        public string Telefono { get; set; }
        [StringLength(400)]
        public string Direccion { get; set; }
        [StringLength(50)]
        public string NumLicencia { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual Aseguradora Aseguradora { get; set; }
        public virtual ICollection<SegurosCotizacion> SegurosCotizacion { get; set; }
    }
}
