
/*
 * Implicit values: Colones is 0, the default, and Dolares is 1.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public enum EnumMoneda
    {
        Colones,
        Dolares
    }
}
