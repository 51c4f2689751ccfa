/*
 * Maps a catalog keyed by a string of up to two characters, linked one-to-many to DataFaseII rows
 * through a virtual collection.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoEnvioCuenta")]
    public class TipoEnvioCuenta
    {
        public TipoEnvioCuenta()
        {
            this.DataFaseII = new HashSet<DataFaseII>();
        }
    
        [Key]
        [StringLength(2)]
        public string IdTipoEnvioCuenta { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        /// <summary>
        /// Nullable, so an unset value is stored as null rather than false.
        /// </summary>
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<DataFaseII> DataFaseII { get; set; }
    }
}
