namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons
{
    /// <summary>
    /// Objeto que contiene las propiedades de una variable.
    /// </summary>
    public class UltimusVariable
    {
        public string Nombre { get; set; }

        /// <summary>
        /// The value is held as text; both properties start null.
        /// </summary>
        public string Valor { get; set; }
    }
}
