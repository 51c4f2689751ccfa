/*
 * Maps the vehicle-body catalog and the guarantees and insurance calculation parameters that point
 * at each body type. Both sets start empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.CarroceriaVehiculo")]
    public partial class CarroceriaVehiculo
    {
        public CarroceriaVehiculo()
        {
            this.Garantia = new HashSet<Garantia>();
            this.ParamCalculoSeguro = new HashSet<ParamCalculoSeguro>();
        }

        /// <summary>
        /// The application supplies this value, because with DatabaseGeneratedOption.None the
        /// database adds none on insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCarroceriaVehiculo { get; set; }
        [StringLength(100)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<Garantia> Garantia { get; set; }
        public virtual ICollection<ParamCalculoSeguro> ParamCalculoSeguro { get; set; }
    }
}
