namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.CuentaAgencia")]
    public partial class CuentaAgencia
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCuentaAgencia { get; set; }
        public Nullable<int> IdMoneda { get; set; }
        public int IdTipoFuncionalidadCuenta { get; set; }
        public string NumCuenta { get; set; }

        /// <summary>
        /// A code of the same kind as TipoFormaDesembolso.Tipo, which it is compared with; not a link to
        /// the TipoCuenta catalogue.
        /// </summary>
        [StringLength(3)]
        public string TipoCuenta { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual Moneda Moneda { get; set; }
        public virtual TipoFuncionalidadCuenta TipoFuncionalidadCuenta { get; set; }
    }
}
