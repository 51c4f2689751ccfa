/*
 * Maps a Prendario.CuentasInternas row: an account number (Ncuenta) tied to a Solicitud and a
 * Moneda, with an optional TipoCuenta and a CuentaNueva flag. The caller assigns IdCuenta, and
 * DataFaseII.IdCuenta can point to it.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.CuentasInternas")]
    public partial class CuentasInternas
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCuenta { get; set; }
        public int IdSolicitud { get; set; }
        public int IdMoneda { get; set; }
        public Nullable<int> IdTipoCuenta { get; set; }
        public string Ncuenta { get; set; }
        public bool CuentaNueva { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual Moneda Moneda { get; set; }
        public virtual TipoCuenta TipoCuenta { get; set; }
    }
}
