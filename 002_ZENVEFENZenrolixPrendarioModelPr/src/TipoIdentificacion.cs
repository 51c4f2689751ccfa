/*
 * Maps an integer-keyed catalog row with a description and two external code fields, CodCobis and
 * CodBolivar, and links it to the Cliente, Cotizacion and Garantia rows that reference it.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.TipoIdentificacion")]
    public class TipoIdentificacion
    {
        public TipoIdentificacion()
        {
            this.Cliente = new HashSet<Cliente>();
            this.Cotizacion = new HashSet<Cotizacion>();
            this.Garantia = new HashSet<Garantia>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoIdentificacion { get; set; }
        [StringLength(100)]
        public string Descripcion { get; set; }
        /// <summary>
        /// Each code field holds at most ten characters and may be null, since neither is marked
        /// Required.
        /// </summary>
        [StringLength(10)]
        public string CodCobis { get; set; }
        [StringLength(10)]
        public string CodBolivar { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<Cliente> Cliente { get; set; }
        public virtual ICollection<Cotizacion> Cotizacion { get; set; }
        public virtual ICollection<Garantia> Garantia { get; set; }
    }
}
