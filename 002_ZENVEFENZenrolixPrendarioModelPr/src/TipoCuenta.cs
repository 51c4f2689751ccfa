namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Catalogos.TipoCuenta")]
    public partial class TipoCuenta
    {
        /// <summary>
        /// Creates both collections so Add works on a new instance.
        /// </summary>
        public TipoCuenta()
        {
            this.CuentasInternas = new HashSet<CuentasInternas>();
            this.DataFaseII = new HashSet<DataFaseII>();
        }

        /// <summary>
        /// The caller assigns this key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdTipoCuenta { get; set; }

        [StringLength(50)]
        public string Descripcion { get; set; }

        /// <summary>
        /// Nullable status flag.
        /// </summary>
        public bool? Estado { get; set; }

        public virtual ICollection<CuentasInternas> CuentasInternas { get; set; }

        public virtual ICollection<DataFaseII> DataFaseII { get; set; }
    }
}
