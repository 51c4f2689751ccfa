/*
 * One-letter string codes for marital status, from C for married to V for widowed.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class EnumEstadoCivil
    {
        public const string CASADO_A = "C";
        public const string DIVORCIADO_A = "D";
        public const string SOLTERO_A = "S";
        public const string UNION_LIBRE = "U";
        public const string VIUDO_A = "V";
    }
}
