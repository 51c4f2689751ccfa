/*
 * Integer codes for what a grace period covers, from 0 for none to 5 for interest, capital and
 * auto insurance together. Combined cases have codes of their own and are not sums of the single
 * codes, since 1 + 2 = 3 means auto insurance.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class EnumGracia
    {
        public const int NoAplica = 0;
        public const int EnInteres = 1;
        public const int EnCapital = 2;
        public const int EnSeguroAuto = 3;
        public const int EnInteresEnCapital = 4;
        public const int EnInteresEnCapitalEnSeguroAuto = 5;
        // Grace condition 3 (CotizacionAPIController.ObtenerCotizacion).
        public const int CONDICION_3 = EnSeguroAuto;
    }
}
