using ZENVEFEN.Zenrolix.PrestamoAutos.Helpers;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public enum EnumTipoSolicitante
    {
        /// <summary>
        /// Values 5 to 7 are the insured roles; the values are explicit, so appending a member
        /// keeps them stable.
        /// </summary>
        Deudor = 1,
        Codeudor = 2,
        Fiador = 3,
        FiadorJurídico = 4,
        AseguradoDeudor= 5,
        AseguradoCodeudor = 6,
        AseguradoOtro = 7
        
    }
}
