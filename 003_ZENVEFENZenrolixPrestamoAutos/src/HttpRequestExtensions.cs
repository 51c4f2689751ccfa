using System;
using System.Web;

namespace ZENVEFEN.Zenrolix.PrestamoAutos
{
    public static class HttpRequestExtensions
    {
        /// <summary>
        /// The site's root URL, ending in '/': scheme, host, port and application path
        /// ("http://host:8083/" or "http://host/app/").
        /// </summary>
        public static string ToRootUrl(this HttpRequest request)
        {
            return request.Url.GetLeftPart(UriPartial.Authority) + VirtualPathUtility.AppendTrailingSlash(request.ApplicationPath ?? "/");
        }
    }
}
