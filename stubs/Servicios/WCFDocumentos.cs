// Stand-in for the document service (WCFDocumentos.IWCFDocumentos), which fills Word templates and can't be had here:
// GenerarDocumento fills HTML templates (Templates/, App.config Documentos.RutaPlantillas) and writes one .html document
// to Documentos.RutaGenerados, answering its path (RutaFisica) and its URL path (Documentos.UrlGenerados + file name).
// A template is found by the file name of DocumentoDB.Ruta (a Windows path of a .docx/.doc/.dot/.dotx) with .html in
// place of its extension, in the folder Ruta names if it exists here, else anywhere under the templates folder; failing
// that, by the name of one of Ruta's folders (the pledge contracts share "Prenda Vehículos.html").
// Placeholders: {{name}} a field (Campo), {{tabla:name}} the rows of a table (Tabla.Puntero, Tablas or TablasAdicionales),
// {{imagen:name}} an image (Imagen.Posicion), {{firma:name}} a signature (Firma.Posicion), and {{*}} every field, image
// or signature sent that the template does not name. Names match without regard to case. The output is HTML whatever
// Formato asks; several templates, or copies, follow one another with page breaks.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;

namespace Servicios
{
    public class WCFDocumentos : IWCFDocumentos
    {
        private static readonly Regex Marcador = new Regex(@"\{\{\s*(?:(tabla|imagen|firma)\s*:\s*)?([^{}:]+?)\s*\}\}", RegexOptions.IgnoreCase);
        private static readonly Regex Cuerpo = new Regex(@"<body[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public ResultadoGeneracion GenerarDocumento(Entrada obj)
        {
            try
            {
                if (obj == null || obj.Plantillas == null || obj.Plantillas.Count == 0)
                    return Error("No se recibieron plantillas.");

                string documento = null;
                string titulo = null;
                foreach (DocumentoDB plantilla in obj.Plantillas)
                {
                    string ruta = BuscarPlantilla(plantilla.Ruta);
                    if (ruta == null)
                        return Error("No se encontró la plantilla " + plantilla.Ruta);
                    string lleno = Llenar(File.ReadAllText(ruta, Encoding.UTF8), plantilla);
                    for (int copia = 0; copia < Math.Max(1, plantilla.NumeroCopias); copia++)
                    {
                        if (documento == null)
                        {
                            documento = lleno;
                            titulo = Path.GetFileNameWithoutExtension(ruta);
                            continue;
                        }
                        Match cuerpo = Cuerpo.Match(lleno);
                        string parte = "<div style=\"page-break-before: always\">" + (cuerpo.Success ? cuerpo.Groups[1].Value : lleno) + "</div>\n";
                        int fin = documento.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
                        documento = fin < 0 ? documento + parte : documento.Insert(fin, parte);
                    }
                }

                string carpeta = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Ajuste("Documentos.RutaGenerados", "Generados")));
                Directory.CreateDirectory(carpeta);
                string nombre = Regex.Replace(titulo, @"[^A-Za-z0-9_-]+", "_") + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".html";
                string rutaFisica = Path.Combine(carpeta, nombre);
                File.WriteAllText(rutaFisica, documento, new UTF8Encoding(false));
                return new ResultadoGeneracion { Resultado = true, RutaFisica = rutaFisica, RutaVirtual = Ajuste("Documentos.UrlGenerados", "Documentos/Generados/") + nombre };
            }
            catch (Exception ex)
            {
                return Error(ex.Message);
            }
        }

        /// <summary>The names of the template's placeholders, one a line ("tabla:tabla_pagos" for a table).</summary>
        public string GetBookmarks(string DirPlantilla)
        {
            string ruta = BuscarPlantilla(DirPlantilla);
            if (ruta == null)
                return string.Empty;
            return string.Join("\n", Marcador.Matches(File.ReadAllText(ruta, Encoding.UTF8)).Cast<Match>()
                .Select(m => (m.Groups[1].Success ? m.Groups[1].Value.ToLowerInvariant() + ":" : "") + m.Groups[2].Value).Distinct());
        }

