/*
 * Maps Catalogos.PropositoCredito: an integer-keyed row with a description and four text codes,
 * referenced by many Solicitud rows through its collection.
 */
namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Catalogos.PropositoCredito")]
    public partial class PropositoCredito
    {
        public PropositoCredito()
        {
            // Empty at construction so Solicitud rows can be attached to a new instance straight
            // away.
            this.Solicitud = new HashSet<Solicitud>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdPropositoCredito { get; set; }
        public string Descripcion { get; set; }
        public string IdActividadEconomica { get; set; }
        public string IdDestino { get; set; }
        public string IdNaturalezaGasto { get; set; }
        public string IdOrigenRecursos { get; set; }

        public virtual ICollection<Solicitud> Solicitud { get; set; }
    }
}
