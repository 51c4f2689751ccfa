/*
 * Maps the vehicle-category catalog and the guarantees that use each category. The constructor
 * sets that collection to an empty set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    [Table("Catalogos.CategoriaVehiculo")]
    public partial class CategoriaVehiculo
    {
        public CategoriaVehiculo()
        {
            this.Garantia = new HashSet<Garantia>();
        }

        /// <summary>
        /// The caller assigns this, not the database, so two new rows with the same value clash on
        /// save.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IdCategoriaVehiculo { get; set; }
        [StringLength(100)]
        public string Descripcion { get; set; }
        public Nullable<bool> Estado { get; set; }

        public virtual ICollection<Garantia> Garantia { get; set; }
    }
}
