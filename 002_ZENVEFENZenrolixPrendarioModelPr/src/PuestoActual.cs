/*
 * Maps Catalogos.PuestoActual: a text key and a description, which InformacionLaboralCliente
 * reaches through its PuestoActual navigation.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.PuestoActual")]
    public partial class PuestoActual
    {
        [Key]
        public string IdPuestoActual { get; set; }
        public string Descripcion { get; set; }
    }
}
