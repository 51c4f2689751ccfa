/*
 * Maps an integer-keyed catalog that adds a short Nemonico code of up to ten characters to the
 * description, and is referenced by the same two dependents as TipoTasa.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    [Table("Catalogos.TipoTasaReferencia")]
    public class TipoTasaReferencia
    {
        public TipoTasaReferencia()
        {
            this.ProgramaCrediticioCondicionesTasa = new HashSet<ProgramaCrediticioCondicionesTasa>();
            this.CondicionesTasaCotizacion = new HashSet<CondicionesTasaCotizacion>();
        }

        /// <summary>
        /// The database does not generate this key, so a new row saved without an assigned id is
        /// inserted with the int default 0.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoTasaReferencia { get; set; }
        [StringLength(10)]
        public string Nemonico { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    
        public virtual ICollection<ProgramaCrediticioCondicionesTasa> ProgramaCrediticioCondicionesTasa { get; set; }
        public virtual ICollection<CondicionesTasaCotizacion> CondicionesTasaCotizacion { get; set; }
    }
}
