// Stand-in for core banking's general services (WCFServiciosGenerales.IServicios: credit bureau data, slip numbers,
// income rules, client lookup), which can't be had. Answers are derived from each request, the clients and operations
// kept in CoreBancario and its settings. errCode "00" is success, "99" a technical error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales;

namespace Servicios
{
    public class ServiciosGenerales : IServicios
    {
        static readonly Dictionary<string, int> boletas = new Dictionary<string, int>();

        static T Responder<T>(Func<T> respuesta) where T : BaseResponse, new()
        {
            try
            {
                T r = respuesta();
                r.errCode = r.errCode ?? "00";
                r.errMessage = r.errMessage ?? "";
                return r;
            }
            catch (Exception ex)
            {
                return new T { errCode = "99", errMessage = ex.Message };
            }
        }

        // Credit bureau (CIC) data of a client. opcion "1": its debts with this bank (the operations kept for it);
        // opcion "2": its salary record (from the income core banking holds for it).
        public ObtenerDatosCICBDResponse ObtenerDatosCICBD(ObtenerDatosCICBDRequest req)
        {
            return Responder(() =>
            {
                XElement cliente = CoreBancario.BuscarCliente(req.identificacion);
                string ente = cliente == null ? "" : CoreBancario.Texto(cliente, "DatosGenerales/co_ente");
                var resultado = new XElement("Resultado");
                if (req.opcion == "1")
                {
                    resultado.Add(new XElement("Respuesta1",
                        new XElement("Registro1", new XElement("Valor1", "MONEDA")),
                        new XElement("Registro2", new XElement("Valor7", CoreBancario.Fecha(CoreBancario.FechaProceso())))));
                    List<XElement> deudas = CoreBancario.OperacionesDe(ente);
                    if (deudas.Count > 0)
                        resultado.Add(new XElement("Respuesta3", deudas.Select(o => new XElement("Deuda",
                            new XElement("Entidad", CoreBancario.Ajuste("Entidad")),
                            new XElement("Id.Operacion", CoreBancario.Texto(o, "num_operacion"))))));
                }
                else if (req.opcion == "2" && cliente != null && cliente.Element("FuentesIngreso") != null)
                {
                    XElement fuente = cliente.Element("FuentesIngreso").Element("FuenteIngreso");
                    decimal bruto = CoreBancario.Numero(CoreBancario.Texto(fuente, "mo_sueldo"));
                    if (CoreBancario.Texto(fuente, "co_moneda") == "0")
                        bruto *= CoreBancario.AjusteNumero("TipoCambioVenta");
                    decimal neto = CoreBancario.SalarioNeto(bruto);
                    decimal cuotas = CoreBancario.OperacionesDe(ente).Sum(o => CoreBancario.Numero(CoreBancario.Texto(o, "cuota")));
                    resultado.Add(new XElement("Respuesta5",
                        new XElement("Constancia_Sal_Bruto", CoreBancario.Monto(bruto)), new XElement("Constancia_Otros_Ing", "0.00"),
                        new XElement("Constancia_Sal_Neto", CoreBancario.Monto(neto)), new XElement("TransAnterior", CoreBancario.Monto(bruto)),
                        new XElement("Anterior", CoreBancario.Monto(bruto)), new XElement("Actual", CoreBancario.Monto(bruto)),
                        new XElement("IngBrutoCPA", "0.00"), new XElement("IngNetoCPA", "0.00"), new XElement("TipoCliente", "1")),
                        new XElement("Respuesta4",
                        new XElement("Modelo_Salario", CoreBancario.Monto(neto)),
                        new XElement("Nivel_Endeudamiento", neto == 0 ? "0" : Math.Round(cuotas / neto, 4).ToString(System.Globalization.CultureInfo.InvariantCulture)),
                        new XElement("CIC", "1"), new XElement("Pago_Historico", "ph1"), new XElement("tot_salario_bru", CoreBancario.Monto(bruto))));
                }
                return new ObtenerDatosCICBDResponse { resultado = resultado.ToString(SaveOptions.DisableFormatting) };
            });
        }

