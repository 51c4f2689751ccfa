namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.DecisionPorEtapa")]
    public partial class DecisionPorEtapa
    {
        /// <summary>
        /// No code reads a key of this table, so it gets an id of its own.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDecisionPorEtapa { get; set; }
        public int IdDecision { get; set; }
        public string Proceso { get; set; }
        public string Etapa { get; set; }
        public string GrupoIn { get; set; }
        public string GrupoNotIn { get; set; }
        public Nullable<decimal> MontoMin { get; set; }
        public Nullable<decimal> MontoMax { get; set; }

        public virtual Decision Decision { get; set; }
    }
}
