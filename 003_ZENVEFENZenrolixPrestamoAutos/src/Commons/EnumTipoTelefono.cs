/*
 * String phone-type codes: DC is work and DM is home, and a trailing F marks a fax and a trailing
 * M marks a mobile.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class EnumTipoTelefono
    {
        public const string LABORAL = "DC";
        public const string FAX_LABORAL = "DCF";
        public const string CELULAR_LABORAL = "DCM";
        public const string RESIDENCIAL = "DM";
        public const string FAX_RESIDENCIAL = "DMF";
        public const string CELULAR_PERSONAL = "DMM";
    }
}
