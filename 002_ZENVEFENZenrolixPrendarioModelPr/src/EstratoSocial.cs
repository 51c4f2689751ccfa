/*
 * Maps Catalogos.EstratoSocial: a text-keyed row holding a lower and an upper decimal bound,
 * either of which may be null.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.EstratoSocial")]
    public partial class EstratoSocial
    {
        [Key]
        public string IdEstratoSocial { get; set; }
        public Nullable<decimal> LimiteInferior { get; set; }
        public Nullable<decimal> LimiteSuperior { get; set; }
    }
}
