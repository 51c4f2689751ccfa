/*
 * Maps Prendario.PosicionPasivos: account rows of a client within a request, with an account type
 * code and name, currency text and four nullable balance figures, linked to Solicitud and Cliente.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.PosicionPasivos")]
    public partial class PosicionPasivos
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdPosicionPasivos { get; set; }
        public int IdSolicitud { get; set; }
        public int IdCliente { get; set; }
        public string CoTipocuenta { get; set; }
        public string TipoCuenta { get; set; }
        public string NumCuenta { get; set; }
        public string Moneda { get; set; }
        public Nullable<decimal> SaldoPromedio { get; set; }
        public Nullable<decimal> Disponible { get; set; }
        public Nullable<decimal> CreditoPromedio { get; set; }
        public Nullable<decimal> DebitosPromedio { get; set; }
        /// <summary>
        /// A text date, like the dates in PosicionActivos, so it must be parsed before any date
        /// use.
        /// </summary>
        public string FeInicio { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual Cliente Cliente { get; set; }
    }
}
