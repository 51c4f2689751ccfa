// Stand-in for core banking's savings-account service (WCFServiciosCobisGenerales.Pasivas.IPasivas), which can't be had.
// CrearCuenta opens an account for a client core banking knows (its ente), numbered incrementally, and keeps it in
// CoreBancario. errCode "00" is success, "01" a rejection, "99" a technical error.
using System;
using System.Xml.Linq;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosCobisGenerales.Pasivas;

namespace Servicios
{
    public class Pasivas : IPasivas
    {
        public CrearCuentaResponse CrearCuenta(CrearCuentaRequest req)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(req.Ente) || CoreBancario.ClientePorEnte(req.Ente.Trim()) == null)
                    return new CrearCuentaResponse { errCode = "01", errMessage = "El ente '" + req.Ente + "' no existe en el MIS." };
                string numero = CoreBancario.Siguiente("Cuenta").ToString();
                string codigo = string.IsNullOrWhiteSpace(req.Moneda) ? "20" : req.Moneda.Trim();
                // The account's currency as the app numbers currencies (MonedaCuenta.<bank code> in the settings).
                string moneda = CoreBancario.Ajuste("MonedaCuenta." + codigo);
                if (moneda == "") moneda = codigo;
                lock (CoreBancario.Bloqueo)
                    CoreBancario.Cuentas.Add(new XElement("Cuenta",
                        new XElement("NUMCTA", numero), new XElement("MONEDACTA", moneda), new XElement("Ente", req.Ente.Trim()),
                        new XElement("TipoProducto", req.TipoProducto), new XElement("TipoCuentaNueva", req.TipoCuentaNueva),
                        new XElement("NumeroOperacion", req.NumeroOperacion), new XElement("CodigoOficina", req.CodigoOficina),
                        new XElement("CodigoOficial", req.CodigoOficial), new XElement("Incidente", req.Incidente),
                        new XElement("EnvioEstadoCuenta", req.CoEnvioEstadoCuenta + req.SecEnvioEstadoCuenta),
                        new XElement("MontoApertura", CoreBancario.Monto(CoreBancario.Numero(req.MontoApertura))),
                        new XElement("FechaApertura", CoreBancario.Fecha(CoreBancario.FechaProceso()))));
                return new CrearCuentaResponse
                {
                    errCode = "00",
                    errMessage = "",
                    resultado = new XElement("Resultado", new XElement("CuentaAhorros", new XElement("CUENTA",
                        new XElement("NUMCTA", numero), new XElement("MONEDACTA", moneda)))).ToString(SaveOptions.DisableFormatting)
                };
            }
            catch (Exception ex)
            {
                return new CrearCuentaResponse { errCode = "99", errMessage = ex.Message };
            }
        }
    }
}