        public ResultadoGeneracion GenerarDocumentoObj(Parametros inObj)
        {
            return Error("GenerarDocumentoObj no está en el sustituto del servicio de documentos.");
        }

        public ResultadoGeneracion GenerarDocumentoXml(string strXml)
        {
            return Error("GenerarDocumentoXml no está en el sustituto del servicio de documentos.");
        }

        public Task<ResultadoGeneracion> GenerarDocumentoAsync(Entrada obj) { return Task.FromResult(GenerarDocumento(obj)); }
        public Task<ResultadoGeneracion> GenerarDocumentoObjAsync(Parametros inObj) { return Task.FromResult(GenerarDocumentoObj(inObj)); }
        public Task<ResultadoGeneracion> GenerarDocumentoXmlAsync(string strXml) { return Task.FromResult(GenerarDocumentoXml(strXml)); }
        public Task<string> GetBookmarksAsync(string DirPlantilla) { return Task.FromResult(GetBookmarks(DirPlantilla)); }

        private static string Llenar(string plantilla, DocumentoDB doc)
        {
            var campos = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Campo c in doc.CamposAdicionales ?? new List<Campo>())
                if (!string.IsNullOrEmpty(c.Nombre))
                    campos[c.Nombre] = c.Valor;
            var tablas = new Dictionary<string, Tabla>(StringComparer.OrdinalIgnoreCase);
            foreach (Tabla t in (doc.Tablas ?? new List<Tabla>()).Concat(doc.TablasAdicionales ?? new List<Tabla>()))
                if (!string.IsNullOrEmpty(t.Puntero))
                    tablas[t.Puntero] = t;
            var imagenes = new Dictionary<string, Imagen>(StringComparer.OrdinalIgnoreCase);
            foreach (Imagen i in doc.Imagenes ?? new List<Imagen>())
                if (!string.IsNullOrEmpty(i.Posicion))
                    imagenes[i.Posicion] = i;
            var firmas = new Dictionary<string, Firma>(StringComparer.OrdinalIgnoreCase);
            foreach (Firma f in doc.Firmas ?? new List<Firma>())
                if (!string.IsNullOrEmpty(f.Posicion))
                    firmas[f.Posicion] = f;

