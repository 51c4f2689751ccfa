/*
 * Models a client as one wide row keyed by IdCliente, holding identity, family, housing, risk and
 * company data. It is the hub of the model: twelve single references point to other entities, one
 * more to income data, and fifteen collections hold the client's addresses, contacts, positions,
 * scoring and request links. The constructor gives each of the fifteen collections an empty set,
 * so code can add children to a new client before it is saved. Apart from IdCliente, every value
 * field is a string or a nullable type, so a client row can be stored with only its key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario 
{ 
	[Table("Global.Cliente")] 
	public partial class Cliente 
	{ 
		public Cliente() 
		{ 
			this.AnalisisEstabilidad = new HashSet<AnalisisEstabilidad>(); 
			this.DataScoring = new HashSet<DataScoring>(); 
			this.DataScoringDetalle = new HashSet<DataScoringDetalle>(); 
			this.DireccionCliente = new HashSet<DireccionCliente>(); 
			this.EmailCliente = new HashSet<EmailCliente>(); 
			this.InformacionLaboralCliente = new HashSet<InformacionLaboralCliente>(); 
			this.PosicionActivos = new HashSet<PosicionActivos>(); 
			this.PosicionPasivos = new HashSet<PosicionPasivos>(); 
			this.PosicionTarjetas = new HashSet<PosicionTarjetas>(); 
			this.SensibilizacionSolicitud = new HashSet<SensibilizacionSolicitud>(); 
			this.SituacionActual = new HashSet<SituacionActual>(); 
			this.SituacionFinal = new HashSet<SituacionFinal>(); 
			this.SituacionHistorica = new HashSet<SituacionHistorica>(); 
			this.Solicitante = new HashSet<Solicitante>(); 
			this.TelefonoCliente = new HashSet<TelefonoCliente>(); 
		} 

		/// <summary>
		/// The database does not generate this key, so the caller must supply a unique id before
		/// inserting.
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int IdCliente { get; set; } 

		[StringLength(50)]
		public string Ente { get; set; } 

		[StringLength(50)]
		public string Identificacion { get; set; } 
		public Nullable<int> IdTipoIdentificacion { get; set; } 

		[StringLength(50)]
		public string PrimerNombre { get; set; } 

		[StringLength(50)]
		public string SegundoNombre { get; set; } 

		[StringLength(50)]
		public string PrimerApellido { get; set; } 

		[StringLength(50)]
		public string SegundoApellido { get; set; } 

		/// <summary>
		/// A three-character code, as is IdEstadoCivil below, and longer values fail the length
		/// validation.
		/// </summary>
		[StringLength(3)]
		public string IdGenero { get; set; } 

		[StringLength(3)]
		public string IdEstadoCivil { get; set; } 
		/// <summary>
		/// These two nullable ids sit next to two Nacionalidad references, Nacionalidad and
		/// Nacionalidad1. The suffix alone does not tell which reference follows which id, so check
		/// the model mapping before renaming either.
		/// </summary>
		public Nullable<int> IdNacionalidad { get; set; } 
		public Nullable<int> IdPaisNacimiento { get; set; } 
		/// <summary>
		/// These counts are shorts, so they cannot exceed 32767. They are nullable, so an unknown
		/// count stays distinct from zero.
		/// </summary>
		public Nullable<short> NumeroDependientes { get; set; } 
		public Nullable<short> HijosHasta21 { get; set; } 
		public Nullable<short> HijosMayores21 { get; set; } 
		/// <summary>
		/// The dates are nullable, so readers must check HasValue before using them.
		/// </summary>
		public Nullable<System.DateTime> FeNacimiento { get; set; } 
		public Nullable<System.DateTime> FeVenceIdentificacion { get; set; } 
		public Nullable<int> IdCondicionVivienda { get; set; } 
		public Nullable<short> AntiguedadVivienda { get; set; } 
		/// <summary>
		/// Residence is split into a flag plus years and months, and nothing in this class ties the
		/// counts to the flag.
		/// </summary>
		public Nullable<bool> EsResidente { get; set; } 
		public Nullable<short> ResidenteAnnos { get; set; } 
		public Nullable<short> ResidenteMeses { get; set; } 
		public Nullable<bool> TieneAuto { get; set; } 

		[StringLength(20)]
		public string NumPlacaAutoActual { get; set; } 
		public Nullable<int> IdNivelEducacion { get; set; } 
		public Nullable<int> IdNivelSocioEconomico { get; set; } 

		/// <summary>
		/// A string code of up to 5 characters, unlike the integer ids around it.
		/// </summary>
		[StringLength(5)]
		public string IdProfesion { get; set; } 
		/// <summary>
		/// Nullable flags store three distinct states: null, false and true.
		/// </summary>
		public Nullable<bool> EnListaNegra { get; set; } 
		public Nullable<bool> EnMalasReferencias { get; set; } 

		[StringLength(20)]
		public string TipoCliente { get; set; } 

		/// <summary>
		/// A text result of at most 20 characters, while ResultadoCIC below is an integer.
		/// </summary>
		[StringLength(20)]
		public string ResultadoWoldCheck { get; set; } 
		public Nullable<int> ResultadoCIC { get; set; } 

		/// <summary>
		/// Stored as a plain code of up to 5 characters, the same length as the CategoriaRiesgo
		/// key.
		/// </summary>
		[StringLength(5)]
		public string IdCategoriaRiesgo { get; set; } 

		[StringLength(150)]
		public string GeneradorMonedaExtranjera { get; set; } 

		/// <summary>
		/// Five-character codes. IdCapacidadPago and IdComportamientoPagoHistorico match the
		/// 5-character keys of their catalogs, and together with IdMorosidad they are the three
		/// fields that a CategoriaRiesgo row combines.
		/// </summary>
		[StringLength(5)]
		public string IdMorosidad { get; set; } 

		[StringLength(5)]
		public string IdCapacidadPago { get; set; } 

		[StringLength(5)]
		public string IdComportamientoPagoHistorico { get; set; } 

		[StringLength(3)]
		public string EstadoConBanco { get; set; } 

		[StringLength(150)]
		public string NombreEmpresa { get; set; } 
		public Nullable<decimal> CapitalSocial { get; set; } 

		[StringLength(150)]
		public string ActividadEmpresa { get; set; } 
		public Nullable<System.DateTime> FechaVencimiento { get; set; } 

		[StringLength(150)]
		public string NombreRepresentanteLegal { get; set; } 
		/// <summary>
		/// A nullable decimal, so null means no score was stored, which is not the same as a score
		/// of zero.
		/// </summary>
		public Nullable<decimal> CICPuntajeFinal { get; set; } 

		/// <summary>
		/// Mapped to a database xml column and held as a string, so the value must be well-formed
		/// XML for the database to accept it.
		/// </summary>
		[Column(TypeName="xml")]
		public string CICDeudasRefinanciar { get; set; } 

		/// <summary>
		/// Kept as text of up to 20 characters rather than as a date, so code that compares it must
		/// parse it first.
		/// </summary>
		[StringLength(20)]
		public string CICFeActualizacion { get; set; } 
		public Nullable<decimal> AcumuladoConBanco { get; set; } 
		public Nullable<bool> EsValidado { get; set; } 
		public Nullable<int> NumerosVecesEstadoCivil { get; set; } 


		/// <summary>
		/// The reference navigations are virtual so the ORM can override them to load on demand.
		/// Each one is null until it is loaded or assigned.
		/// </summary>
		public virtual CapacidadPago CapacidadPago { get; set; } 
		public virtual ComportamientoPagoHistorico ComportamientoPagoHistorico { get; set; } 
		public virtual CondicionVivienda CondicionVivienda { get; set; } 
		public virtual EstadoCivil EstadoCivil { get; set; } 
		public virtual Genero Genero { get; set; } 
		public virtual Morosidad Morosidad { get; set; } 
		public virtual Nacionalidad Nacionalidad { get; set; } 
		public virtual Nacionalidad Nacionalidad1 { get; set; } 
		public virtual NivelEducacion NivelEducacion { get; set; } 
		public virtual NivelSocioEconomico NivelSocioEconomico { get; set; } 
		public virtual Profesion Profesion { get; set; } 
		public virtual TipoIdentificacion TipoIdentificacion { get; set; } 
		/// <summary>
		/// The collections are virtual and start as the empty sets made in the constructor, and
		/// assigning null to one removes that guarantee.
		/// </summary>
		public virtual ICollection<AnalisisEstabilidad> AnalisisEstabilidad { get; set; } 
		public virtual ICollection<DataScoring> DataScoring { get; set; } 
		public virtual ICollection<DataScoringDetalle> DataScoringDetalle { get; set; } 
		public virtual ICollection<DireccionCliente> DireccionCliente { get; set; } 
		public virtual ICollection<EmailCliente> EmailCliente { get; set; } 
		/// <summary>
		/// A single reference rather than a set, and the constructor does not create it, so it
		/// stays null until loaded or assigned.
		/// </summary>
		public virtual InformacionIngresosCliente InformacionIngresosCliente { get; set; } 
		public virtual ICollection<InformacionLaboralCliente> InformacionLaboralCliente { get; set; } 
		public virtual ICollection<PosicionActivos> PosicionActivos { get; set; } 
		public virtual ICollection<PosicionPasivos> PosicionPasivos { get; set; } 
		public virtual ICollection<PosicionTarjetas> PosicionTarjetas { get; set; } 
		public virtual ICollection<SensibilizacionSolicitud> SensibilizacionSolicitud { get; set; } 
		public virtual ICollection<SituacionActual> SituacionActual { get; set; } 
		public virtual ICollection<SituacionFinal> SituacionFinal { get; set; } 
		public virtual ICollection<SituacionHistorica> SituacionHistorica { get; set; } 
		public virtual ICollection<Solicitante> Solicitante { get; set; } 
		public virtual ICollection<TelefonoCliente> TelefonoCliente { get; set; } 
	} 
}
