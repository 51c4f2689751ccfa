namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Catalogos.SubAgenciaVehiculo")]
    public partial class SubAgenciaVehiculo
    {
        /// <summary>
        /// Fills the collections so that Add works before the entity is saved or loaded.
        /// </summary>
        public SubAgenciaVehiculo()
        {
            this.CorreoAgencia = new HashSet<CorreoAgencia>();
            this.Cotizacion = new HashSet<Cotizacion>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdSubAgenciaVehiculo { get; set; }

        /// <summary>
        /// Nullable, so a sub-agency can exist without an AgenciaVehiculo, and the AgenciaVehiculo
        /// navigation then stays null.
        /// </summary>
        public int? IdAgenciaVehiculo { get; set; }

        [StringLength(100)]
        public string Descripcion { get; set; }

        /// <summary>
        /// Nullable status flag with three states.
        /// </summary>
        public bool? Estado { get; set; }

        public virtual AgenciaVehiculo AgenciaVehiculo { get; set; }

        public virtual ICollection<CorreoAgencia> CorreoAgencia { get; set; }

        public virtual ICollection<Cotizacion> Cotizacion { get; set; }
    }
}
