/*
 * Maps a catalog table of vehicle agencies and links each row to the quotes, brands and
 * sub-agencies that refer to it. The constructor creates all three sets empty, so callers can add
 * children to a new instance without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.AgenciaVehiculo")]
    public partial class AgenciaVehiculo
    {
        public AgenciaVehiculo()
        {
            this.Cotizacion = new HashSet<Cotizacion>();
            this.MarcaVehiculo = new HashSet<MarcaVehiculo>();
            this.SubAgenciaVehiculo = new HashSet<SubAgenciaVehiculo>();
        }

        /// <summary>
        /// The database does not generate this key, so the caller must set a unique value before
        /// saving.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdAgenciaVehiculo { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<Cotizacion> Cotizacion { get; set; }
        public virtual ICollection<MarcaVehiculo> MarcaVehiculo { get; set; }
        public virtual ICollection<SubAgenciaVehiculo> SubAgenciaVehiculo { get; set; }
    }
}
