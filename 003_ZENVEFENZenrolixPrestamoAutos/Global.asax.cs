using System.Web.Http;
using System.Web.Routing;
using ZENVEFEN.Zenrolix.PrestamoAutos.App_Start;

namespace ZENVEFEN.Zenrolix.PrestamoAutos
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            // The Web API route goes first, so api/... never falls into the MVC default route.
            GlobalConfiguration.Configure(WebApiConfig.Register);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            MoneyMaskBundleConfig.RegisterBundles();
        }
    }
}
