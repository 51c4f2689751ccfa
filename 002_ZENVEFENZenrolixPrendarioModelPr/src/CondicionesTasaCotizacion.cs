/*
 * Stores one rate condition for a quote, with its period, rate type, reference rate, PlazoMeses,
 * spread, minimum rate and readjustment period. Every field is nullable, and the class holds
 * references to the related catalogs and to the quote.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario 
{ 
	[Table("Cotizacion.CondicionesTasaCotizacion")] 
	public partial class CondicionesTasaCotizacion 
	{ 
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int IdCondicionesTasaCotizacion { get; set; } 
		/// <summary>
		/// Nullable, so a rate condition can exist without a quote, and several rows can share one
		/// IdCotizacion.
		/// </summary>
		public Nullable<int> IdCotizacion { get; set; } 
		public Nullable<int> Periodo { get; set; } 
		public Nullable<int> IdTipoTasa { get; set; } 
		public Nullable<int> IdTipoTasaReferencia { get; set; } 
		public Nullable<decimal> TasaReferencia { get; set; } 
		public Nullable<int> PlazoMeses { get; set; } 
		public Nullable<decimal> Spread { get; set; } 
		public Nullable<decimal> TasaMinima { get; set; } 

		/// <summary>
		/// A two-character string code, unlike the integer ids above.
		/// </summary>
		[StringLength(2)]
		public string IdPeriodoReajuste { get; set; } 


		public virtual PeriodoReajuste PeriodoReajuste { get; set; } 
		public virtual TipoTasa TipoTasa { get; set; } 
		public virtual TipoTasaReferencia TipoTasaReferencia { get; set; } 
		public virtual Cotizacion Cotizacion { get; set; } 
	} 
}
