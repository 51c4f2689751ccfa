using Microsoft.VisualBasic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.UI.WebControls;
using ZENVEFEN.Zenrolix.PrestamoAutos.Controllers;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
   }
}
