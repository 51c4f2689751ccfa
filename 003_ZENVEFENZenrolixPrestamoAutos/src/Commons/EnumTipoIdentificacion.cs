namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    /// <summary>
    /// Identification type codes from 1 to 11. Any code that compares against these numbers depends
    /// on each value staying fixed.
    /// </summary>
    public class EnumTipoIdentificacion
    {
        public const int PersonaFisicaNacional = 1;
        public const int PersonaFisicaExtranjeraResidente_Permanente = 2;
        public const int PersonaFisicaExtranjeraResidente_Temporal = 3;
        public const int PersonaFisicaExtranjeraResidente_AsiladoPolitico = 4;
        public const int PersonaFisicaExtranjeraResidente_PermanentelibreCondicion = 5;
        public const int PersonaFisicaExtranjeraResidente_Rentista = 6;
        public const int PersonaFisicaExtranjeraResidente_Refugiado = 7;
        public const int Pasaporte = 8;
        public const int PersonaJuridicaNacional = 9;
        public const int PersonaJuridicaExtranjera_NoFinanciera = 10;
        public const int IdentificacionUnicaExtranjero = 11;
    }
}
