namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Prendario.RolUsuario")]
    public partial class RolUsuario
    {
        /// <summary>
        /// One row per user, found and replaced by user name.
        /// </summary>
        [Key]
        public string Usuario { get; set; }
    }
}
