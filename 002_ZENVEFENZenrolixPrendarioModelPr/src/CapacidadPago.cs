/*
 * Maps the payment-capacity catalog, keyed by a short code, along with the risk categories and
 * clients that refer to that code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.CapacidadPago")]
    public partial class CapacidadPago
    {
        public CapacidadPago()
        {
            this.CategoriaRiesgo = new HashSet<CategoriaRiesgo>();
            this.Cliente = new HashSet<Cliente>();
        }

        /// <summary>
        /// A string key of at most 5 characters, the same length as the IdCapacidadPago fields in
        /// CategoriaRiesgo and Cliente.
        /// </summary>
        [Key]
        [StringLength(5)]
        public string IdCapacidadPago { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<CategoriaRiesgo> CategoriaRiesgo { get; set; }
        public virtual ICollection<Cliente> Cliente { get; set; }
    }
}
