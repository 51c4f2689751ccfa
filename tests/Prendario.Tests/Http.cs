/*
 * Gives controllers a minimal HTTP context so they can run outside a web server. The request holds
 * the query string passed to the constructor and an empty cookie collection that callers fill
 * before invoking a controller. The response has its own separate cookie collection, and the
 * session is an in-memory dictionary. Each Http instance owns its request, response and session,
 * so separate instances share nothing. Members not overridden here keep the System.Web base
 * behaviour, which throws NotImplementedException.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;

namespace Prendario.Tests
{
    /// <summary>The request (cookies, query string), response cookies and session the controllers use.</summary>
    internal class Http : HttpContextBase
    {
        private readonly Req req;
        private readonly Resp resp = new Resp();
        private readonly Sesion sesion = new Sesion();
        /// <summary>
        /// The query collection is kept by reference, so later changes the caller makes to it show
        /// through QueryString.
        /// </summary>
        public Http(NameValueCollection query) { req = new Req(query); }
        public override HttpRequestBase Request { get { return req; } }
        public override HttpResponseBase Response { get { return resp; } }
        public override HttpSessionStateBase Session { get { return sesion; } }
        private class Req : HttpRequestBase
        {
            private readonly HttpCookieCollection cookies = new HttpCookieCollection();
            private readonly NameValueCollection query;
            public Req(NameValueCollection query) { this.query = query; }
            public override HttpCookieCollection Cookies { get { return cookies; } }
            public override NameValueCollection QueryString { get { return query; } }
        }
        private class Resp : HttpResponseBase
        {
            private readonly HttpCookieCollection cookies = new HttpCookieCollection();
            public override HttpCookieCollection Cookies { get { return cookies; } }
        }
        private class Sesion : HttpSessionStateBase
        {
            private readonly Dictionary<string, object> valores = new Dictionary<string, object>();
            public override object this[string name]
            {
                // Reading a key never set returns null instead of throwing, as session state does.
                // Writing a key replaces any earlier value.
                get { object v; return valores.TryGetValue(name, out v) ? v : null; }
                set { valores[name] = value; }
            }
        }
    }
}
