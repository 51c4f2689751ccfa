namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.DevaluacionEsperada")]
    public partial class DevaluacionEsperada
    {
        /// <summary>
        /// The process code is the only mapped column, so it is the key.
        /// </summary>
        [Key]
        public string de_proceso { get; set; }
    }
}
