/*
 * Maps an integer-keyed catalog row referenced from three places, ParamCalculoSeguro, Cotizacion
 * and ProgramaCrediticioCondiciones, each exposed as a virtual collection that Entity Framework
 * can load lazily.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoVehiculo")]
    public class TipoVehiculo
    {
        public TipoVehiculo()
        {
            // All three sets begin empty, so related rows can be added to a new instance and saved
            // with it in one SaveChanges call.
            this.ParamCalculoSeguro = new HashSet<ParamCalculoSeguro>();
            this.Cotizacion = new HashSet<Cotizacion>();
            this.ProgramaCrediticioCondiciones = new HashSet<ProgramaCrediticioCondiciones>();
        }
    
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoVehiculo { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<ParamCalculoSeguro> ParamCalculoSeguro { get; set; }
        public virtual ICollection<Cotizacion> Cotizacion { get; set; }
        public virtual ICollection<ProgramaCrediticioCondiciones> ProgramaCrediticioCondiciones { get; set; }
    }
}
