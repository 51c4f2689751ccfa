/*
 * Maps the insurer catalog. Each insurer owns sets of agents, insurance calculation parameters and
 * insurance items, all created empty so new instances can take children without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.Aseguradora")]
    public partial class Aseguradora
    {
        public Aseguradora()
        {
            this.AgenteSeguro = new HashSet<AgenteSeguro>();
            this.ParamCalculoSeguro = new HashSet<ParamCalculoSeguro>();
            this.RubroSeguro = new HashSet<RubroSeguro>();
        }

        /// <summary>
        /// The caller must set this before insert, since the database does not generate it.
        /// AgenteSeguro.IdAseguradora holds the same int type and may be null.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdAseguradora { get; set; }
        [StringLength(50)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<AgenteSeguro> AgenteSeguro { get; set; }
        public virtual ICollection<ParamCalculoSeguro> ParamCalculoSeguro { get; set; }
        public virtual ICollection<RubroSeguro> RubroSeguro { get; set; }
    }
}
