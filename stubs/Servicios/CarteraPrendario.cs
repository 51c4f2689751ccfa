// Stand-in for core banking's pledge-loan portfolio (ServiciosCobisCarteraPrendario.ICarteraPrendario), which can't be
// had. It keeps the operations created from the XML the app sends (strXML, its dto: templates) in CoreBancario, numbered
// incrementally, with their rate steps, co-debtors, insurances, guarantee, settlement and cancellation, and answers the
// dates and amounts derived from them. errCode "00" is success, "01" a rejection written in resultado (ERROR),
// "99" a technical error or an unknown operation.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisCarteraPrendario;

namespace Servicios
{
    public class CarteraPrendario : ICarteraPrendario
    {
        static T Responder<T>(Func<T> respuesta) where T : BaseResponse, new()
        {
            try
            {
                lock (CoreBancario.Bloqueo)
                {
                    T r = respuesta();
                    r.errCode = r.errCode ?? "00";
                    r.errMessage = r.errMessage ?? "";
                    return r;
                }
            }
            catch (Exception ex)
            {
                return new T { errCode = "99", errMessage = ex.Message };
            }
        }

        static string Xml(params object[] contenido)
        {
            return new XElement("Resultado", contenido).ToString(SaveOptions.DisableFormatting);
        }

        static XElement Operacion(string strXML, string etiqueta)
        {
            string numero = CoreBancario.Valor(strXML, etiqueta);
            XElement operacion;
            if (!CoreBancario.Operaciones.TryGetValue(numero, out operacion))
                throw new Exception("La operación '" + numero + "' no existe en cartera.");
            return operacion;
        }

        static string V(XElement operacion, string campo)
        {
            return CoreBancario.Texto(operacion, campo);
        }

        // Dates, instalments and amounts of an operation from its start date, term, payment day, grace months, amount,
        // rate and fee.
        static void Calcular(XElement o)
        {
            DateTime inicio = CoreBancario.Fecha(V(o, "fecha_inicio"), "dd/MM/yyyy");
            int plazo = (int)CoreBancario.Numero(V(o, "plazo")), dia = (int)CoreBancario.Numero(V(o, "dia_pago"));
            int graciaCapital = (int)CoreBancario.Numero(V(o, "gracia_capital")), graciaInteres = (int)CoreBancario.Numero(V(o, "gracia_interes"));
            decimal monto = CoreBancario.Numero(V(o, "monto"));
            Func<int, DateTime> pago = meses =>
            {
                DateTime f = inicio.AddMonths(meses);
                return new DateTime(f.Year, f.Month, dia <= 0 ? f.Day : Math.Min(dia, DateTime.DaysInMonth(f.Year, f.Month)));
            };
            int cuotas = Math.Max(1, plazo - graciaCapital);
            DateTime vencimiento = pago(plazo);
            decimal cuota = CoreBancario.Numero(V(o, "cuota_enviada"));
            o.SetElementValue("fe_1_pago_cap", CoreBancario.Fecha(pago(1 + graciaCapital)));
            o.SetElementValue("fe_1_pago_int", CoreBancario.Fecha(pago(1 + graciaInteres)));
            o.SetElementValue("fecha_vencim", CoreBancario.Fecha(vencimiento));
            o.SetElementValue("num_cuotas", cuotas);
            o.SetElementValue("plazo_dias", (vencimiento - inicio).Days);
            o.SetElementValue("cuota", CoreBancario.Monto(cuota > 0 ? cuota : CoreBancario.Cuota(monto, CoreBancario.Numero(V(o, "tasa")), cuotas)));
            o.SetElementValue("saldo", CoreBancario.Monto(monto));
            o.SetElementValue("monto_desembolso", CoreBancario.Monto(monto - monto * CoreBancario.Numero(V(o, "comision")) / 100));
            o.SetElementValue("nu_ope_vigentes", CoreBancario.Operaciones.Values.Count(x => V(x, "cod_cliente") == V(o, "cod_cliente") && V(x, "estado") != "ANULADA"));
        }

        // The answer read by the app three levels under Resultado.
        static string DatosOperacion(string nombre, XElement o)
        {
            return Xml(new XElement(nombre, new XElement("DatosOperacion", new XElement("Operacion",
                new[] { "num_operacion", "fecha_inicio", "fecha_vencim", "fe_1_pago_cap", "fe_1_pago_int", "num_cuotas", "plazo_dias",
                    "nu_ope_vigentes", "monto_desembolso", "cuota" }.Select(c => new XElement(c, V(o, c)))))));
        }

