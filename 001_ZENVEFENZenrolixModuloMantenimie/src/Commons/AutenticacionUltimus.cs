using System;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons
{
    /// <summary>
    /// Outcome of an authentication attempt; a new instance reports a successful operation but an
    /// unauthenticated user.
    /// </summary>
    public class AutenticacionUltimus
    {
        /// <summary>
        /// Resultado de la operación
        /// </summary>
        public Transaccion ResultadoTransaccion { get; set; }

        /// <summary>
        /// True si el usuario se autenticó
        /// </summary>
        public Boolean Autenticado { get; set; }

        /// <summary>
        /// Ruta de la firma
        /// </summary>
        public String RutaFirma { get; set; }

        /// <summary>
        /// Constructor que inicializa el resultado exitoso.
        /// </summary>
        public AutenticacionUltimus()
        {
            ResultadoTransaccion = new Transaccion();
            // Stays false until authentication succeeds.
            Autenticado = false;
        }
    }
}
