// Stand-in for the courier system's slip page, which can't be had: 003's FirmaDocumentosAPI.ObtenerBoleta links to
// http://<BoletaMensajeria.Server>/<BoletaMensajeria.UrlPage>usuremitente=..&fecEjecucion=..&numobjeto=..&instrucciones=..&codCliente=..
// This answers GET /Boleta with the slip made from those values (HttpListener on 127.0.0.1:<port>).
using System.Net;
using System.Text;
using System.Threading;

namespace Servicios
{
    public static class BoletaMensajeria
    {
        private static readonly string[,] Campos =
        {
            { "usuremitente", "Remitente" }, { "fecEjecucion", "Fecha de ejecución" }, { "numobjeto", "Número de objeto" },
            { "instrucciones", "Instrucciones" }, { "codCliente", "Código de cliente" }
        };

        public static HttpListener Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            new Thread(() => { while (listener.IsListening) Responder(listener.GetContext()); }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Responder(HttpListenerContext context)
        {
            var html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Boleta de mensajería</title></head>"
                + "<body><h1>Boleta de mensajería</h1><table>");
            for (int i = 0; i < Campos.GetLength(0); i++)
                html.AppendFormat("<tr><th>{0}</th><td>{1}</td></tr>", Campos[i, 1], WebUtility.HtmlEncode(context.Request.QueryString[Campos[i, 0]]));
            byte[] bytes = Encoding.UTF8.GetBytes(html.Append("</table></body></html>").ToString());
            context.Response.StatusCode = context.Request.Url.AbsolutePath.TrimEnd('/') == "/Boleta" ? 200 : 404;
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
