namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons
{
    /// <summary>
    /// Fields for a cross-sale; limits and debt level arrive as text, and only the approved limit
    /// is numeric.
    /// </summary>
    public class VentaCruzadaFields
    {
        /// <summary>
        /// Resultado de la operación
        /// </summary>
        public Transaccion ResultadoTransaccion { get; set; }

        /// <summary>
        /// Limite propuesto.
        /// </summary>
        public string LimitePropuesto { get; set; } = null;

        /// <summary>
        /// Nivel de endeudamiento del cliente.
        /// </summary>
        public string NivelEndeudamiento { get; set; } = null;

        /// <summary>
        /// Indica si es la primera firma
        /// </summary>
        public bool EsPrimeraFirma { get; set; }

        /// <summary>
        /// Límite aprobado
        /// </summary>
        public decimal LimiteAprobado { get; set; } = 0;
        /// <summary>
        /// Constructor por defecto que inicializa el resultado de la transacción.
        /// </summary>
        public VentaCruzadaFields()
        {
            // Starts as a success; EsPrimeraFirma is false and LimiteAprobado 0 until set.
            ResultadoTransaccion = new Transaccion();
        }
    }
}
