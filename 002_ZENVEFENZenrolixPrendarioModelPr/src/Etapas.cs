/*
 * Maps Catalogos.Etapas, where each row belongs to one Procesos row through IdProceso, the id
 * behind the Procesos navigation.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.Etapas")]
    public partial class Etapas
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdEtapa { get; set; }
        /// <summary>
        /// Non-nullable, so every row must carry a process id.
        /// </summary>
        public int IdProceso { get; set; }
        public string DescripcionEtapa { get; set; }

        public virtual Procesos Procesos { get; set; }
    }
}
