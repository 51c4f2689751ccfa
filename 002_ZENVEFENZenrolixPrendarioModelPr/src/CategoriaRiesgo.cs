/*
 * Defines a risk category as a combination of three catalog codes, Morosidad,
 * ComportamientoPagoHistorico and CapacidadPago. Each is a string of up to 5 characters with its
 * own navigation.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.CategoriaRiesgo")]
    public partial class CategoriaRiesgo
    {
        /// <summary>
        /// The database does not generate string keys, so each category code must be assigned
        /// before saving.
        /// </summary>
        [Key]
        [StringLength(5)]
        public string IdCategoriaRiesgo { get; set; }
        [StringLength(5)]
        public string IdMorosidad { get; set; }
        [StringLength(5)]
        public string IdComportamientoPagoHistorico { get; set; }
        [StringLength(5)]
        public string IdCapacidadPago { get; set; }

        public virtual CapacidadPago CapacidadPago { get; set; }
        public virtual ComportamientoPagoHistorico ComportamientoPagoHistorico { get; set; }
        public virtual Morosidad Morosidad { get; set; }
    }
}
