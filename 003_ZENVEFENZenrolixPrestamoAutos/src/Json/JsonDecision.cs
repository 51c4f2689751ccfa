/*
 * Extends the approval-data model with a decision history list, a response code and description,
 * descriptive texts for decision, exceptions, recommendation and reason, and four signature slots,
 * each paired with a user field.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonDecision : ZENVEFEN.Zenrolix.PrendarioModel.Prendario.DatosAprobacion
    {
        public JsonDecision()
        {
            // The history list is created up front so callers can add entries without a null
            // check; assigning the property later replaces this empty list.
            this.historialDecision = new List<ZENVEFEN.Zenrolix.PrendarioModel.Prendario.HistorialDecision>();
        }

        public List<ZENVEFEN.Zenrolix.PrendarioModel.Prendario.HistorialDecision> historialDecision { get; set; }
        public string CodigoRespuesta { get; set; }
        public string DescripcionRespuesta { get; set; }
        public string DescripcionDecision { get; set; }
        public string DescripcionExcepcion1 { get; set; }
        public string DescripcionExcepcion2 { get; set; }
        public string DescripcionRecomendacion { get; set; }
        public string DescripcionMotivo { get; set; }
        public string Firma1 { get; set; }
        public string Firma2 { get; set; }
        public string Firma3 { get; set; }
        public string Firma4 { get; set; }
        public string UsuarioFirma1 { get; set; }
        public string UsuarioFirma2 { get; set; }
        public string UsuarioFirma3 { get; set; }
        public string UsuarioFirma4 { get; set; }
    }
}