        public GenerarOperacionCompletaResponse GenerarOperacionCompleta(GenerarOperacionCompletaRequest req)
        {
            return Responder(() =>
            {
                string x = req.strXML, cliente = CoreBancario.Valor(x, "codCliente");
                string error = CoreBancario.ClientePorEnte(cliente) == null ? "El cliente '" + cliente + "' no existe en el MIS."
                    : CoreBancario.Numero(CoreBancario.Valor(x, "monto")) <= 0 ? "El monto de la operación debe ser mayor que cero."
                    : CoreBancario.Numero(CoreBancario.Valor(x, "plazo")) <= 0 ? "El plazo de la operación debe ser mayor que cero."
                    : CoreBancario.Valor(x, "fechaInicio").Length < 10 ? "Falta la fecha de inicio de la operación." : null;
                if (error != null)
                    return new GenerarOperacionCompletaResponse { errCode = "01", resultado = Xml(new XElement("ERROR", error)) };

                string numero = CoreBancario.Siguiente("Operacion").ToString();
                var o = new XElement("Operacion", new XElement("num_operacion", numero), new XElement("cod_cliente", cliente),
                    new XElement("solicitud", req.Solicitud), new XElement("usuario", req.Usuario), new XElement("estado", "REGISTRADA"),
                    new XElement("fecha_inicio", CoreBancario.Fecha(CoreBancario.Fecha(CoreBancario.Valor(x, "fechaInicio"), "yyyy-MM-dd"))),
                    new XElement("moneda", CoreBancario.Valor(x, "moneda")), new XElement("monto", CoreBancario.Monto(CoreBancario.Numero(CoreBancario.Valor(x, "monto")))),
                    new XElement("tasa", CoreBancario.Valor(x, "tasa")), new XElement("plazo", CoreBancario.Valor(x, "plazo")),
                    new XElement("cuota_enviada", CoreBancario.Valor(x, "cuota")), new XElement("comision", CoreBancario.Valor(x, "comision")),
                    new XElement("dia_pago", CoreBancario.Valor(x, "diaPago")), new XElement("gracia_capital", CoreBancario.Valor(x, "graciaCapital")),
                    new XElement("gracia_interes", CoreBancario.Valor(x, "graciaInteres")), new XElement("tipo_operacion", CoreBancario.Valor(x, "tOperacion")),
                    new XElement("cod_oficial", CoreBancario.Valor(x, "codOficial")), new XElement("cod_oficina", CoreBancario.Valor(x, "codOficina")),
                    new XElement("dias_mora", "0"), new XElement("Tasas"), new XElement("Codeudores"), new XElement("Seguros"));
                CoreBancario.Operaciones[numero] = o;
                Calcular(o);
                return new GenerarOperacionCompletaResponse { resultado = DatosOperacion("DatosGenerarOperacionCompleta", o) };
            });
        }

        // New start date, term and amount of an operation; the dates are derived again.
        public ActualizarOperacionCompletaResponse ActualizarOperacionCompleta(ActualizarOperacionCompletaRequest req)
        {
            return Responder(() =>
            {
                XElement o = Operacion(req.strXML, "numOperacion");
                string inicio = CoreBancario.Valor(req.strXML, "fechaInicio"), plazo = CoreBancario.Valor(req.strXML, "plazo"), monto = CoreBancario.Valor(req.strXML, "monto");
                if (inicio.Length >= 10)
                    o.SetElementValue("fecha_inicio", CoreBancario.Fecha(CoreBancario.Fecha(inicio, "yyyy-MM-dd")));
                if (CoreBancario.Numero(plazo) > 0)
                    o.SetElementValue("plazo", plazo);
                if (CoreBancario.Numero(monto) > 0)
                    o.SetElementValue("monto", CoreBancario.Monto(CoreBancario.Numero(monto)));
                o.SetElementValue("estado_etapa", req.EstadoEtapa);
                Calcular(o);
                return new ActualizarOperacionCompletaResponse { resultado = DatosOperacion("DatosActualizarOperacionCompleta", o) };
            });
        }

