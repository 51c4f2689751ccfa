/*
 * Groups formalization-condition data: a request holding a list of condition-and-request id pairs,
 * and a response holding one condition model with its id and description.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonCondicionesFormalizacion : BaseJsonMetadata
    {
        /// <summary>
        /// No constructor creates this list, so it is null until assigned.
        /// </summary>
        public List<JsonCondicionesFormalizacionSolicitud> CondicionesFormalizacionSolicitud { get; set; }

    }

    public class JsonCondicionesFormalizacionSolicitud
    {
        public int IdCondicionesFormalizacion { get; set; }
        public int IdSolicitud { get; set; }

    }

    public class JsonCondicionesFormalizacionRespons : BaseJsonMetadata
    {
        public ZENVEFEN.Zenrolix.PrendarioModel.Prendario.CondicionesFormalizacion CondicionesFormalizacion { get; set; }
        public int IdCondicionesFormalizacion { get; set; }
        public string DescripsionCondicionesFormalizacion { get; set; }
        
    }
    
}
