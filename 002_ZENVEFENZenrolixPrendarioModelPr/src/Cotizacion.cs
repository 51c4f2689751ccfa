/*
 * Maps a row of Cotizacion.Cotizacion with Entity Framework annotations. The row holds the ids of
 * the chosen catalogue values, the client's identity fields, and the amounts, percentages and
 * terms of the Cotizacion. Navigation properties lead to the catalogues and to the rows that
 * depend on it.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cotizacion.Cotizacion")]
    public partial class Cotizacion
    {
        /// <summary>
        /// Starts the four collections empty, so child rows can be added to a new Cotizacion before
        /// it is saved, with no null check.
        /// </summary>
        public Cotizacion()
        {
            this.CondicionesTasaCotizacion = new HashSet<CondicionesTasaCotizacion>();
            this.SegurosCotizacion = new HashSet<SegurosCotizacion>();
            this.SegurosCotizacionDesglose = new HashSet<SegurosCotizacionDesglose>();
            this.Solicitud = new HashSet<Solicitud>();
        }

        /// <summary>
        /// The database does not generate this id: the caller must set it before adding the row, or
        /// two new rows would both carry 0.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCotizacion { get; set; }
        /// <summary>
        /// IdAgenciaVehiculo, IdUsoVehiculo and IdTipoGracia are plain ints and always hold a
        /// value, 0 when never set; the Nullable ids may be left empty.
        /// </summary>
        public int IdAgenciaVehiculo { get; set; }
        public Nullable<int> IdSubAgenciaVehiculo { get; set; }
        public Nullable<int> IdMarcaVehiculo { get; set; }
        public Nullable<int> IdEstiloVehiculo { get; set; }
        public Nullable<int> IdAnnoVehiculo { get; set; }
        public int IdUsoVehiculo { get; set; }
        public Nullable<int> IdTipoVehiculo { get; set; }
        public Nullable<int> IdMoneda { get; set; }
        public Nullable<int> IdCampanna { get; set; }
        public Nullable<int> IdProgramaCrediticio { get; set; }
        public int IdTipoGracia { get; set; }
        public Nullable<int> IdTipoIdentificacion { get; set; }

        /// <summary>
        /// A text code, unlike the int ids; Entity Framework validation rejects values longer than
        /// five characters when changes are saved.
        /// </summary>
        [StringLength(5)]
        public string IdFuenteIngreso { get; set; }
        public string Identificacion { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Non-nullable, so an unset FeCotiza holds DateTime.MinValue.
        /// </summary>
        public DateTime FeCotiza { get; set; }
        public int EstadoCotiza { get; set; }
        public Nullable<bool> EsColaborador { get; set; }
        /// <summary>
        /// Amounts are nullable, and C# lifted arithmetic carries the null: with ValorVehiculo
        /// 10000 and MontoPrima null, ValorVehiculo - MontoPrima is null, not 10000.
        /// </summary>
        public Nullable<decimal> ValorVehiculo { get; set; }
        public Nullable<decimal> MontoPrima { get; set; }
        public Nullable<decimal> PorcPrima { get; set; }
        public Nullable<decimal> PorcPrimaMinima { get; set; }
        public Nullable<decimal> PorcIngresoMinReq { get; set; }
        public Nullable<decimal> PorcComision { get; set; }
        public Nullable<decimal> MontoComision { get; set; }
        public Nullable<decimal> MontoTraspaso { get; set; }
        public Nullable<decimal> MontoConstitucionPrenda { get; set; }
        public Nullable<decimal> MontoPrestamo { get; set; }
        public Nullable<decimal> MontoDesembolso { get; set; }
        public Nullable<decimal> CuotaPrestamo { get; set; }
        public Nullable<decimal> TipoCambio { get; set; }
        public Nullable<int> PeriodoMesesCredito { get; set; }
        public Nullable<int> PeriodoMesesGracia { get; set; }
        /// <summary>
        /// Unlike the nullable income fields below them, these two are plain decimals and read 0
        /// when never set.
        /// </summary>
        public decimal IngresoMinReqCol { get; set; }
        public decimal IngresoMInReqDol { get; set; }
        public Nullable<decimal> IngresoRequeridoColones { get; set; }
        public Nullable<decimal> IngresoRequeridoDolares { get; set; }
        public Nullable<decimal> CuotaSinSeguroPeriodo1 { get; set; }
        public Nullable<decimal> CuotaSinSeguroPeriodo2 { get; set; }
        public Nullable<decimal> CuotaSinSeguroPeriodo3 { get; set; }
        /// <summary>
        /// The flag is a plain bool and the percentage is nullable, so a row can hold either one
        /// without the other; nothing here ties them together.
        /// </summary>
        public bool AplicaCompraTasa { get; set; }
        public Nullable<decimal> PorcCompraTasa { get; set; }
        public Nullable<bool> AplicaPolizaVehiculoGratis { get; set; }
        public string Promocion { get; set; }
        /// <summary>
        /// These three flags are plain bools and default to false.
        /// </summary>
        public bool EsSeguroVidaManual { get; set; }
        public bool EsSeguroDesempleoManual { get; set; }
        public bool EsSeguroAutoManual { get; set; }

        public virtual AgenciaVehiculo AgenciaVehiculo { get; set; }
        public virtual SubAgenciaVehiculo SubAgenciaVehiculo { get; set; }
        public virtual MarcaVehiculo MarcaVehiculo { get; set; }
        public virtual EstiloVehiculo EstiloVehiculo { get; set; }
        public virtual AnnoVehiculo AnnoVehiculo { get; set; }
        public virtual UsoVehiculo UsoVehiculo { get; set; }
        public virtual TipoVehiculo TipoVehiculo { get; set; }
        public virtual Moneda Moneda { get; set; }
        public virtual Campanna Campanna { get; set; }
        public virtual ProgramaCrediticio ProgramaCrediticio { get; set; }
        public virtual TipoGracia TipoGracia { get; set; }
        public virtual TipoIdentificacion TipoIdentificacion { get; set; }
        public virtual TipoFuenteIngreso TipoFuenteIngreso { get; set; }
        /// <summary>
        /// These are single references with no id column in this table: the other table holds the
        /// key, as EjecutivoCotizacion does with IdCotizacion.
        /// </summary>
        public virtual EjecutivoCotizacion EjecutivoCotizacion { get; set; }
        public virtual EscenarioCuotaCotizacion EscenarioCuotaCotizacion { get; set; }
        public virtual ICollection<CondicionesTasaCotizacion> CondicionesTasaCotizacion { get; set; }
        public virtual ICollection<SegurosCotizacion> SegurosCotizacion { get; set; }
        public virtual ICollection<SegurosCotizacionDesglose> SegurosCotizacionDesglose { get; set; }
        public virtual ICollection<Solicitud> Solicitud { get; set; }
    }
}
