/*
 * Maps a Catalogos.Decision catalogue entry: a caller-assigned id and its Descripcion, with the
 * DecisionPorEtapa rows that refer to it.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.Decision")]
    public partial class Decision
    {
        /// <summary>
        /// Starts the collection empty, so a new Decision can take rows with no null check.
        /// </summary>
        public Decision()
        {
            this.DecisionPorEtapa = new HashSet<DecisionPorEtapa>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDecision { get; set; }
        public string Descripcion { get; set; }

        public virtual ICollection<DecisionPorEtapa> DecisionPorEtapa { get; set; }
    }
}
