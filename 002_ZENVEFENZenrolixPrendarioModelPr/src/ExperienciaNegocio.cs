namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.ExperienciaNegocio")]
    public partial class ExperienciaNegocio
    {
        /// <summary>
        /// Only Descripcion is mapped, so the table gets an id of its own.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdExperienciaNegocio { get; set; }
        public string Descripcion { get; set; }
    }
}
