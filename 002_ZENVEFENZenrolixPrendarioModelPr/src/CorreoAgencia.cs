/*
 * Stores one email address for a vehicle sub-agency, with its own Estado flag. The sub-agency link
 * is optional because IdSubAgenciaVehiculo is nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario 
{ 
	[Table("Catalogos.CorreoAgencia")] 
	public partial class CorreoAgencia 
	{ 
		/// <summary>
		/// The caller supplies this key, since the database does not generate it.
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int IdCorreoAgencia { get; set; } 

		[StringLength(100)]
		public string Email { get; set; } 
		public Nullable<bool> Estado { get; set; } 
		public Nullable<int> IdSubAgenciaVehiculo { get; set; } 


		public virtual SubAgenciaVehiculo SubAgenciaVehiculo { get; set; } 
	} 
}
