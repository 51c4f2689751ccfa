namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Catalogos.TipoCliente")]
    public partial class TipoCliente
    {
        /// <summary>
        /// Initializes the collection so children can be added before the row is saved.
        /// </summary>
        public TipoCliente()
        {
            this.DocumentosPorTipo = new HashSet<DocumentosPorTipo>();
        }

        /// <summary>
        /// The caller supplies the key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoCliente { get; set; }

        [StringLength(100)]
        public string Descripcion { get; set; }

        /// <summary>
        /// Nullable status flag.
        /// </summary>
        public bool? Estado { get; set; }

        public virtual ICollection<DocumentosPorTipo> DocumentosPorTipo { get; set; }
    }
}
