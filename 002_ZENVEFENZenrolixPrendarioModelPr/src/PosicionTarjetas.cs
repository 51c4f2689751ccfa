/*
 * Maps Prendario.PosicionTarjetas: card rows of a client within a request, linked to Solicitud and
 * Cliente.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.PosicionTarjetas")]
    public partial class PosicionTarjetas
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdPosicionTarjetas { get; set; }
        public int IdSolicitud { get; set; }
        public int IdCliente { get; set; }
        public string TitularTarjeta { get; set; }
        public string Moneda { get; set; }
        /// <summary>
        /// Limit, balance and payment amounts are all text here, unlike the decimal figures of the
        /// other position tables, so any sum needs parsing first.
        /// </summary>
        public string LimiteCredito { get; set; }
        public string Saldo { get; set; }
        public string PagoMinimo { get; set; }
        public string MontoUltimoPago { get; set; }
        public string ClasificacionPago { get; set; }
        public string Estado { get; set; }
        /// <summary>
        /// The only numeric field besides the ids; nullable, so an absent count reads as null.
        /// </summary>
        public Nullable<int> DiasAtraso { get; set; }
        public string FeApertura { get; set; }
        public string FeUltimoPago { get; set; }

        public virtual Solicitud Solicitud { get; set; }
        public virtual Cliente Cliente { get; set; }
    }
}
