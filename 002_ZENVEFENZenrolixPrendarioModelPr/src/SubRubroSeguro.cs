namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Catalogos.SubRubroSeguro")]
    public partial class SubRubroSeguro
    {
        /// <summary>
        /// Makes both collections non-null, so callers can add children to a new instance directly.
        /// </summary>
        public SubRubroSeguro()
        {
            this.ParamCalculoSeguro = new HashSet<ParamCalculoSeguro>();
            this.SegurosCotizacionDesglose = new HashSet<SegurosCotizacionDesglose>();
        }

        /// <summary>
        /// String key of at most 5 characters. The caller supplies it, and a longer code fails
        /// validation.
        /// </summary>
        [Key]
        [StringLength(5)]
        public string IdSubRubroSeguro { get; set; }

        [StringLength(50)]
        public string Descripcion { get; set; }

        /// <summary>
        /// Nullable status flag.
        /// </summary>
        public bool? Estado { get; set; }

        public virtual ICollection<ParamCalculoSeguro> ParamCalculoSeguro { get; set; }

        public virtual ICollection<SegurosCotizacionDesglose> SegurosCotizacionDesglose { get; set; }
    }
}
