namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    /// <summary>
    /// Rate periods of a quote (CondicionesTasaCotizacion.Periodo); the first is the preferential one.
    /// </summary>
    public enum EnumPeriodoTasa
    {
        Preferencial = 1
    }
}
