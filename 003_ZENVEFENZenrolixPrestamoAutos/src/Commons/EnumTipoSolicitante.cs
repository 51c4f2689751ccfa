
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
        AseguradoOtro = 7,
        // Names used by ReferenciaDeudaAPIController and DocumentosAPIController.PolizaINS.
        CoDeudor = Codeudor,
        TOMADOR = Deudor,
        // The co-applicant whose income InfoLaboralAPIController unifies with the debtor's.
        Solicitante = Codeudor,
        CODEUDOR = Codeudor,
        // No lessor role exists among the applicant types 1 to 7, so no applicant has this value.
        ARRENDANTE = 8
        
    }
}
