namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Global.Solicitud")]
    public partial class Solicitud
    {
        /// <summary>
        /// Sets each navigation collection to an empty HashSet. Without this, calling Add on a new
        /// Solicitud would throw NullReferenceException, since nothing else assigns these
        /// properties before use.
        /// </summary>
        public Solicitud()
        {
            this.CondicionesFormalizacionSolicitud = new HashSet<CondicionesFormalizacionSolicitud>();
            this.HistorialDecision = new HashSet<HistorialDecision>();
            this.MotivoSolicitud = new HashSet<MotivoSolicitud>();
            this.Solicitante = new HashSet<Solicitante>();
            this.AnalisisEstabilidad = new HashSet<AnalisisEstabilidad>();
            this.BeneficiarioSeguro = new HashSet<BeneficiarioSeguro>();
            this.CuentasInternas = new HashSet<CuentasInternas>();
            this.DataFaseII = new HashSet<DataFaseII>();
            this.DataScoring = new HashSet<DataScoring>();
            this.DataScoringDetalle = new HashSet<DataScoringDetalle>();
            this.DatosAprobacion = new HashSet<DatosAprobacion>();
            this.Garantia = new HashSet<Garantia>();
            this.PosicionActivos = new HashSet<PosicionActivos>();
            this.PosicionPasivos = new HashSet<PosicionPasivos>();
            this.PosicionTarjetas = new HashSet<PosicionTarjetas>();
            this.SensibilizacionSolicitud = new HashSet<SensibilizacionSolicitud>();
            this.SituacionActual = new HashSet<SituacionActual>();
            this.SituacionFinal = new HashSet<SituacionFinal>();
            this.SituacionHistorica = new HashSet<SituacionHistorica>();
        }

        /// <summary>
        /// Primary key assigned by the caller. Entities such as Solicitante,
        /// SensibilizacionSolicitud and SituacionActual store this value as IdSolicitud.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdSolicitud { get; set; }

        public int? Incidente { get; set; }

        /// <summary>
        /// Allows up to 48 characters. SensibilizacionSolicitud.ss_proceso allows 50, but
        /// SensibilizacionResumen.sr_proceso allows only 30.
        /// </summary>
        [StringLength(48)]
        public string Proceso { get; set; }

        public int? IdCotizacion { get; set; }

        /// <summary>
        /// ConCodeudor and ConFiador are nullable. Null differs from false and should be handled as
        /// a separate case.
        /// </summary>
        public bool? ConCodeudor { get; set; }

        public bool? ConFiador { get; set; }

        /// <summary>
        /// Nullable link to Sucursal. Sucursal.Solicitud is the inverse collection.
        /// </summary>
        public int? IdSucursal { get; set; }

        [StringLength(50)]
        public string TelSucursal { get; set; }

        [StringLength(50)]
        public string FaxSucursal { get; set; }

        public int? IdPropositoCredito { get; set; }

        /// <summary>
        /// Nullable flag: null is a third state, separate from true and false.
        /// </summary>
        public bool? AplicaIntegracionConCartera { get; set; }

        /// <summary>
        /// Virtual reference navigations, filled lazily from IdPropositoCredito, IdSucursal and
        /// IdCotizacion. They stay null when the id is null.
        /// </summary>
        public virtual PropositoCredito PropositoCredito { get; set; }

        public virtual Sucursal Sucursal { get; set; }

        public virtual Cotizacion Cotizacion { get; set; }

        /// <summary>
        /// Collection setters are public, so assigning null replaces the empty set made by the
        /// constructor and later Add calls would fail.
        /// </summary>
        public virtual ICollection<CondicionesFormalizacionSolicitud> CondicionesFormalizacionSolicitud { get; set; }

        public virtual ICollection<HistorialDecision> HistorialDecision { get; set; }

        public virtual ICollection<MotivoSolicitud> MotivoSolicitud { get; set; }

        /// <summary>
        /// The inverse of Solicitante.Solicitud. Each entry joins this request to a client under
        /// one solicitante type.
        /// </summary>
        public virtual ICollection<Solicitante> Solicitante { get; set; }

        public virtual ICollection<AnalisisEstabilidad> AnalisisEstabilidad { get; set; }

        public virtual ICollection<BeneficiarioSeguro> BeneficiarioSeguro { get; set; }

        public virtual ICollection<CuentasInternas> CuentasInternas { get; set; }

        public virtual ICollection<DataFaseII> DataFaseII { get; set; }

        public virtual ICollection<DataScoring> DataScoring { get; set; }

        public virtual ICollection<DataScoringDetalle> DataScoringDetalle { get; set; }

        public virtual ICollection<DatosAprobacion> DatosAprobacion { get; set; }

        public virtual ICollection<Garantia> Garantia { get; set; }

        public virtual ICollection<PosicionActivos> PosicionActivos { get; set; }

        public virtual ICollection<PosicionPasivos> PosicionPasivos { get; set; }

        public virtual ICollection<PosicionTarjetas> PosicionTarjetas { get; set; }

        /// <summary>
        /// Inverse of SensibilizacionSolicitud.Solicitud. Rows in SensibilizacionResumen are not
        /// reachable from here.
        /// </summary>
        public virtual ICollection<SensibilizacionSolicitud> SensibilizacionSolicitud { get; set; }

        /// <summary>
        /// SituacionActual and SituacionHistorica rows reach this request through their nullable
        /// IdSolicitud.
        /// </summary>
        public virtual ICollection<SituacionActual> SituacionActual { get; set; }

        public virtual ICollection<SituacionFinal> SituacionFinal { get; set; }

        public virtual ICollection<SituacionHistorica> SituacionHistorica { get; set; }
    }
}
