using Microsoft.VisualBasic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.UI.WebControls;
using ZENVEFEN.Zenrolix.Credito;
using ZENVEFEN.Zenrolix.PrestamoAutos.Controllers;
using ZENVEFEN.Zenrolix.PrestamoAutos.Helper;
using ZENVEFEN.Zenrolix.PrestamoAutos.Models;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        /// <summary>
        /// Instance field, so its value lasts only for one request, since Web API creates a
        /// controller per request; null until assigned.
        /// </summary>
        private string _IDLogger;
   }
}
