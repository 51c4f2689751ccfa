namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Global.TelefonoCliente")]
    public partial class TelefonoCliente
    {
        /// <summary>
        /// Key part 0. IdCliente is part 1, and Find takes the values in that order.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTelefono { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCliente { get; set; }

        /// <summary>
        /// Up to 3 characters. It links the row to TipoTelefono, whose navigation is null when this
        /// is null.
        /// </summary>
        [StringLength(3)]
        public string IdTipoTelefono { get; set; }

        /// <summary>
        /// Nullable order number, with no uniqueness enforced here.
        /// </summary>
        public int? Secuencial { get; set; }

        [StringLength(10)]
        public string CodigoArea { get; set; }

        /// <summary>
        /// Area code, number and extension are text, so leading zeros and symbols are kept.
        /// </summary>
        [StringLength(50)]
        public string Telefono { get; set; }

        [StringLength(10)]
        public string Extension { get; set; }

        public virtual TipoTelefono TipoTelefono { get; set; }

        public virtual Cliente Cliente { get; set; }
    }
}
