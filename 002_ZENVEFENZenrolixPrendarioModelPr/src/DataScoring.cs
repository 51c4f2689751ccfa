/*
 * Maps a Prendario.DataScoring row: figures for one Cliente in a Solicitud, with counts as
 * nullable ints and the MaxAtraso values as nullable decimals.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.DataScoring")]
    public partial class DataScoring
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDataScoring { get; set; }
        public int IdSolicitud { get; set; }
        public int IdCliente { get; set; }
        /// <summary>
        /// These two dates are strings; nothing here parses or validates them.
        /// </summary>
        public string FeCreacionEnte { get; set; }
        public string FeUltProducto { get; set; }
        public Nullable<int> Atrasos30d { get; set; }
        /// <summary>
        /// Castigado, Morosidad and RelCteBanco are also free text, with no length limit set here.
        /// </summary>
        public string Castigado { get; set; }
        public Nullable<int> ChequesDevueltos { get; set; }
        /// <summary>
        /// These are decimals here, whereas DataScoringDetalle keeps its MaxAtraso fields as ints.
        /// </summary>
        public Nullable<decimal> MaxAtraso3m { get; set; }
        public Nullable<decimal> MaxAtraso6m { get; set; }
        public Nullable<decimal> MaxAtraso12m { get; set; }
        public Nullable<decimal> MaxAtrasoHist { get; set; }
        public string Morosidad { get; set; }
        public Nullable<int> OperCanceladas { get; set; }
        public Nullable<int> OperCanceladas6m { get; set; }
        public Nullable<int> Reestructurado { get; set; }
        public string RelCteBanco { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual Cliente Cliente { get; set; }
    }
}
