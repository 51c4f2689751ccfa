/*
 * Each value is a literal step name with the AU_ prefix. Because they are strings, any difference
 * in spelling or case from a step name used elsewhere makes a different name.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    /// <summary>
    /// Gestiona el nombre de las etapas de activacion de las tareas en Ultimus.
    /// </summary>
    public class EnumEtapas
    {
        public const string EtapaAprobacion1 = "AU_Aprobacion_1";
        public const string EtapaAprobacion2 = "AU_Aprobacion_2";
        public const string EtapaInforma = "AU_Informa";
        public const string EtapaVbModificacionCaratula = "AU_Vb_Modif_Caratula";
        public const string EtapaVbAprobacionCaratula = "AU_Vb_Aprob_Caratula";
        public const string EtapaSeguros = "AU_Seguros";
        public const string EtapaCrearOperacion = "AU_Crear_Oper";
        public const string EtapaFirmaDocumentos = "AU_Firma_Doc";
        public const string EtapaLiquidacion = "AU_Liquidacion";
        /// <summary>
        /// The quoting step uses the shortened name AU_Cotiza.
        /// </summary>
        public const string EtapaCotizacion = "AU_Cotiza";
    }
}
