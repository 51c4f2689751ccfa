namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    /// <summary>
    /// Vehicle type codes (IdTipoVehiculo): 0 used, 1 new, as DocumentosAPIController.Cotizacion reads them.
    /// </summary>
    public enum EnumTipoVehiculo
    {
        USADO = 0,
        NUEVO = 1
    }
}
