/*
 * Maximum-indebtedness parameters in Catalogos.ParamMaximoEndeudamientoNCP: for a required process
 * name and a currency, a net-income range stored as money and an indebtedness percentage.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.ParamMaximoEndeudamientoNCP")]
    public class ParamMaximoEndeudamientoNCP
    {
        [Key]
        public int IdParamMaximoEndeudamientoNCP { get; set; }
    
        [Required]
        [StringLength(50)]
        public string Proceso { get; set; }
        /// <summary>
        /// The fields here are not nullable, so unset values save as 0 or false rather than null.
        /// </summary>
        public int IdMoneda { get; set; }
    
        [Column(TypeName = "money")]
        public decimal MinIngresoNeto { get; set; }
    
        [Column(TypeName = "money")]
        public decimal MaxIngresoNeto { get; set; }
        public decimal PorcEndeudamiento { get; set; }
        public bool Estado { get; set; }
    }
}
