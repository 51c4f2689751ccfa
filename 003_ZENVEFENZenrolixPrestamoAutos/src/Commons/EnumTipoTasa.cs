/*
 * Explicit values 1 and 2; a default zero names neither member.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public enum EnumTipoTasa
    {
        FIJA = 1,
        VARIABLE = 2

    }
}
