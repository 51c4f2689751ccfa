/*
 * Maps Prendario.PosicionActivos: operation rows of a client within a request, holding amounts, a
 * delay count and dates, linked to both Solicitud and Cliente.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.PosicionActivos")]
    public partial class PosicionActivos
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdPosicionActivos { get; set; }
        public int IdSolicitud { get; set; }
        public int IdCliente { get; set; }
        public string TipoOperacion { get; set; }
        public string NumOperacion { get; set; }
        public string Moneda { get; set; }
        public Nullable<decimal> MontoOriginal { get; set; }
        public Nullable<decimal> SaldoActual { get; set; }
        public Nullable<decimal> CuotaActual { get; set; }
        /// <summary>
        /// A decimal day count, unlike DiasAtraso in PosicionTarjetas, which is an int.
        /// </summary>
        public Nullable<decimal> DiasMora { get; set; }
        /// <summary>
        /// Dates are stored as text, so ordering or comparing them needs parsing; string order need
        /// not match date order.
        /// </summary>
        public string FeInicio { get; set; }
        public string FeVencimiento { get; set; }
        public string Estado { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual Cliente Cliente { get; set; }
    }
}