            var nombrados = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Marcador.Matches(plantilla))
                nombrados.Add((m.Groups[1].Value + ":" + m.Groups[2].Value).ToLowerInvariant());

            return Marcador.Replace(plantilla, m =>
            {
                string nombre = m.Groups[2].Value;
                switch (m.Groups[1].Value.ToLowerInvariant())
                {
                    case "tabla":
                        Tabla t;
                        return tablas.TryGetValue(nombre, out t) ? Filas(t) : string.Empty;
                    case "imagen":
                        Imagen i;
                        return imagenes.TryGetValue(nombre, out i) ? HtmlImagen(i) : string.Empty;
                    case "firma":
                        Firma f;
                        return firmas.TryGetValue(nombre, out f) ? HtmlFirma(f) : string.Empty;
                    default:
                        if (nombre == "*")
                            return Otros(campos, imagenes, firmas, nombrados);
                        string valor;
                        return campos.TryGetValue(nombre, out valor) ? Texto(valor) : string.Empty;
                }
            });
        }

        private static string Filas(Tabla tabla)
        {
            var html = new StringBuilder();
            foreach (FilaResultado fila in tabla.FilasResultado ?? new List<FilaResultado>())
            {
                html.Append("<tr>");
                foreach (ColumnaResultado columna in fila.Columnas ?? new List<ColumnaResultado>())
                    html.Append("<td>").Append(Texto(columna.Valor)).Append("</td>");
                html.Append("</tr>\n");
            }
            return html.ToString();
        }

        /// <summary>The fields, images and signatures the template does not name, as a two-column table.</summary>
        private static string Otros(Dictionary<string, string> campos, Dictionary<string, Imagen> imagenes, Dictionary<string, Firma> firmas, HashSet<string> nombrados)
        {
            var filas = new StringBuilder();
            foreach (var c in campos.Where(c => !nombrados.Contains((":" + c.Key).ToLowerInvariant())))
                filas.Append("<tr><th>").Append(Texto(c.Key)).Append("</th><td>").Append(Texto(c.Value)).Append("</td></tr>\n");
            foreach (var i in imagenes.Where(i => !nombrados.Contains(("imagen:" + i.Key).ToLowerInvariant())))
                filas.Append("<tr><th>").Append(Texto(i.Key)).Append("</th><td>").Append(HtmlImagen(i.Value)).Append("</td></tr>\n");
            foreach (var f in firmas.Where(f => !nombrados.Contains(("firma:" + f.Key).ToLowerInvariant())))
                filas.Append("<tr><th>").Append(Texto(f.Key)).Append("</th><td>").Append(HtmlFirma(f.Value)).Append("</td></tr>\n");
            return filas.Length == 0 ? string.Empty : "<table class=\"otros\">\n" + filas + "</table>";
        }

        /// <summary>An image by its URL; "//Images/x.png" (Url.Content("~/") + "/Images/...") is taken as "/Images/x.png".</summary>
        private static string HtmlImagen(Imagen imagen)
        {
            string src = (imagen.RutaImgen ?? "").Replace('\\', '/');
            if (src.StartsWith("//"))
                src = "/" + src.TrimStart('/');
            return "<img src=\"" + Html(src) + "\" alt=\"" + Html(Path.GetFileNameWithoutExtension(src)) + "\""
                + (imagen.Ancho.HasValue ? " width=\"" + imagen.Ancho.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"" : "")
                + (imagen.Alto.HasValue ? " height=\"" + imagen.Alto.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"" : "") + " />";
        }

        private static string HtmlFirma(Firma firma)
        {
            return "<span class=\"firma\">" + Texto(firma.NombFirma) + "</span>";
        }

        private static string Texto(string valor)
        {
            return Html(valor).Replace("\r\n", "\n").Replace("\n", "<br />");
        }

        /// <summary>Escapes the HTML markup characters only; other characters stay as they are (the file is UTF-8).</summary>
        private static string Html(string valor)
        {
            return (valor ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        /// <summary>The .html template for a template path as 003 sends it, or null.</summary>
        private static string BuscarPlantilla(string ruta)
        {
            if (string.IsNullOrWhiteSpace(ruta))
                return null;
            string local = ruta.Replace('\\', '/');
            string encontrada = BuscarPorNombre(Path.GetFileNameWithoutExtension(local), Path.GetDirectoryName(local));
            // The pledge contracts (a .docx for each rate type, guarantor and reference rate, all under a folder
            // "Prenda Vehículos") share one template named after that folder.
            for (string carpeta = Path.GetDirectoryName(local); encontrada == null && !string.IsNullOrEmpty(carpeta); carpeta = Path.GetDirectoryName(carpeta))
                encontrada = BuscarPorNombre(Path.GetFileName(carpeta), null);
            return encontrada;
        }

        /// <summary>The template called <paramref name="nombreSinExtension"/>.html in the folder the request names, or in
        /// the templates folder with its sub-folders.</summary>
        private static string BuscarPorNombre(string nombreSinExtension, string carpetaPedida)
        {
            string nombre = (nombreSinExtension + ".html").Normalize();
            string plantillas = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Ajuste("Documentos.RutaPlantillas", "Templates"));
            // The folder the request names is searched by itself; the templates folder with its sub-folders.
            foreach (string carpeta in new[] { carpetaPedida, plantillas })
            {
                if (string.IsNullOrEmpty(carpeta) || !Directory.Exists(carpeta))
                    continue;
                string encontrada = Directory.GetFiles(carpeta, "*.htm*", carpeta == plantillas ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                    .FirstOrDefault(a => string.Equals(Path.GetFileName(a).Normalize(), nombre, StringComparison.OrdinalIgnoreCase));
                if (encontrada != null)
                    return encontrada;
            }
            return null;
        }

        private static string Ajuste(string clave, string porDefecto)
        {
            return ConfigurationManager.AppSettings[clave] ?? porDefecto;
        }

        private static ResultadoGeneracion Error(string mensaje)
        {
            return new ResultadoGeneracion { Resultado = false, Error = mensaje };
        }
    }
}
