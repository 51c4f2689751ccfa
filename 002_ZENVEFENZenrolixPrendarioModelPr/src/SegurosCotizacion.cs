/*
 * Maps Cotizacion.SegurosCotizacion: an amount, a previous amount and an optional AgenteSeguro for
 * one RubroSeguro within one Cotizacion.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cotizacion.SegurosCotizacion")]
    public partial class SegurosCotizacion
    {
        /// <summary>
        /// One amount per insurance line of a quote: the key is quote id plus line id.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCotizacion { get; set; }

        /// <summary>
        /// Second part of the composite key; with Order 0 on IdCotizacion, lookups by key take the
        /// quote id first, then this one.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdRubroSeguro { get; set; }
        /// <summary>
        /// Nullable, so a row may have no agent, and the AgenteSeguro navigation then stays null.
        /// </summary>
        public Nullable<int> IdAgenteSeguro { get; set; }
        public Nullable<decimal> Monto { get; set; }
        public Nullable<decimal> MontoAnterior { get; set; }

        public virtual Cotizacion Cotizacion { get; set; }
        public virtual RubroSeguro RubroSeguro { get; set; }
        public virtual AgenteSeguro AgenteSeguro { get; set; }
    }
}
