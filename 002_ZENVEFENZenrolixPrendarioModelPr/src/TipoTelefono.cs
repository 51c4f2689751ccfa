/*
 * Maps a catalog keyed by a string of up to three characters to the TelefonoCliente rows that
 * reference it.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoTelefono")]
    public class TipoTelefono
    {
        public TipoTelefono()
        {
            this.TelefonoCliente = new HashSet<TelefonoCliente>();
        }
    
        /// <summary>
        /// A string key gets no value from the database, so each row must be given its code before
        /// saving.
        /// </summary>
        [Key]
        [StringLength(3)]
        public string IdTipoTelefono { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<TelefonoCliente> TelefonoCliente { get; set; }
    }
}
