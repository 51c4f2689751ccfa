namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.PeriodoCredito")]
    public partial class PeriodoCredito
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdPeriodoCredito { get; set; }
        public Nullable<int> Meses { get; set; }

        /// <summary>
        /// A number, not a flag: the code selects the active rows with Estado == 1.
        /// </summary>
        public int Estado { get; set; }
    }
}
