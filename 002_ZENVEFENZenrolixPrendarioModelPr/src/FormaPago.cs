namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.FormaPago")]
    public partial class FormaPago
    {
        /// <summary>
        /// Caller-assigned key; DataFaseII.IdFormaPago may point to it or stay null.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdFormaPago { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }
    }
}
