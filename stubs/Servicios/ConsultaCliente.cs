// Stand-in for core banking's client query (ServiciosCobisConsultaCliente.IConsultaCliente), which can't be had. It
// answers from the clients kept in CoreBancario (seeded from the settings, or sent by ActualizarDatosMIS) with their
// addresses, phones, e-mails, income and the operations and accounts kept for them; co_ente "NoEncontrado" otherwise.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaCliente;

namespace Servicios
{
    public class ConsultaCliente : IConsultaCliente
    {
        public ConsultarSolicitanteResponse ConsultarSolicitante(ConsultarSolicitanteRequest req)
        {
            try
            {
                XElement cliente = CoreBancario.BuscarCliente(req.Identificacion);
                var resultado = new XElement("Resultado");
                if (cliente == null)
                    resultado.Add(new XElement("Detalle", new XElement("co_ente", "NoEncontrado")));
                else
                    lock (CoreBancario.Bloqueo)
                        Describir(cliente, resultado);
                return new ConsultarSolicitanteResponse { errCode = "00", errMessage = "", resultado = resultado.ToString(SaveOptions.DisableFormatting) };
            }
            catch (Exception ex)
            {
                return new ConsultarSolicitanteResponse { errCode = "99", errMessage = ex.Message };
            }
        }

        public Task<ConsultarSolicitanteResponse> ConsultarSolicitanteAsync(ConsultarSolicitanteRequest req)
        {
            return Task.FromResult(ConsultarSolicitante(req));
        }

