using System.Web.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Most API controllers offer several POST actions, so the action is part of the route.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional });

            // The lists loaded with Include hold reference cycles (e.g. Motivo.TipoMotivo.Motivo);
            // property names go out as written in the classes.
            JsonSerializerSettings json = config.Formatters.JsonFormatter.SerializerSettings;
            json.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            json.ContractResolver = new DefaultContractResolver();
            config.Formatters.Remove(config.Formatters.XmlFormatter);
        }
    }
}
