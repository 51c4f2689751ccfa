namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.SensibilizacionOperacion")]
    public partial class SensibilizacionOperacion
    {
        /// <summary>
        /// Only text columns are mapped; a row is named by its process, identification and operation.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string so_proceso { get; set; }

        [Key]
        [Column(Order = 1)]
        public string so_identificacion { get; set; }

        [Key]
        [Column(Order = 2)]
        public string so_id_operacion { get; set; }
        public string so_producto { get; set; }
        public string so_estado { get; set; }
    }
}
