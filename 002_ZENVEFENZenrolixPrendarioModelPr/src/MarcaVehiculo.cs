/*
 * Maps Catalogos.MarcaVehiculo: each row belongs to one AgenciaVehiculo through the required
 * IdAgenciaVehiculo and carries a description and a nullable Estado.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.MarcaVehiculo")]
    public partial class MarcaVehiculo
    {
        /// <summary>
        /// The caller assigns this id; the database does not.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdMarcaVehiculo { get; set; }
        public int IdAgenciaVehiculo { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual AgenciaVehiculo AgenciaVehiculo { get; set; }
    }
}