        // Settles (disburses) an operation with its guarantee, policy and pledged asset; a cancelled one is not settled.
        public GenerarLiquidacionCompletaResponse GenerarLiquidacionCompleta(GenerarLiquidacionCompletaRequest req)
        {
            return Responder(() =>
            {
                XElement o;
                string x = req.strXML;
                if (!CoreBancario.Operaciones.TryGetValue(CoreBancario.Valor(x, "numOperacion"), out o))
                    return new GenerarLiquidacionCompletaResponse { errCode = "01", resultado = Xml(new XElement("ERROR", "La operación '" + CoreBancario.Valor(x, "numOperacion") + "' no existe en cartera.")) };
                bool anulada = V(o, "estado") == "ANULADA";
                if (!anulada)
                {
                    o.SetElementValue("estado", "VIGENTE");
                    string fecha = CoreBancario.Valor(x, "fechaLiquidacion");
                    o.SetElementValue("fecha_liquidacion", fecha.Length >= 10 ? CoreBancario.Fecha(CoreBancario.Fecha(fecha, "yyyy-MM-dd")) : CoreBancario.Fecha(CoreBancario.FechaProceso()));
                    o.SetElementValue("Garantia", "");
                    o.Element("Garantia").Add(new XElement("cod_externo", CoreBancario.Valor(x, "codExterno")),
                        new XElement("poliza", CoreBancario.Valor(x, "poliza")), new XElement("bien", CoreBancario.Valor(x, "bien")));
                }
                return new GenerarLiquidacionCompletaResponse
                {
                    resultado = Xml(new XElement("DatosGenerarLiquidacionCompleta", new XElement("DatosRegistrarLiquidacion", new XElement("DatosLiquidacion",
                        new XElement("ESTADOPROCESO", anulada ? "N" : "S"), new XElement("num_operacion", V(o, "num_operacion")),
                        new XElement("fecha_liquidacion", V(o, "fecha_liquidacion")), new XElement("monto_desembolso", V(o, "monto_desembolso"))))))
                };
            });
        }

        // A rate step of an operation from the date given.
        public RegistrarTasaEscalonadaResponse RegistrarTasaEscalonada(RegistrarTasaEscalonadaRequest req)
        {
            return Responder(() =>
            {
                XElement o = Operacion(req.strXML, "numOperacion");
                int secuencial = o.Element("Tasas").Elements().Count() + 1;
                o.Element("Tasas").Add(new XElement("Tasa", new XElement("secuencial", secuencial),
                    new[] { "operacion", "fecha", "periocidad", "porcentaje", "referencial", "signo", "spread", "tasaMin", "tasaMax" }
                        .Select(c => new XElement(c, CoreBancario.Valor(req.strXML, c)))));
                return new RegistrarTasaEscalonadaResponse
                {
                    resultado = Xml(new XElement("TasaEscalonada", new XElement("num_operacion", V(o, "num_operacion")),
                        new XElement("secuencial", secuencial), new XElement("fecha", CoreBancario.Valor(req.strXML, "fecha"))))
                };
            });
        }

        // A co-debtor of an operation: a client core banking knows, by client number or identification.
        public RegistrarCodeudorResponse RegistrarCodeudor(RegistrarCodeudorRequest req)
        {
            return Responder(() =>
            {
                XElement o = Operacion(req.strXML, "numOperacion");
                string ente = CoreBancario.Valor(req.strXML, "codCliente"), identificacion = CoreBancario.Valor(req.strXML, "identificacion");
                XElement cliente = CoreBancario.ClientePorEnte(ente) ?? CoreBancario.BuscarCliente(identificacion);
                if (cliente == null)
                    throw new Exception("El codeudor '" + identificacion + "' no existe en el MIS.");
                ente = CoreBancario.Texto(cliente, "DatosGenerales/co_ente");
                if (!o.Element("Codeudores").Elements().Any(c => c.Value == ente))
                    o.Element("Codeudores").Add(new XElement("co_ente", ente));
                return new RegistrarCodeudorResponse
                {
                    resultado = Xml(new XElement("Codeudor", new XElement("num_operacion", V(o, "num_operacion")), new XElement("co_ente", ente),
                        new XElement("codeudores", o.Element("Codeudores").Elements().Count())))
                };
            });
        }

