namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Global.EmailCliente")]
    public partial class EmailCliente
    {
        /// <summary>
        /// E-mail ids are numbered per client, so the key is e-mail id plus client id (like
        /// TelefonoCliente).
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdEmail { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCliente { get; set; }
        public Nullable<int> IdTipoEmail { get; set; }
        public string Email { get; set; }
        public Nullable<int> Secuencial { get; set; }

        public virtual Cliente Cliente { get; set; }
        public virtual TipoEmail TipoEmail { get; set; }
    }
}
