/*
 * Carries the options for a combo box as pairs of an integer ID and a description, together with a
 * transaction result. The constructor sets both to non-null values, and the item list starts
 * empty.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class ComboBoxDataSource
    {
        public ComboBoxDataSource()
        {
            this.ResultadoTransaccion = new Transaccion();
            this.Items = new List<ComboBoxItem>();
        }

        public Transaccion ResultadoTransaccion { get; set; }
        public List<ComboBoxItem> Items { get; set; }
    }

    public class ComboBoxItem
    {
        public int ID { get; set; }
        public string DESC { get; set; }
    }
}
