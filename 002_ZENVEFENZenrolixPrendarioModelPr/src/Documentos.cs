namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.Documentos")]
    public partial class Documentos
    {
        public Documentos()
        {
            this.DocumentosPorTipo = new HashSet<DocumentosPorTipo>();
        }

        /// <summary>
        /// No code reads a key of this table, so it gets an id of its own.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDocumento { get; set; }
        public string Descripcion { get; set; }

        public virtual ICollection<DocumentosPorTipo> DocumentosPorTipo { get; set; }
    }
}
