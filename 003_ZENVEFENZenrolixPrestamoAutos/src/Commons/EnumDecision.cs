/*
 * Integer codes for a decision on a case: approve, reject, recommend or not recommend (1 to 4), or
 * send the case to a later step (5 to 14). There is no zero, so a default int matches none of
 * them.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class EnumDecision
    {
        public const int Aprobar = 1;
        public const int Rechazar = 2;
        public const int Recomienda = 3;
        public const int NoRecomienda = 4;
        public const int IrAModificacionCaratula = 5;
        public const int IrASeguros = 6;
        public const int IrAInforma = 7;
        public const int IrACreaOperacion = 8;
        public const int IrAFirmaDocumentos = 9;
        public const int IrALiquidación = 10;
        public const int IrAFin = 11;
        public const int IrAAprobacion1 = 12;
        public const int IrAAprobacion2 = 13;
        public const int IrACotizacion = 14;
    }
}
