namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.MantenimientoCatalogos")]
    public partial class MantenimientoCatalogos
    {
        /// <summary>
        /// One row per maintainable catalogue, named by Catalogo; Vista is the page that edits it.
        /// </summary>
        [Key]
        public string Catalogo { get; set; }
        public string Vista { get; set; }
        public Nullable<bool> Estado { get; set; }
    }
}
