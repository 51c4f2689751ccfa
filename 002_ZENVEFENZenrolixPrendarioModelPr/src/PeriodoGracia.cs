namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.PeriodoGracia")]
    public partial class PeriodoGracia
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdPeriodoGracia { get; set; }
        public Nullable<int> Meses { get; set; }

        /// <summary>
        /// A number, not a flag: the code selects the active rows with Estado == 1.
        /// </summary>
        public int Estado { get; set; }
    }
}
