// Stand-in for the data of the core-banking host system (clients, operations, accounts, counters), which can't be had:
// an in-memory store shared by the core-banking stand-in services of this program. It keeps what they are sent and
// reads its small settings (exchange rate, process date, officers, seed clients, rates) from appSettings (App.config).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Servicios
{
    public static class CoreBancario
    {
        public static readonly object Bloqueo = new object();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // Clients as the app sends them to ActualizarDatosMIS (element DatosSolicitante), by identification (see Clave).
        public static readonly Dictionary<string, XElement> Clientes = new Dictionary<string, XElement>();
        // Loan operations (element Operacion), by operation number.
        public static readonly Dictionary<string, XElement> Operaciones = new Dictionary<string, XElement>();
        // Savings accounts (element Cuenta) opened by CrearCuenta.
        public static readonly List<XElement> Cuentas = new List<XElement>();
        static readonly Dictionary<string, int> contadores = new Dictionary<string, int>();

        // Identification types of the app (Cliente.IdTipoIdentificacion) and the person type it sends for each.
        static readonly string[] tiposPersona = { "1:N", "2:R", "3:T", "4:A", "5:L", "6:X", "7:F", "8:E", "11:U" };

        static CoreBancario()
        {
            // Seed clients: Cliente.N = tipo identificación|identificación|primer nombre|segundo nombre|primer apellido|
            // segundo apellido|fecha nacimiento dd/MM/yyyy|sexo|estado civil|salario bruto mensual en colones
            foreach (string clave in ConfigurationManager.AppSettings.AllKeys.Where(k => k.StartsWith("Cliente.")).OrderBy(k => k))
            {
                string[] c = ConfigurationManager.AppSettings[clave].Split('|');
                string persona = TipoPersona(c[0]);
                bool pasaporte = persona == "F" || persona == "E";
                var datos = new XElement("DatosSolicitante",
                    new XElement("DatosGenerales",
                        new XElement("co_ente", Siguiente("Ente")),
                        new XElement("de_cedula", pasaporte ? "" : c[1]),
                        new XElement("de_pasaporte", pasaporte ? c[1] : ""),
                        new XElement("de_primer_nombre", c[2]), new XElement("de_segundo_nombre", c[3]),
                        new XElement("de_apellido_paterno", c[4]), new XElement("de_apellido_materno", c[5]),
                        new XElement("fe_nacimiento", Fecha(c[6], "dd/MM/yyyy").ToString("MM/dd/yyyy", Inv)),
                        new XElement("co_sexo", c[7]), new XElement("co_estado_civil", c[8]),
                        new XElement("co_tipo_ident", pasaporte ? "P" : "C"), new XElement("co_tipo_persona", persona)),
                    new XElement("FuentesIngreso", new XElement("FuenteIngreso",
                        new XElement("co_empleo", "1"), new XElement("mo_sueldo", c[9]), new XElement("co_moneda", "20"))));
                Clientes[Clave(c[1])] = datos;
            }
        }

        public static string Ajuste(string clave)
        {
            return ConfigurationManager.AppSettings[clave] ?? "";
        }

        public static decimal AjusteNumero(string clave)
        {
            return Numero(Ajuste(clave));
        }

        // "a:1;b:2" settings as ordered pairs.
        public static List<KeyValuePair<string, decimal>> AjusteTabla(string clave)
        {
            return Ajuste(clave).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(':')).Select(p => new KeyValuePair<string, decimal>(p[0].Trim(), Numero(p[1]))).ToList();
        }

        // Next number of a counter; the first one is the setting <name>.Inicial.
        public static int Siguiente(string contador)
        {
            lock (Bloqueo)
            {
                int valor;
                if (!contadores.TryGetValue(contador, out valor))
                    valor = (int)AjusteNumero(contador + ".Inicial") - 1;
                contadores[contador] = ++valor;
                return valor;
            }
        }

        public static DateTime FechaProceso()
        {
            string fecha = Ajuste("FechaProceso");
            return fecha == "" ? DateTime.Today : Fecha(fecha, "dd/MM/yyyy");
        }

        // An identification reduced to its letters and digits, without leading zeros: "01-0111-0222" and "101110222" match.
        public static string Clave(string identificacion)
        {
            return new string((identificacion ?? "").Where(char.IsLetterOrDigit).ToArray()).TrimStart('0').ToUpperInvariant();
        }

        public static XElement BuscarCliente(string identificacion)
        {
            XElement cliente;
            lock (Bloqueo)
                return Clientes.TryGetValue(Clave(identificacion), out cliente) ? cliente : null;
        }

        public static XElement ClientePorEnte(string ente)
        {
            lock (Bloqueo)
                return Clientes.Values.FirstOrDefault(c => Texto(c, "DatosGenerales/co_ente") == ente);
        }

        public static List<XElement> OperacionesDe(string ente)
        {
            lock (Bloqueo)
                return Operaciones.Values.Where(o => Texto(o, "cod_cliente") == ente && Texto(o, "estado") != "ANULADA").ToList();
        }

        public static string TipoPersona(string tipoIdentificacion)
        {
            string par = tiposPersona.FirstOrDefault(t => t.StartsWith(tipoIdentificacion + ":"));
            return par == null ? "N" : par.Split(':')[1];
        }

        public static string TipoIdentificacion(string tipoPersona)
        {
            string par = tiposPersona.FirstOrDefault(t => t.EndsWith(":" + tipoPersona));
            return par == null ? "1" : par.Split(':')[0];
        }

        // Value of the first element <nombre> or <prefijo:nombre> of an XML text the app sends (its dto: templates).
        public static string Valor(string xml, string nombre)
        {
            Match m = Regex.Match(xml ?? "", "<(?:\\w+:)?" + nombre + ">([^<]*)</");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value).Trim() : "";
        }

        public static string Texto(XElement e, string ruta)
        {
            XElement hijo = e;
            foreach (string nombre in ruta.Split('/'))
                hijo = hijo == null ? null : hijo.Element(nombre);
            return hijo == null ? "" : hijo.Value.Trim();
        }

        // Amounts as the app writes them (decimal.ToString of its culture): "1500.50", "1500,50" or "1,500.50".
        public static decimal Numero(string texto)
        {
            texto = (texto ?? "").Trim();
            if (texto.Contains(",") && !texto.Contains("."))
                texto = texto.Replace(",", ".");
            decimal valor;
            return decimal.TryParse(texto.Replace(",", ""), NumberStyles.Number, Inv, out valor) ? valor : 0;
        }

        public static string Monto(decimal valor)
        {
            return Math.Round(valor, 2).ToString("0.00", Inv);
        }

        public static DateTime Fecha(string texto, string formato)
        {
            return DateTime.ParseExact(texto.Substring(0, formato.Length), formato, Inv);
        }

        public static string Fecha(DateTime fecha)
        {
            return fecha.ToString("dd/MM/yyyy", Inv);
        }

        public static string TextoFecha(string mmddyyyy)
        {
            return mmddyyyy.Length < 10 ? "" : Fecha(Fecha(mmddyyyy, "MM/dd/yyyy"));
        }

        // Level monthly instalment of amount at the yearly rate (%) over months.
        public static decimal Cuota(decimal monto, decimal tasaAnual, int meses)
        {
            if (meses <= 0) return monto;
            double r = (double)tasaAnual / 1200;
            return r == 0 ? monto / meses : (decimal)((double)monto * r / (1 - Math.Pow(1 + r, -meses)));
        }

        // Monthly net salary: social charges (%) and the income tax brackets of the settings, on a gross salary in colones.
        public static decimal SalarioNeto(decimal bruto)
        {
            decimal renta = 0;
            List<KeyValuePair<string, decimal>> tramos = AjusteTabla("SalarioNeto.Renta");
            for (int i = 0; i < tramos.Count; i++)
            {
                decimal desde = Numero(tramos[i].Key), hasta = i + 1 < tramos.Count ? Numero(tramos[i + 1].Key) : decimal.MaxValue;
                if (bruto > desde)
                    renta += (Math.Min(bruto, hasta) - desde) * tramos[i].Value / 100;
            }
            return bruto - bruto * AjusteNumero("SalarioNeto.CargasSociales") / 100 - renta;
        }
    }
}
