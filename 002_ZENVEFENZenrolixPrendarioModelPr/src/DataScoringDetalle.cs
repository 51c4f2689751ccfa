/*
 * Maps a Prendario.DataScoringDetalle row: figures for one TOperacion of a Cliente in a Solicitud,
 * keyed by its own caller-assigned id. It shares the IdSolicitud and IdCliente pair with
 * DataScoring, but no key links the two.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.DataScoringDetalle")]
    public partial class DataScoringDetalle
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDataScoringDetalle { get; set; }
        public int IdSolicitud { get; set; }
        public int IdCliente { get; set; }
        public string TOperacion { get; set; }
        public Nullable<int> Atraso30d { get; set; }
        /// <summary>
        /// The MaxAtraso values are nullable ints here, unlike the decimals in DataScoring.
        /// </summary>
        public Nullable<int> MaxAtraso3m { get; set; }
        public Nullable<int> MaxAtraso6m { get; set; }
        public Nullable<int> MaxAtraso12m { get; set; }
        public Nullable<int> MaxAtrasoHist { get; set; }
        public Nullable<int> MaxAtrasoAct { get; set; }
        public Nullable<int> ProdCastigado { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual Cliente Cliente { get; set; }
    }
}
