/*
 * Values start at 1, so a default zero matches no member.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public enum EnumFuncionalidadCuenta
    {
        SinDefinir = 1,
        CuentaPolizaVehiculo = 2
    }
}
