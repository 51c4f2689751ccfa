
/*
 * Values run implicitly from zero, so an unset field reads Creada.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public enum EnumEstadoCotiza
    {
        Creada,
        Enviada,
        Eliminada

    }
}
