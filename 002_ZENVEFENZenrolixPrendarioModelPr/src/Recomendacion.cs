/*
 * Maps Catalogos.Recomendacion as a flat row: id, description and a nullable Estado.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.Recomendacion")]
    public partial class Recomendacion
    {
        /// <summary>
        /// The caller must assign this id before saving; the database does not generate it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdRecomendacion { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    }
}
