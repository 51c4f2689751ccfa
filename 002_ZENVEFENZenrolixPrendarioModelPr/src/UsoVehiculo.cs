/*
 * Maps an integer-keyed catalog row linked one-to-many to the Cotizacion records that reference
 * it.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.UsoVehiculo")]
    public class UsoVehiculo
    {
        public UsoVehiculo()
        {
            this.Cotizacion = new HashSet<Cotizacion>();
        }
    
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdUsoVehiculo { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        /// <summary>
        /// Nullable flag, so a row can be stored with no value as well as with true or false.
        /// </summary>
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<Cotizacion> Cotizacion { get; set; }
    }
}
