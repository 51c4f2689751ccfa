/*
 * Maps Catalogos.EstiloVehiculo as a flat row: id, description and a nullable Estado.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.EstiloVehiculo")]
    public partial class EstiloVehiculo
    {
        /// <summary>
        /// The caller must assign this id before saving; the database does not generate it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdEstiloVehiculo { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    }
}
