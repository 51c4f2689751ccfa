/*
 * Stores one beneficiary of an insurance item within a request, with identity, share and contact
 * details. The class has no collections and so no constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario 
{ 
	[Table("Prendario.BeneficiarioSeguro")] 
	public partial class BeneficiarioSeguro 
	{ 
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int IdBeneficiarioSeguro { get; set; } 
		/// <summary>
		/// Both links are nullable, so a beneficiary row can be saved without a request or an
		/// insurance item, and the matching navigation is then null.
		/// </summary>
		public Nullable<int> IdSolicitud { get; set; } 
		public Nullable<int> IdRubroSeguro { get; set; } 
		public Nullable<int> IdTipoIdentificacion { get; set; } 

		[StringLength(50)]
		public string Identificacion { get; set; } 

		[StringLength(100)]
		public string NombreCompleto { get; set; } 
		/// <summary>
		/// A nullable decimal, and this class places no range or total on it.
		/// </summary>
		public Nullable<decimal> Porcentaje { get; set; } 

		[StringLength(100)]
		public string Parentesco { get; set; } 

		[StringLength(50)]
		public string Telefono { get; set; } 

		[StringLength(500)]
		public string Direccion { get; set; } 
		public Nullable<System.DateTime> FechaNacimiento { get; set; } 


		public virtual RubroSeguro RubroSeguro { get; set; } 
		public virtual Solicitud Solicitud { get; set; } 
	} 
}