        static void Describir(XElement cliente, XElement resultado)
        {
            XElement g = cliente.Element("DatosGenerales");
            Func<XElement, string, string> t = CoreBancario.Texto;
            string ente = t(g, "co_ente");
            bool pasaporte = t(g, "co_tipo_ident") == "P";
            resultado.Add(new XElement("Detalle",
                new XElement("co_ente", ente),
                new XElement("g_co_tipo_identificacion", CoreBancario.TipoIdentificacion(t(g, "co_tipo_persona"))),
                new XElement("g_tipo_identificacion", pasaporte ? "PAS" : "CED"),
                new XElement("g_identificacion_cobis", pasaporte ? t(g, "de_pasaporte") : t(g, "de_cedula")),
                new XElement("apellido_paterno", t(g, "de_apellido_paterno")), new XElement("apellido_materno", t(g, "de_apellido_materno")),
                new XElement("apellido_casada", t(g, "de_apellido_casada")),
                new XElement("primer_nombre", t(g, "de_primer_nombre")), new XElement("segundo_nombre", t(g, "de_segundo_nombre")),
                new XElement("fecha_nacimiento", CoreBancario.TextoFecha(t(g, "fe_nacimiento"))),
                new XElement("seguro_social", t(g, "de_seguro_social")),
                new XElement("co_nacionalidad", t(g, "co_nacionalidad")), new XElement("nacionalidad", ""),
                new XElement("estado_civil", t(g, "co_estado_civil")), new XElement("calificacion", "BUENO"),
                new XElement("co_pais_nacimiento", t(g, "co_pais_nac")), new XElement("pais_nacimiento", ""),
                new XElement("estado_con_banco", "1"),
                new XElement("co_profesion", t(g, "co_profesion")), new XElement("profesion", ""),
                new XElement("co_sexo", t(g, "co_sexo"))));

            resultado.Add(new XElement("Direcciones", cliente.Descendants("Direccion").Where(d => t(d, "co_tipo_direccion") != "").Select(d => new XElement("Direccion",
                new XElement("nu_direccion", t(d, "co_direccion")), new XElement("co_tipo", t(d, "co_tipo_direccion")),
                new XElement("de_tipo", t(d, "co_tipo_direccion") == "DM" ? "RESIDENCIAL" : "LABORAL"),
                new XElement("co_pais", t(d, "co_pais")), new XElement("de_pais", ""),
                new XElement("co_provincia", t(d, "co_provincia")), new XElement("de_provincia", ""),
                new XElement("co_canton", t(d, "co_canton")), new XElement("de_canton", ""),
                new XElement("co_distrito", t(d, "co_distrito")), new XElement("co_distrito_area_metro", ""), new XElement("de_distrito", ""),
                new XElement("de_observacion", t(d, "de_direccion_exacta")), new XElement("nu_casa", ""),
                new XElement("Telefonos", d.Descendants("Telefono").Select(f => new XElement("Telefono",
                    new XElement("co_telefono", t(f, "co_secuencial")), new XElement("telefono", t(f, "de_telefono")),
                    new XElement("tipo_telefono", t(f, "co_tipo")), new XElement("extension", ""))))))));

            // The app sends all e-mails inside one Email element, each as a co_email, de_email, co_tipo_email group.
            resultado.Add(new XElement("Emails", cliente.Descendants("de_email").Select(e => new XElement("Email",
                new XElement("co_email", (string)e.ElementsBeforeSelf("co_email").LastOrDefault() ?? ""), new XElement("de_email", e.Value)))));

            XElement fuente = cliente.Descendants("FuenteIngreso").FirstOrDefault();
            if (fuente != null)
                resultado.Add(new XElement("FuentesIngresos", new XElement("FuenteIngreso",
                    new XElement("nu_fuente_ingreso", t(fuente, "co_empleo")), new XElement("mo_sueldo", t(fuente, "mo_sueldo")),
                    new XElement("co_compania_catalogo", t(fuente, "co_empresa")), new XElement("de_compania_normal", t(fuente, "de_empresa")),
                    new XElement("co_ocupacion", t(fuente, "co_ocupacion")), new XElement("de_ocupacion", ""),
                    new XElement("co_moneda", t(fuente, "co_moneda") == "0" ? "DOL" : "COL"))));

            // Its loans with this bank (operation currency: 1 colones, 2 dollars) and its savings accounts (20 colones).
            var prestamos = CoreBancario.Operaciones.Values.Where(o => t(o, "cod_cliente") == ente && t(o, "estado") != "ANULADA").ToList();
            Func<string, decimal> acumulado = moneda => prestamos.Where(o => t(o, "moneda") == moneda).Sum(o => CoreBancario.Numero(t(o, "saldo")));
            resultado.Add(new XElement("Activos",
                new XElement("ACUMULADOCOLONES", CoreBancario.Monto(acumulado("1"))), new XElement("ACUMULADODOLARES", CoreBancario.Monto(acumulado("2"))),
                new XElement("Prestamos", prestamos.Select(o => new XElement("Prestamo",
                    new XElement("OPERACION", t(o, "num_operacion")), new XElement("TIPOOPERACION", t(o, "tipo_operacion")),
                    new XElement("FECHAINICIO", t(o, "fecha_inicio")), new XElement("FECHAVENCIMIENTO", t(o, "fecha_vencim")),
                    new XElement("MONTOORIGINAL", t(o, "monto")), new XElement("CUOTAMENSUAL", t(o, "cuota")),
                    new XElement("SALDOACTUAL", t(o, "saldo")), new XElement("DIASMORA", t(o, "dias_mora")),
                    new XElement("ESTADO", t(o, "estado")), new XElement("MONEDA", t(o, "moneda") == "2" ? "DOLARES" : "COLONES"))))));

            var cuentas = CoreBancario.Cuentas.Where(c => t(c, "Ente") == ente).ToList();
            if (cuentas.Count > 0)
                resultado.Add(new XElement("Pasivos", cuentas.Select(c => new XElement("Cuenta",
                    new XElement("CODIGOTIPOCUENTA", t(c, "TipoProducto")), new XElement("TIPOCUENTA", t(c, "TipoCuentaNueva")),
                    new XElement("NUMEROCUENTA", t(c, "NUMCTA")), new XElement("FECHAINICIO", t(c, "FechaApertura")),
                    new XElement("SALDOPROMEDIO", t(c, "MontoApertura")), new XElement("CREDITOPROMEDIO", "0.00"),
                    new XElement("DEBITOPROMEDIO", "0.00"), new XElement("DISPONIBLE", t(c, "MontoApertura")),
                    new XElement("MONEDA", t(c, "MONEDACTA") == "0" ? "DOLARES" : "COLONES")))));
        }
    }
}
