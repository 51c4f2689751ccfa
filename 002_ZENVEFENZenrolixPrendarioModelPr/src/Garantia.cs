/*
 * Maps Prendario.Garantia: a vehicle record tied to one Solicitud, with optional links to five
 * vehicle catalogues and to TipoIdentificacion for the usual driver's identification type.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.Garantia")]
    public partial class Garantia
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdGarantia { get; set; }
        /// <summary>
        /// Non-nullable, so every row carries a request id, exposed through the Solicitud
        /// navigation.
        /// </summary>
        public int IdSolicitud { get; set; }
        /// <summary>
        /// Each nullable catalogue id makes its link optional; a null id leaves the matching
        /// navigation null.
        /// </summary>
        public Nullable<int> IdCarroceriaVehiculo { get; set; }
        public Nullable<int> IdCategoriaVehiculo { get; set; }
        public Nullable<int> IdTipoCombustible { get; set; }
        public Nullable<int> IdTipoTraccion { get; set; }
        public Nullable<int> IdTipoTransmision { get; set; }
        public string Placa { get; set; }
        public string Chasis { get; set; }
        public string Motor { get; set; }
        public string Color { get; set; }
        public Nullable<int> Capacidad { get; set; }
        public Nullable<int> Cilindrada { get; set; }
        /// <summary>
        /// Stored as text, unlike Cilindrada and Capacidad, so numeric use needs parsing first.
        /// </summary>
        public string NumCilindros { get; set; }
        public Nullable<decimal> PesoNeto { get; set; }
        /// <summary>
        /// Also text, not a number.
        /// </summary>
        public string Kilometraje { get; set; }
        /// <summary>
        /// Nullable, so a missing date stays null rather than a default DateTime.
        /// </summary>
        public Nullable<DateTime> FechaVehSaleAgencia { get; set; }
        public string InscritoANombre { get; set; }

        /// <summary>
        /// The usual driver's identification type; the mapping links it to TipoIdentificacion.
        /// </summary>
        public Nullable<int> ConductorHabitual_IdTipoIdentificacion { get; set; }
        public string ConductorHabitual_Identificacion { get; set; }
        public string ConductorHabitual_Nombre { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual CarroceriaVehiculo CarroceriaVehiculo { get; set; }
        public virtual CategoriaVehiculo CategoriaVehiculo { get; set; }
        public virtual TipoCombustible TipoCombustible { get; set; }
        public virtual TipoTraccion TipoTraccion { get; set; }
        public virtual TipoTransmision TipoTransmision { get; set; }
        public virtual TipoIdentificacion TipoIdentificacion { get; set; }
    }
}
