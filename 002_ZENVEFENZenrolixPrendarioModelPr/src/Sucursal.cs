namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("Catalogos.Sucursal")]
    public partial class Sucursal
    {
        /// <summary>
        /// Starts the collections empty so Add works on a new Sucursal.
        /// </summary>
        public Sucursal()
        {
            this.FormaDesembolso = new HashSet<FormaDesembolso>();
            this.Solicitud = new HashSet<Solicitud>();
        }

        /// <summary>
        /// The caller assigns this key. Solicitud.IdSucursal stores it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdSucursal { get; set; }

        [StringLength(50)]
        public string Descripcion { get; set; }

        /// <summary>
        /// Nullable status flag.
        /// </summary>
        public bool? Estado { get; set; }

        public virtual ICollection<FormaDesembolso> FormaDesembolso { get; set; }

        public virtual ICollection<Solicitud> Solicitud { get; set; }
    }
}
