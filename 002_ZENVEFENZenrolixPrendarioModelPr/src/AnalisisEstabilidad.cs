/*
 * Holds one stability analysis for each pair of request and client, keyed on both ids. Every
 * measured value is stored as short text rather than as a number.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario 
{ 
	[Table("Prendario.AnalisisEstabilidad")] 
	public partial class AnalisisEstabilidad 
	{ 
		/// <summary>
		/// The key order is request first and client second, so composite lookups such as Find must
		/// pass the values in that order.
		/// </summary>
		[Key]
		[Column(Order=0)]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int IdSolicitud { get; set; } 

		[Key]
		[Column(Order=1)]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int IdCliente { get; set; } 

		[StringLength(50)]
		public string TipoCliente { get; set; } 

		[StringLength(50)]
		public string AntiguedadLaboral { get; set; } 

		[StringLength(50)]
		public string AnnosExperienciaNegocio { get; set; } 

		[StringLength(4)]
		public string RiesgoConcentracion { get; set; } 

		[StringLength(50)]
		public string ActividadEmpresa { get; set; } 

		[StringLength(50)]
		public string NivelSocioeconomico { get; set; } 

		/// <summary>
		/// Held as text of up to 10 characters, so any numeric comparison must parse it first.
		/// </summary>
		[StringLength(10)]
		public string VecesIngresoNetoCubreCuota { get; set; } 


		public virtual Cliente Cliente { get; set; } 
		public virtual Solicitud Solicitud { get; set; } 
	} 
}
