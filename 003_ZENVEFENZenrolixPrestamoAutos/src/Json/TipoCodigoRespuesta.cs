/*
 * Implicit values from zero, so EXITOSO is also the unset default.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public enum TipoCodigoRespuesta
    {
        EXITOSO,
        ERROR,
        ADVERTENCIA
    }
}
