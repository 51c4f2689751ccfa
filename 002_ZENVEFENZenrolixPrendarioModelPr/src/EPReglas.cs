namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.EPReglas")]
    public partial class EPReglas
    {
        /// <summary>
        /// Only text columns are mapped; a rule is named by its process and variable code.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string re_proceso { get; set; }

        [Key]
        [Column(Order = 1)]
        public string re_codvariable { get; set; }
        public string re_descripcion { get; set; }
        public string re_operador { get; set; }
        public string re_valor_eval { get; set; }
        public string re_tipo_valor { get; set; }
        public string re_mensaje { get; set; }
    }
}
