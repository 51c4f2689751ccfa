/*
 * Integer codes 1 to 11 for the identification types of natural and legal persons, both nationals
 * and foreigners. A second set of names reuses those same codes, and three more names take codes
 * 12 to 14.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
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

        // Names used by DocumentosAPIController.Adjuntar (ID-type boxes of the forms).
        public const int CEDULA_IDENTIDAD = PersonaFisicaNacional;
        /// <summary>
        /// The aliases are the same constant values as the long names, so they compare equal. For
        /// example, CEDULA_RESIDENCIA is 2 and DIMEX is 11.
        /// </summary>
        public const int CEDULA_RESIDENCIA = PersonaFisicaExtranjeraResidente_Permanente;
        /// <summary>
        /// Temporal residents share code 3 with the residence and work permit. Codes 4, 5 and 6
        /// have no alias here.
        /// </summary>
        public const int PERMISO_RESIDIR_TRABAJAR = PersonaFisicaExtranjeraResidente_Temporal;
        public const int REFUGIADO = PersonaFisicaExtranjeraResidente_Refugiado;
        public const int DIMEX = IdentificacionUnicaExtranjero;
        public const int PASAPORTE = Pasaporte;
        public const int CEDULA_JURIDICA = PersonaJuridicaNacional;
        public const int CEDULA_JURIDICA_NO_CIUDADANO = PersonaJuridicaExtranjera_NoFinanciera;
        // No code from 1 to 11 stands for these, so no client has them.
        public const int FRONTERIZO = 12;
        public const int INDIGENA = 13;
        public const int DIPLOMATICO = 14;
    }
}
