/*
 * Maps the Catalogos.TipoEmpleador table for Entity Framework as an integer-keyed catalog whose
 * rows are referenced by InformacionLaboralCliente records.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoEmpleador")]
    public class TipoEmpleador
    {
        public TipoEmpleador()
        {
            this.InformacionLaboralCliente = new HashSet<InformacionLaboralCliente>();
        }
    
        /// <summary>
        /// The database does not generate this key, so each new row needs its value set before it
        /// is saved.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoEmpleador { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<InformacionLaboralCliente> InformacionLaboralCliente { get; set; }
    }
}
