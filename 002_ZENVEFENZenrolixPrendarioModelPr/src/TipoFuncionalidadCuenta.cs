/*
 * Maps an integer-keyed catalog whose rows are referenced by CuentaAgencia entries through a
 * virtual collection.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Catalogos.TipoFuncionalidadCuenta")]
    public class TipoFuncionalidadCuenta
    {
        public TipoFuncionalidadCuenta()
        {
            this.CuentaAgencia = new HashSet<CuentaAgencia>();
        }
        /// <summary>
        /// The caller must assign this id, because the database is told not to generate it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoFuncionalidadCuenta { get; set; }
        [StringLength(200)]
        public string Descripcion { get; set; }
        /// <summary>
        /// Non-nullable, so the column holds no null and a new instance starts as false.
        /// </summary>
        public bool Estado { get; set; }
    
        public virtual ICollection<CuentaAgencia> CuentaAgencia { get; set; }
    }
}
