/*
 * Links one formalization condition to one request, keyed on both ids, and stores a nullable
 * Estado for that pair. The composite key lets a condition appear at most once per request.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario 
{ 
	[Table("Global.CondicionesFormalizacionSolicitud")] 
	public partial class CondicionesFormalizacionSolicitud 
	{ 
		/// <summary>
		/// The key order is condition id first and then request id, and composite lookups must
		/// follow it.
		/// </summary>
		[Key]
		[Column(Order=0)]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int IdCondicionesFormalizacion { get; set; } 

		[Key]
		[Column(Order=1)]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int IdSolicitud { get; set; } 
		public Nullable<bool> Estado { get; set; } 


		public virtual CondicionesFormalizacion CondicionesFormalizacion { get; set; } 
		public virtual Solicitud Solicitud { get; set; } 
	} 
}
