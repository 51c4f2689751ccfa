/*
 * Maps a Prendario.DataFaseII row for a Solicitud: account, delivery and payment choices, line and
 * guarantee codes, the disbursement amount and term, key dates, and several text flags.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.DataFaseII")]
    public partial class DataFaseII
    {
        /// <summary>
        /// Assigned by the caller, not generated by the database.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDataFaseII { get; set; }
        public int IdSolicitud { get; set; }
        /// <summary>
        /// A plain int, so every row names a TipoCuenta (0 if never set); the linked
        /// CuentasInternas row keeps its own nullable IdTipoCuenta.
        /// </summary>
        public int IdTipoCuenta { get; set; }
        public Nullable<int> IdCuenta { get; set; }
        public Nullable<int> IdFormaPago { get; set; }

        /// <summary>
        /// A two-character text code, checked by Entity Framework validation on save.
        /// </summary>
        [StringLength(2)]
        public string IdTipoEnvioCuenta { get; set; }
        public string TipoOperacion { get; set; }
        public string NLinea { get; set; }
        public string ProgCrediticio { get; set; }
        public string Clasificacion { get; set; }
        public string NumeroGarantia { get; set; }
        public string ConsecutivoBien { get; set; }
        public string PolizaAuto { get; set; }
        public string InstruccionesEspeciales { get; set; }
        public string NoOperacion { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays null instead of reading as 0.
        /// </summary>
        public Nullable<decimal> MontoDesembolso { get; set; }
        public Nullable<int> NumCuotas { get; set; }
        public Nullable<int> NumOperacionesVigentes { get; set; }
        public Nullable<int> PlazoEnDias { get; set; }
        public Nullable<DateTime> FechaInicio { get; set; }
        public Nullable<DateTime> FechaFin { get; set; }
        public Nullable<DateTime> FechaPrimerPagoCapital { get; set; }
        public Nullable<DateTime> FechaPrimerPagoInteres { get; set; }
        public Nullable<DateTime> FechaRegeneracion { get; set; }
        /// <summary>
        /// These fields are strings, not bools, and each pair such as CumpleCondiciones and
        /// NoCumpleCondiciones is stored as two independent columns.
        /// </summary>
        public string CrearCuenta { get; set; }
        public string CumpleCondiciones { get; set; }
        public string NoCumpleCondiciones { get; set; }
        public string ClienteFirmo { get; set; }
        public string ClienteNoFirmo { get; set; }
        /// <summary>
        /// The snake-case names map by convention to columns of the same name.
        /// </summary>
        public string df_poliza_seguro { get; set; }
        public string df_benef_registrados { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual TipoCuenta TipoCuenta { get; set; }
        public virtual TipoEnvioCuenta TipoEnvioCuenta { get; set; }
        public virtual FormaPago FormaPago { get; set; }
        /// <summary>
        /// Links through IdCuenta to the internal account record.
        /// </summary>
        public virtual CuentasInternas CuentasInternas { get; set; }
    }
}
