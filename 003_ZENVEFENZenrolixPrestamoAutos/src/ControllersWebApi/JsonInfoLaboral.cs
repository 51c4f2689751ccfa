/*
 * Response payload that carries a list of InformacionLaboralCliente records along with the fields
 * inherited from JsonResponseBase.
 */
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public class JsonInfoLaboral: JsonResponseBase
    {
        public System.Collections.Generic.List<InformacionLaboralCliente> InformacionLaboralClienteList { get; set; }
    }
}
