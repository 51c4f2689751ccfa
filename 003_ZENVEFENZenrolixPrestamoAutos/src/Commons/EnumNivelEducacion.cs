
/*
 * Six members numbered 1 to 6; zero, a field's default, matches no member.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public enum EnumNivelEducacion
    {
        SIN_ESTUDIOS = 1,
        PRIMARIA_COMPLETA = 2,
        SECUNDARIA_COMPLETA = 3,
        TECNICO_COMPLETO = 4,
        UNIVERSITARIA_COMPLETA = 5,
        POSTGRADO_COMPLETO = 6
    }
}
