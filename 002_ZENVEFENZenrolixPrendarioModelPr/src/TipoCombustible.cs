namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Catalogos.TipoCombustible")]
    public partial class TipoCombustible
    {
        /// <summary>
        /// Makes Garantia non-null on new instances.
        /// </summary>
        public TipoCombustible()
        {
            this.Garantia = new HashSet<Garantia>();
        }

        /// <summary>
        /// The caller supplies this key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoCombustible { get; set; }

        [StringLength(50)]
        public string Descripcion { get; set; }

        /// <summary>
        /// Nullable status flag with three states.
        /// </summary>
        public bool? Estado { get; set; }

        public virtual ICollection<Garantia> Garantia { get; set; }
    }
}