        // Slip numbers per object: each call takes two (the caller uses NumeroBoleta - 1 and NumeroBoleta).
        public ObtenerNumeroBoletaResponse ObtenerNumeroBoleta(ObtenerNumeroBoletaRequest req)
        {
            return Responder(() =>
            {
                string objeto = req.NumObjeto ?? "";
                lock (boletas)
                {
                    int ultima;
                    if (!boletas.TryGetValue(objeto, out ultima))
                        ultima = (int)CoreBancario.AjusteNumero("Boleta.Inicial") - 1;
                    boletas[objeto] = ultima + 2;
                    return new ObtenerNumeroBoletaResponse { NumeroBoleta = ultima + 2 };
                }
            });
        }

        // Social stratum from the total income in colones (dollars at the rate given) and the thresholds of the settings.
        public ObtenerEstratoSocialResponse ObtenerEstratoSocial(ObtenerEstratoSocialRequest req)
        {
            return Responder(() =>
            {
                decimal total = req.TotalIngresoBrutoCol + req.TotalIngresoBrutoDol * req.TasaCambio;
                var estrato = CoreBancario.AjusteTabla("EstratoSocial").FirstOrDefault(e => total >= e.Value);
                return new ObtenerEstratoSocialResponse { EstratoSocial = estrato.Key ?? "D" };
            });
        }

        // Payment capacity level from the debt ratio given; no income at all is the lowest level.
        public ObtenerNivelCapacidadPagoDeudorResponse ObtenerNivelCapacidadPagoDeudor(ObtenerNivelCapacidadPagoDeudorRequest req)
        {
            return Responder(() =>
            {
                double ingreso = req.IngresoNetoColones + req.IngresoNetoDolares * req.TasaCambio;
                var nivel = CoreBancario.AjusteTabla("CapacidadPago").FirstOrDefault(n => req.PorcEndeudamiento <= n.Value);
                return new ObtenerNivelCapacidadPagoDeudorResponse { NivelCapacidadPago = ingreso <= 0 || nivel.Key == null ? "cp4" : nivel.Key };
            });
        }

        // Foreign-currency generator class: a dollar loan is covered by dollar income, or else its instalment in colones
        // is weighed against the whole income; a colón loan is not classified.
        public ClasificaGeneradorMonedaResponse ClasificaGeneradorMoneda(ClasificaGeneradorMonedaRequest req)
        {
            return Responder(() =>
            {
                decimal cuota = CoreBancario.Numero(req.CuotaPrestamo), tasa = CoreBancario.Numero(req.TasaCambio);
                decimal colones = CoreBancario.Numero(req.TotalIngresoNetoColones), dolares = CoreBancario.Numero(req.TotalIngresoNetoDolares);
                string categoria;
                if ((req.Moneda ?? "").ToUpper().IndexOf("DOL") < 0)
                    categoria = "NO APLICA";
                else if (dolares >= cuota)
                    categoria = "GENERADOR DE MONEDA EXTRANJERA";
                else if (colones + dolares * tasa > 0 && cuota * tasa / (colones + dolares * tasa) <= CoreBancario.AjusteNumero("GeneradorMoneda.LimiteBajoRiesgo"))
                    categoria = "NO GENERADOR DE MONEDA EXTRANJERA DE BAJO RIESGO";
                else
                    categoria = "NO GENERADOR DE MONEDA EXTRANJERA DE ALTO RIESGO";
                return new ClasificaGeneradorMonedaResponse { CategoriaGenerador = categoria };
            });
        }

        // Net salary of each gross salary given (the dollar one taxed at its colón value).
        public ObtenerSalarioNetoResponse ObtenerSalarioNeto(ObtenerSalarioNetoRequest req)
        {
            return Responder(() => new ObtenerSalarioNetoResponse
            {
                SalarioNetoColones = Math.Round(CoreBancario.SalarioNeto(req.SalarioBrutoCol), 2),
                SalarioNetoDolares = req.TasaCambio == 0 ? 0 : Math.Round(CoreBancario.SalarioNeto(req.SalarioBrutoDol * req.TasaCambio) / req.TasaCambio, 2)
            });
        }

