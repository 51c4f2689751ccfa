// Stand-in for core banking's general queries (ServiciosCobisConsultaGeneral.IConsultaGeneral: exchange rate, officers,
// process date), which can't be had. Answers come from the settings of CoreBancario. errCode "00" is success, "99" a
// technical error.
using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaGeneral;

namespace Servicios
{
    public class ConsultaGeneral : IConsultaGeneral
    {
        static T Responder<T>(Func<T> respuesta) where T : BaseResponse, new()
        {
            try
            {
                T r = respuesta();
                r.errCode = "00";
                r.errMessage = "";
                return r;
            }
            catch (Exception ex)
            {
                return new T { errCode = "99", errMessage = ex.Message };
            }
        }

        public ConsultarTasaCambioResponse ConsultarTasaCambio(ConsultarTasaCambioRequest req)
        {
            return Responder(() => new ConsultarTasaCambioResponse
            {
                TipoCambioCompra = CoreBancario.Monto(CoreBancario.AjusteNumero("TipoCambioCompra")),
                TipoCambioVenta = CoreBancario.Monto(CoreBancario.AjusteNumero("TipoCambioVenta"))
            });
        }

        // Officers of the branch given whose name contains the text given (all of the branch when it is empty).
        public ConsultarOficialNombreResponse ConsultarOficialNombre(ConsultarOficialNombreRequest req)
        {
            return Responder(() =>
            {
                string nombre = (req.NombreOficial ?? "").Trim().ToUpper();
                var oficiales = ConfigurationManager.AppSettings.AllKeys.Where(k => k.StartsWith("Oficial."))
                    .Select(k => ConfigurationManager.AppSettings[k].Split('|'))
                    .Where(o => o[0] == (req.CoSucursal ?? "").Trim() && o[3].ToUpper().Contains(nombre));
                return new ConsultarOficialNombreResponse
                {
                    resultado = new XElement("Resultado", new XElement("Oficiales", oficiales.Select(o => new XElement("Oficial",
                        new XElement("CODIGO", o[1]), new XElement("NOMBRE", o[3]), new XElement("LOGIN", o[2])))))
                        .ToString(SaveOptions.DisableFormatting)
                };
            });
        }

        public ConsultarFechaProcesoCobisResponse ConsultarFechaProcesoCobis(ConsultarFechaProcesoCobisRequest req)
        {
            return Responder(() =>
            {
                string fecha = CoreBancario.Fecha(CoreBancario.FechaProceso());
                return new ConsultarFechaProcesoCobisResponse
                {
                    FechaProceso = fecha,
                    resultado = new XElement("Resultado", new XElement("FechaProceso", fecha)).ToString(SaveOptions.DisableFormatting)
                };
            });
        }

        public Task<ConsultarTasaCambioResponse> ConsultarTasaCambioAsync(ConsultarTasaCambioRequest req)
        {
            return Task.FromResult(ConsultarTasaCambio(req));
        }

        public Task<ConsultarOficialNombreResponse> ConsultarOficialNombreAsync(ConsultarOficialNombreRequest req)
        {
            return Task.FromResult(ConsultarOficialNombre(req));
        }

        public Task<ConsultarFechaProcesoCobisResponse> ConsultarFechaProcesoCobisAsync(ConsultarFechaProcesoCobisRequest req)
        {
            return Task.FromResult(ConsultarFechaProcesoCobis(req));
        }
    }
}
