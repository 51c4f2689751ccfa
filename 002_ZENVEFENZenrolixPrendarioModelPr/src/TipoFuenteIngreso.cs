/*
 * Maps a catalog keyed by a string of up to five characters, with four virtual collections that
 * list the IngresoRequerido, ParamCalculoSeguro, Cotizacion and InformacionLaboralCliente rows
 * pointing at it.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoFuenteIngreso")]
    public class TipoFuenteIngreso
    {
        public TipoFuenteIngreso()
        {
            // Every collection starts empty, so code can add related rows to a new instance
            // without a null check.
            this.IngresoRequerido = new HashSet<IngresoRequerido>();
            this.ParamCalculoSeguro = new HashSet<ParamCalculoSeguro>();
            this.Cotizacion = new HashSet<Cotizacion>();
            this.InformacionLaboralCliente = new HashSet<InformacionLaboralCliente>();
        }
    
        [Key]
        [StringLength(5)]
        public string IdFuenteIngreso { get; set; }
        [StringLength(100)]
        public string Descripcion { get; set; }
        /// <summary>
        /// Null, true and false can all be stored here.
        /// </summary>
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<IngresoRequerido> IngresoRequerido { get; set; }
        public virtual ICollection<ParamCalculoSeguro> ParamCalculoSeguro { get; set; }
        public virtual ICollection<Cotizacion> Cotizacion { get; set; }
        public virtual ICollection<InformacionLaboralCliente> InformacionLaboralCliente { get; set; }
    }
}
