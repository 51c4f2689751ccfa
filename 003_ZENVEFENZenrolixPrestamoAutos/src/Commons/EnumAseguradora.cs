namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    /// <summary>
    /// Insurer codes. OTRA stands for any insurer not listed here.
    /// </summary>
    public class EnumAseguradora
    {
        public const int INS = 1;
        public const int MAPFRE = 2;
        public const int OTRA = 3;
        public const int DS = 4;
        // CotizacionAPIController.ObtenerCotizacion prices FEDPA's auto insurance at zero, without an insurer
        // service; FEDPA has no code of its own here, so it is one of the others.
        public const int FEDPA = OTRA;
    }
}
