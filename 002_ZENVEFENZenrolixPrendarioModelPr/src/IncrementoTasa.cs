namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.IncrementoTasa")]
    public partial class IncrementoTasa
    {
        /// <summary>
        /// Only text columns are mapped; a row is named by its process and rate code.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string de_proceso { get; set; }

        [Key]
        [Column(Order = 1)]
        public string it_co_tasa { get; set; }
    }
}
