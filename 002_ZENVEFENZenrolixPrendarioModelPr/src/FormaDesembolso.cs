/*
 * Maps Prendario.FormaDesembolso: rows tied to a request id, optionally linked to a Sucursal and a
 * CuentaAgencia, holding a nullable amount and several text fields.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.FormaDesembolso")]
    public partial class FormaDesembolso
    {
        /// <summary>
        /// The caller must assign this id before saving; the database does not generate it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdFormaDesembolso { get; set; }
        public int IdSolicitud { get; set; }
        /// <summary>
        /// Nullable, so a row may have no branch; the Sucursal navigation is then null.
        /// </summary>
        public Nullable<int> IdSucursal { get; set; }
        public Nullable<int> IdCuentaAgencia { get; set; }
        /// <summary>
        /// Suffixed because C# does not allow a member to share its enclosing class's name.
        /// </summary>
        public string FormaDesembolso1 { get; set; }
        public string Beneficiario { get; set; }
        public Nullable<decimal> Monto { get; set; }
        public string Comision { get; set; }
        public string SegVida { get; set; }
        public string SegDesempleo { get; set; }
        public string ValorInicial { get; set; }
        public string TipoRegistro { get; set; }
        public string SecCobis { get; set; }
        public string XmlCobis { get; set; }

        public virtual Sucursal Sucursal { get; set; }
        public virtual CuentaAgencia CuentaAgencia { get; set; }
    }
}
