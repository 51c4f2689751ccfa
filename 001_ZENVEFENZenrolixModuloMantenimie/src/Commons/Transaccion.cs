namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons
{
    /// <summary>
    /// Objeto que contiene el resultado de una transacción con múltiples capas.
    /// </summary>
    public class Transaccion
    {
        /// <summary>
        /// Toma el valor 'false' si la transacción falló y 'true' si la transacción fue exitosa.
        /// </summary>
        public bool Resultado { get; set; }

        /// <summary>
        /// Campo para definir el cuerpo de un error cuando la operación falle. Este campo está vacío si el campo 'Resultado' tiene el valor TRUE.
        /// </summary>
        public string Error { get; set; } = null;

        /// <summary>
        /// Constructor que inicializa el campo 'Resultado' como positivo.
        /// </summary>
        public Transaccion()
        {
            // Every result starts as a success, so any failing layer must set Resultado to false
            // and fill Error, which stays null otherwise.
            Resultado = true;
        } 
    }
}
