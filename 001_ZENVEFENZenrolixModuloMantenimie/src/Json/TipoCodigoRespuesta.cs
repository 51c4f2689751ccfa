namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Json
{
    /// <summary>
    /// Answer code of the API actions; they return its name ("EXITOSO" or "ERROR").
    /// </summary>
    public enum TipoCodigoRespuesta
    {
        EXITOSO,
        ERROR
    }
}
