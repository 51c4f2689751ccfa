namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Catalogos.TipoDireccion")]
    public partial class TipoDireccion
    {
        /// <summary>
        /// Initializes the collection so children can be added at once.
        /// </summary>
        public TipoDireccion()
        {
            this.DireccionCliente = new HashSet<DireccionCliente>();
        }

        /// <summary>
        /// String key of at most 3 characters, supplied by the caller.
        /// </summary>
        [Key]
        [StringLength(3)]
        public string IdTipoDireccion { get; set; }

        [StringLength(50)]
        public string Descripcion { get; set; }

        /// <summary>
        /// Nullable status flag.
        /// </summary>
        public bool? Estado { get; set; }

        public virtual ICollection<DireccionCliente> DireccionCliente { get; set; }
    }
}
