namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.Distrito")]
    public partial class Distrito
    {
        public Distrito()
        {
            this.DireccionCliente = new HashSet<DireccionCliente>();
        }

        /// <summary>
        /// District ids repeat across cantons: the key is district id plus canton id, in the order the
        /// foreign key of DireccionCliente names them.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdDistrito { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCanton { get; set; }
        public string Descripcion { get; set; }

        public virtual Canton Canton { get; set; }
        public virtual ICollection<DireccionCliente> DireccionCliente { get; set; }
    }
}
