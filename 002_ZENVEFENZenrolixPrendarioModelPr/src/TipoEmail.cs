/*
 * Maps an integer-keyed catalog row for Entity Framework and lists the EmailCliente rows that
 * reference it.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoEmail")]
    public class TipoEmail
    {
        public TipoEmail()
        {
            // Starting with an empty set keeps the collection non-null on a new instance, before
            // anything is loaded into it.
            this.EmailCliente = new HashSet<EmailCliente>();
        }
    	
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoEmail { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<EmailCliente> EmailCliente { get; set; }
    }
}
