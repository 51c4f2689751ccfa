/*
 * Maps the payment-history catalog, keyed by a short code, along with the risk categories and
 * clients that use each code. Both sets start empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.ComportamientoPagoHistorico")]
    public partial class ComportamientoPagoHistorico
    {
        public ComportamientoPagoHistorico()
        {
            this.CategoriaRiesgo = new HashSet<CategoriaRiesgo>();
            this.Cliente = new HashSet<Cliente>();
        }

        /// <summary>
        /// Up to 5 characters, matching IdComportamientoPagoHistorico in Cliente and
        /// CategoriaRiesgo.
        /// </summary>
        [Key]
        [StringLength(5)]
        public string IdComportamientoPagoHistorico { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<CategoriaRiesgo> CategoriaRiesgo { get; set; }
        public virtual ICollection<Cliente> Cliente { get; set; }
    }
}