        // Credit bureau evaluation: "2" (unfavourable) with lawsuits, bad references or a debt in arrears, else "1".
        public EvaluarCICResponse EvaluarCIC(EvaluarCICRequest req)
        {
            return Responder(() =>
            {
                Func<string, bool> si = v => new[] { "S", "SI", "1", "TRUE" }.Contains((v ?? "").Trim().ToUpper());
                XElement cliente = CoreBancario.BuscarCliente(req.identificacion);
                bool mora = cliente != null && CoreBancario.OperacionesDe(CoreBancario.Texto(cliente, "DatosGenerales/co_ente"))
                    .Any(o => CoreBancario.Numero(CoreBancario.Texto(o, "dias_mora")) > 0);
                return new EvaluarCICResponse { resultadoCIC = si(req.juicios) || si(req.malas_ref) || mora ? "2" : "1" };
            });
        }

        // Risk category: the levels (the digit in each code, 1 best) of arrears, payment history and capacity add up
        // to a position in the categories of the settings.
        public ObtenerCategoriaRiesgoResponse ObtenerCategoriaRiesgo(ObtenerCategoriaRiesgoRequest req)
        {
            return Responder(() =>
            {
                Func<string, int> nivel = c => Math.Max(1, (int)CoreBancario.Numero(new string((c ?? "").Where(char.IsDigit).ToArray())));
                string[] categorias = CoreBancario.Ajuste("CategoriaRiesgo").Split('|');
                int posicion = nivel(req.Morosidad) + nivel(req.PagoHistorico) + nivel(req.CapacidadPago) - 3;
                return new ObtenerCategoriaRiesgoResponse { resultado = categorias[Math.Min(posicion, categorias.Length - 1)] };
            });
        }

        // A client core banking knows, by identification; "01" when it knows none.
        public ObtenerInformacionClienteResponse ObtenerInformacionCliente(ObtenerInformacionClienteRequest req)
        {
            return Responder(() =>
            {
                XElement cliente = CoreBancario.BuscarCliente(req.Cedula);
                if (cliente == null)
                    return new ObtenerInformacionClienteResponse { errCode = "01", errMessage = "Cliente no encontrado: " + req.Cedula };
                XElement g = cliente.Element("DatosGenerales");
                Func<string, string> t = n => CoreBancario.Texto(g, n);
                string[] estados = { "C:CASADO", "D:DIVORCIADO", "S:SOLTERO", "U:UNION LIBRE", "V:VIUDO" };
                var direcciones = cliente.Descendants("Direccion").ToList();
                return new ObtenerInformacionClienteResponse
                {
                    cliente = new ClienteCobis
                    {
                        Identificacion = t("de_cedula") != "" ? t("de_cedula") : t("de_pasaporte"),
                        PrimerNombre = t("de_primer_nombre"), SegundoNombre = t("de_segundo_nombre"),
                        PrimerApellido = t("de_apellido_paterno"), SegundoApellido = t("de_apellido_materno"),
                        LugarNacimiento = "", Nacionalidad = "",
                        FechaNacimiento = CoreBancario.TextoFecha(t("fe_nacimiento")),
                        FechaExpiracionCedula = CoreBancario.TextoFecha(t("fe_vencimiento")),
                        Genero = t("co_sexo") == "F" ? "FEMENINO" : t("co_sexo") == "M" ? "MASCULINO" : "",
                        Dependientes = "0",
                        EstadoCivil = estados.Where(e => e.StartsWith(t("co_estado_civil") + ":")).Select(e => e.Substring(2)).FirstOrDefault() ?? ""
                    },
                    direcciones = direcciones.Select(d => new Direccion { provincia = "", canton = "", distrito = "", direccionSena = CoreBancario.Texto(d, "de_direccion_exacta") }).ToList(),
                    telefonos = direcciones.SelectMany(d => d.Descendants("Telefono"))
                        .Where(f => CoreBancario.Texto(f, "co_tipo") == "1" || CoreBancario.Texto(f, "co_tipo") == "4")
                        .Select(f => new TelefonoCobis { tipo = CoreBancario.Texto(f, "co_tipo") == "1" ? "Residencial" : "Celular", numero = CoreBancario.Texto(f, "de_telefono") }).ToList()
                };
            });
        }
    }
}
