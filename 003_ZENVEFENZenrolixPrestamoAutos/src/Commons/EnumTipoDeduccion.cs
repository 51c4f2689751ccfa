namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    /// <summary>
    /// Deduction types of ParamDeduccionFormalizaPrenda (IdTipoDeduccion): stamp duties and pledge
    /// registration.
    /// </summary>
    public enum EnumTipoDeduccion
    {
        TIMBRES = 1,
        CONSTITUCION_DE_PRENDA = 2
    }
}
