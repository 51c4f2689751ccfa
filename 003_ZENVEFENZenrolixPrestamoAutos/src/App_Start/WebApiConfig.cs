using System.Web.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.App_Start
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // The API controllers hold many actions of the same verb and shape (GlobalAPI has more
            // than twenty Obtener*(filtro)), so the action is part of the route: api/GlobalAPI/ObtenerProvincia.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional });

            // Several actions return EF graphs with back-references (Solicitud with Garantia,
            // RubroSeguro with TipoRubroSeguro); property names go out as written in the classes.
            JsonSerializerSettings json = config.Formatters.JsonFormatter.SerializerSettings;
            json.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            json.ContractResolver = new DefaultContractResolver();
            config.Formatters.Remove(config.Formatters.XmlFormatter);
        }
    }
}
