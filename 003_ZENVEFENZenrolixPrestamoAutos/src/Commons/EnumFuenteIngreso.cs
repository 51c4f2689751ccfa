/*
 * Four-letter string codes for a client's source of income: private or public salaried work,
 * independent work with or without a profession, mixed income, or a pension.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class EnumFuenteIngreso
    {
        public const string ASALARIADO_EMP_PRIVADA = "AEPR";
        public const string ASALARIADO_EMP_PUBLICA = "AEPU";
        public const string NO_PROFESIONAL_INDEPENDIENTE = "INDN";
        public const string PROFESIONAL_INDEPENDIENTE = "INDP";
        public const string INGRESOS_MIXTOS = "MIXT";
        public const string PENSIONADO = "PENS";
    }
}
