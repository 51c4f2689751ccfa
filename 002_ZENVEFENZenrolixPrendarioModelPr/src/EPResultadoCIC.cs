namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.EPResultadoCIC")]
    public partial class EPResultadoCIC
    {
        /// <summary>
        /// Only text columns are mapped; a result is named by its incident, table and record key.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string rc_incidente { get; set; }

        [Key]
        [Column(Order = 1)]
        public string rc_tabla { get; set; }

        [Key]
        [Column(Order = 2)]
        public string rc_llave_registro { get; set; }
        public string rc_solicitud { get; set; }
        public string rc_proceso { get; set; }
        public string rc_identificacion { get; set; }
        public string rc_resultado { get; set; }
    }
}
