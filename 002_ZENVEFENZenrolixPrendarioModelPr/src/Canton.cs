/*
 * Maps a canton catalog row that belongs to a province and owns its districts and the client
 * addresses placed in it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.Canton")]
    public partial class Canton
    {
        public Canton()
        {
            this.DireccionCliente = new HashSet<DireccionCliente>();
            this.Distrito = new HashSet<Distrito>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCanton { get; set; }
        /// <summary>
        /// Not nullable, unlike most foreign keys in this model, so every canton carries a province
        /// id. If the caller never sets it, the value 0 is stored.
        /// </summary>
        public int IdProvincia { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual Provincia Provincia { get; set; }
        public virtual ICollection<DireccionCliente> DireccionCliente { get; set; }
        public virtual ICollection<Distrito> Distrito { get; set; }
    }
}
