/*
 * Maps a Global.DireccionCliente row: one address of a Cliente, with its TipoDireccion code,
 * optional Provincia, Canton and Distrito, and postal details as free text.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Global.DireccionCliente")]
    public partial class DireccionCliente
    {
        /// <summary>
        /// Address ids are numbered per client, so the key is address id plus client id (like
        /// TelefonoCliente).
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDireccion { get; set; }

        /// <summary>
        /// The column order sets the key order, so Find takes the address id first:
        /// DireccionCliente.Find(2, 15) gets address 2 of client 15.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCliente { get; set; }

        /// <summary>
        /// A text code of up to three characters, checked on save.
        /// </summary>
        [StringLength(3)]
        public string IdTipoDireccion { get; set; }
        public Nullable<int> IdProvincia { get; set; }
        /// <summary>
        /// Distrito is keyed by district plus canton, so IdDistrito names a district only together
        /// with IdCanton.
        /// </summary>
        public Nullable<int> IdCanton { get; set; }
        public Nullable<int> IdDistrito { get; set; }
        public string DirExacta { get; set; }
        public string ApartadoPostal { get; set; }
        public string CodigoPostal { get; set; }
        public string ZonaPostal { get; set; }
        public string NumCasaApto { get; set; }
        public string CodigoAreaMetro { get; set; }
        public Nullable<int> Secuencial { get; set; }

        public virtual Cliente Cliente { get; set; }
        public virtual TipoDireccion TipoDireccion { get; set; }
        public virtual Provincia Provincia { get; set; }
        public virtual Canton Canton { get; set; }
        public virtual Distrito Distrito { get; set; }
    }
}
