/*
 * Defines small code-and-description containers: a catalogue entry and an officer-lookup response
 * that both carry the base metadata, plus officer and account entries that do not.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonCatalogos : BaseJsonMetadata
    {
        public string codigo { get; set; }
        public string descripcion { get; set; }
    }

    public class JsonConsultarOficialNombreResponse : BaseJsonMetadata
    {
        /// <summary>
        /// No constructor creates this list, so it is null until assigned.
        /// </summary>
        public List<JsonConsultarOficialNombre> oficiales { get; set; }
    }

    public class JsonConsultarOficialNombre
    {
        public string codigo { get; set; }
        public string descripcion { get; set; }
        public string login { get; set; }
    }

    public class JsonConsultarCuentas
    {
        public string codigo { get; set; }
        public string numcuenta { get; set; }
        public string descripcion { get; set; }
    }
}