        // An insurance (damage or life) of an operation, numbered within it.
        public RegistrarSeguroResponse RegistrarSeguro(RegistrarSeguroRequest req)
        {
            return Responder(() =>
            {
                XElement o = Operacion(req.strXML, "numOperacion");
                int secuencial = o.Element("Seguros").Elements().Count() + 1;
                o.Element("Seguros").Add(new XElement("Seguro", new XElement("secuencial", secuencial), new XElement("tipo", req.TipoSeguro),
                    new[] { "aseguradora", "tipoRubro", "moneda", "fechaConst", "fechaFin", "frecuencia", "monto", "sucursal" }
                        .Select(c => new XElement(c, CoreBancario.Valor(req.strXML, c)))));
                return new RegistrarSeguroResponse
                {
                    resultado = Xml(new XElement("Seguro", new XElement("num_operacion", V(o, "num_operacion")), new XElement("secuencial", secuencial),
                        new XElement("tipo", req.TipoSeguro), new XElement("monto", CoreBancario.Monto(CoreBancario.Numero(CoreBancario.Valor(req.strXML, "monto"))))))
                };
            });
        }

        // Cancels an operation (the app sends its number as <dto:banco>).
        public AnularOperacionesResponse AnularOperaciones(AnularOperacionesRequest req)
        {
            return Responder(() =>
            {
                XElement o = Operacion(req.strXML, "banco");
                o.SetElementValue("estado", "ANULADA");
                return new AnularOperacionesResponse
                {
                    resultado = Xml(new XElement("Anulacion", new XElement("num_operacion", V(o, "num_operacion")), new XElement("estado", "ANULADA")))
                };
            });
        }

        // Operations the app does not call: their messages carry no members.
        public ConsultarOperacionUltimusResponse ConsultarOperacionUltimus(ConsultarOperacionUltimusRequest req) { return new ConsultarOperacionUltimusResponse(); }
        public CrearGarantiaResponse CrearGarantia(CrearGarantiaRequest req) { return new CrearGarantiaResponse(); }
        public ActivarGarantiaResponse ActivarGarantia(ActivarGarantiaRequest req) { return new ActivarGarantiaResponse(); }
        public ConsultarDataFaseIIRegistradaResponse ConsultarDataFaseIIRegistrada(ConsultarDataFaseIIRegistradaRequest req) { return new ConsultarDataFaseIIRegistradaResponse(); }
        public RegistrarBeneficiarioResponse RegistrarBeneficiario(RegistrarBeneficiarioRequest req) { return new RegistrarBeneficiarioResponse(); }

        public Task<ConsultarOperacionUltimusResponse> ConsultarOperacionUltimusAsync(ConsultarOperacionUltimusRequest req) { return Task.FromResult(ConsultarOperacionUltimus(req)); }
        public Task<GenerarOperacionCompletaResponse> GenerarOperacionCompletaAsync(GenerarOperacionCompletaRequest req) { return Task.FromResult(GenerarOperacionCompleta(req)); }
        public Task<CrearGarantiaResponse> CrearGarantiaAsync(CrearGarantiaRequest req) { return Task.FromResult(CrearGarantia(req)); }
        public Task<ActivarGarantiaResponse> ActivarGarantiaAsync(ActivarGarantiaRequest req) { return Task.FromResult(ActivarGarantia(req)); }
        public Task<GenerarLiquidacionCompletaResponse> GenerarLiquidacionCompletaAsync(GenerarLiquidacionCompletaRequest req) { return Task.FromResult(GenerarLiquidacionCompleta(req)); }
        public Task<ActualizarOperacionCompletaResponse> ActualizarOperacionCompletaAsync(ActualizarOperacionCompletaRequest req) { return Task.FromResult(ActualizarOperacionCompleta(req)); }
        public Task<RegistrarSeguroResponse> RegistrarSeguroAsync(RegistrarSeguroRequest req) { return Task.FromResult(RegistrarSeguro(req)); }
        public Task<ConsultarDataFaseIIRegistradaResponse> ConsultarDataFaseIIRegistradaAsync(ConsultarDataFaseIIRegistradaRequest req) { return Task.FromResult(ConsultarDataFaseIIRegistrada(req)); }
        public Task<RegistrarBeneficiarioResponse> RegistrarBeneficiarioAsync(RegistrarBeneficiarioRequest req) { return Task.FromResult(RegistrarBeneficiario(req)); }
        public Task<AnularOperacionesResponse> AnularOperacionesAsync(AnularOperacionesRequest req) { return Task.FromResult(AnularOperaciones(req)); }
        public Task<RegistrarTasaEscalonadaResponse> RegistrarTasaEscalonadaAsync(RegistrarTasaEscalonadaRequest req) { return Task.FromResult(RegistrarTasaEscalonada(req)); }
        public Task<RegistrarCodeudorResponse> RegistrarCodeudorAsync(RegistrarCodeudorRequest req) { return Task.FromResult(RegistrarCodeudor(req)); }
    }
}
