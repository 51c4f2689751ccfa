
/*
 * Numbering begins at 1, leaving zero, the default, outside every member.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public enum EnumTipoTasaReferencia
    {
        TBP = 1,
        LIBOR = 2
    }
}
