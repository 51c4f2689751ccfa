using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons
{
    /// <summary>
    /// Objeto con parámetros para inicializar un ComboBox
    /// </summary>
    public class ComboBoxDataSource
    {
        /// <summary>
        /// Resultado de la operación
        /// </summary>
        public Transaccion ResultadoTransaccion { get; set; }

        /// <summary>
        /// Lista del combo box
        /// </summary>
        public List<ComboBoxItem> Items { get; set; }
       
        /// <summary>
        /// Constructor que inicializa el resultado exitoso.
        /// </summary>
        public ComboBoxDataSource()
        {
            // Starts as a success; callers flag failures by setting Resultado to false.
            ResultadoTransaccion= new Transaccion();
            // Items starts empty rather than null, so callers can add or iterate without a check.
            Items = new List<ComboBoxItem>();
        }
    }

    /// <summary>
    /// Representa un item de una lista
    /// </summary>
    public class ComboBoxItem
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Descripción (Valor visible del select)
        /// </summary>
        public string DESC { get; set; }
    }
}
