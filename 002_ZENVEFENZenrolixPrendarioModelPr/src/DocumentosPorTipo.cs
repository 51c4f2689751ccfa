/*
 * Maps a Prendario.DocumentosPorTipo row that pairs a Documentos entry with a TipoCliente.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.DocumentosPorTipo")]
    public partial class DocumentosPorTipo
    {
        /// <summary>
        /// One row per document and client type.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDocumento { get; set; }

        /// <summary>
        /// The column order makes Find take the document id first: Find(4, 2) gets document 4 for
        /// client type 2. The caller assigns both ids.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoCliente { get; set; }

        public virtual Documentos Documentos { get; set; }
        public virtual TipoCliente TipoCliente { get; set; }
    }
}
