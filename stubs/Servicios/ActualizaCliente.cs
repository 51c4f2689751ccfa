// Stand-in for core banking's client registration (WCFActualizaCliente.IActualizaCliente), which can't be had. It
// keeps the client the app sends (the COBIS/DatosSolicitante XML) in CoreBancario, gives a new client the next client
// number (ente), numbers its addresses, phones, income sources and e-mails, and answers those numbers.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente;

namespace Servicios
{
    public class ActualizaCliente : IActualizaCliente
    {
        public ActualizaDatosMISResponse ActualizarDatosMIS(string strUsername, string strPassword, string strXML)
        {
            try
            {
                XElement datos = XDocument.Parse(strXML).Root.Element("DatosSolicitante");
                XElement g = datos == null ? null : datos.Element("DatosGenerales");
                Func<string, string> t = n => CoreBancario.Texto(g, n);
                string identificacion = g == null ? "" : t("de_cedula") != "" ? t("de_cedula") : t("de_pasaporte");
                if (identificacion == "" || t("de_primer_nombre") == "" || t("de_apellido_paterno") == "")
                    return Respuesta("01", new XElement("Error", "El cliente debe traer identificación, primer nombre y primer apellido."));

                var solicitante = new XElement("Solicitante");
                lock (CoreBancario.Bloqueo)
                {
                    XElement anterior = CoreBancario.BuscarCliente(identificacion);
                    string ente = anterior != null ? CoreBancario.Texto(anterior, "DatosGenerales/co_ente")
                        : t("co_ente") != "" && t("co_ente") != "0" ? t("co_ente") : CoreBancario.Siguiente("Ente").ToString();
                    g.SetElementValue("co_ente", ente);
                    solicitante.Add(new XElement("co_ente", ente));
                    if (anterior != null)
                        solicitante.Add(new XElement("cliente_existe", "S"));
                    bool cedula = new string(identificacion.Where(char.IsDigit).ToArray()).TrimStart('0').Length == 9;
                    solicitante.Add(new XElement("ExistePadronSUGEF", cedula ? "Identificación " + identificacion + " encontrada en el padrón"
                        : "Identificación " + identificacion + " no encontrada en el padrón"));
                    solicitante.Add(new XElement("NombreCoincidePadronSUGEF", "Nombre registrado: " + string.Join(" ",
                        new[] { "de_primer_nombre", "de_segundo_nombre", "de_apellido_paterno", "de_apellido_materno" }.Select(t).Where(n => n != ""))));

                    // Numbers left empty are given in order of appearance.
                    var direcciones = datos.Descendants("Direccion").Where(d => CoreBancario.Texto(d, "co_tipo_direccion") != "").ToList();
                    Numerar(direcciones.Select(d => d.Element("co_direccion")));
                    Numerar(datos.Descendants("Telefono").Select(f => f.Element("co_secuencial")));
                    Numerar(datos.Descendants("FuenteIngreso").Select(f => f.Element("co_empleo")));
                    Numerar(datos.Descendants("co_email"));
                    CoreBancario.Clientes[CoreBancario.Clave(identificacion)] = datos;

                    solicitante.Add(new XElement("Direcciones", direcciones.Select(d => new XElement("Direccion",
                        new XElement("co_direccion", CoreBancario.Texto(d, "co_direccion")),
                        new XElement("co_tipo_direccion", CoreBancario.Texto(d, "co_tipo_direccion")),
                        new XElement("Telefonos", d.Descendants("Telefono").Select(f => new XElement("Telefono",
                            new XElement("co_tipo", CoreBancario.Texto(f, "co_tipo")), new XElement("co_secuencial", CoreBancario.Texto(f, "co_secuencial")))))))));
                    solicitante.Add(new XElement("FuentesIngreso", datos.Descendants("FuenteIngreso").Select(f => new XElement("FuenteIngreso",
                        new XElement("co_empleo", CoreBancario.Texto(f, "co_empleo"))))));
                    solicitante.Add(new XElement("Emails", datos.Descendants("co_email").Select(e => new XElement("Email",
                        new XElement("co_email", e.Value), new XElement("co_tipo_email", (string)e.ElementsAfterSelf("co_tipo_email").FirstOrDefault() ?? "")))));
                }
                return Respuesta("00", solicitante);
            }
            catch (Exception ex)
            {
                return new ActualizaDatosMISResponse { errCode = "99", errMessage = ex.Message };
            }
        }

        public Task<ActualizaDatosMISResponse> ActualizarDatosMISAsync(string strUsername, string strPassword, string strXML)
        {
            return Task.FromResult(ActualizarDatosMIS(strUsername, strPassword, strXML));
        }

        static ActualizaDatosMISResponse Respuesta(string codigo, XElement contenido)
        {
            return new ActualizaDatosMISResponse { errCode = codigo, errMessage = "", resultado = new XElement("Resultado", contenido).ToString(SaveOptions.DisableFormatting) };
        }

        static void Numerar(System.Collections.Generic.IEnumerable<XElement> numeros)
        {
            var lista = numeros.Where(n => n != null).ToList();
            int siguiente = lista.Select(n => (int)CoreBancario.Numero(n.Value)).DefaultIfEmpty(0).Max();
            foreach (XElement n in lista.Where(n => n.Value.Trim() == ""))
                n.Value = (++siguiente).ToString();
        }
    }
}
