/*
 * Integer approval states for a case: 0 for not defined, 1 for approved and 2 for pre-approved.
 */
using ZENVEFEN.Zenrolix.PrendarioModel;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class EnumTipoAprobacionCaso
    {
        public const int NoDefinido = 0;
        public const int Aprobado = 1;
        public const int PreAprobado = 2;
    }
}
