/*
 * Maps Catalogos.RubroSeguro: one insurance line under an Aseguradora and a TipoRubroSeguro, with
 * a required Default flag. It is the parent of four collections, among them SegurosCotizacion,
 * whose key includes this id.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.RubroSeguro")]
    public partial class RubroSeguro
    {
        public RubroSeguro()
        {
            // All four collections start empty so related rows can be added to a new instance
            // without null checks.
            this.BeneficiarioSeguro = new HashSet<BeneficiarioSeguro>();
            this.ParamCalculoSeguro = new HashSet<ParamCalculoSeguro>();
            this.SegurosCotizacion = new HashSet<SegurosCotizacion>();
            this.SegurosCotizacionDesglose = new HashSet<SegurosCotizacionDesglose>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdRubroSeguro { get; set; }
        public int IdAseguradora { get; set; }
        public int IdTipoRubroSeguro { get; set; }
        public string Rubro { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// A required bool, so it is false unless set, unlike the nullable Estado.
        /// </summary>
        public bool Default { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual Aseguradora Aseguradora { get; set; }
        public virtual TipoRubroSeguro TipoRubroSeguro { get; set; }
        public virtual ICollection<BeneficiarioSeguro> BeneficiarioSeguro { get; set; }
        public virtual ICollection<ParamCalculoSeguro> ParamCalculoSeguro { get; set; }
        public virtual ICollection<SegurosCotizacion> SegurosCotizacion { get; set; }
        public virtual ICollection<SegurosCotizacionDesglose> SegurosCotizacionDesglose { get; set; }
    }
}
