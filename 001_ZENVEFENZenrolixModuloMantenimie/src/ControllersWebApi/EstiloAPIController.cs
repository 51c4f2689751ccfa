/*
 * Serves the vehicle style catalog (EstiloVehiculo) with the same four actions as the other
 * catalog controllers: list all, set Estado, set Descripcion and insert. Each call uses a
 * short-lived PrendarioContext and reports its outcome as the string form of a TipoCodigoRespuesta
 * value rather than an HTTP status. Exceptions are caught, logged with the IDLogger prefix, and
 * turned into ERROR for the POST actions, or into an empty list for the GET.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class EstiloAPIController : ApiController
    {
        /// <summary>
        /// Static and shared by all instances. Entries are written under the name given here.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("EstiloVehiculoAPIController");
        private string _IDLogger;
        public string IDLogger
        {
            get { return _IDLogger; }
            // Stores the value as "INCIDENT <value>|", so a set of "7" produces the prefix
            // "INCIDENT 7|" on every error line.
            set
            {
                _IDLogger = string.Format("INCIDENT {0}|", value);
            }
        }

        [HttpGet]
        public List<EstiloVehiculo> ObtenerItemsEstiloVehiculo()
        {
            List<EstiloVehiculo> itemsItemsEstiloVehiculo = null;
            try
            {
                // Created before the query runs, so callers receive an empty list instead of null
                // if the query throws.
                itemsItemsEstiloVehiculo = new List<EstiloVehiculo>();
                using (var context = new PrendarioContext())
                {
                    // Returns every style, active or not, and materializes the result before the
                    // context is disposed.
                    itemsItemsEstiloVehiculo = context.EstiloVehiculo.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }
            return itemsItemsEstiloVehiculo;
        }

        [HttpPost]
        public string toggleStateItemEstiloVehiculo(EstiloVehiculo model)
        {
            try
            {
                using (var context = new PrendarioContext())
                {
                    // Looks the row up by IdEstiloVehiculo. Only Estado is taken from the posted
                    // model.
                    var itemsEstiloVehiculo = context.EstiloVehiculo.Where(t => t.IdEstiloVehiculo == model.IdEstiloVehiculo).FirstOrDefault();
                    if (itemsEstiloVehiculo != null)
                    {
                        itemsEstiloVehiculo.Estado = model.Estado;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    // A missing id gives ERROR with nothing logged.
                    return TipoCodigoRespuesta.ERROR.ToString();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItemEstiloVehiculo(EstiloVehiculo model)
        {
            try
            {
                using (var context = new PrendarioContext())
                {
                    // Only Descripcion is copied. A posted model without a description writes null
                    // over the stored one.
                    var itemsEstiloVehiculo = context.EstiloVehiculo.Where(t => t.IdEstiloVehiculo == model.IdEstiloVehiculo).FirstOrDefault();
                    if (itemsEstiloVehiculo != null)
                    {
                        itemsEstiloVehiculo.Descripcion = model.Descripcion;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    return TipoCodigoRespuesta.ERROR.ToString();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string InsertarItemEstiloVehiculo(EstiloVehiculo model)
        {
            try
            {
                EstiloVehiculo estiloVehiculoModel = new EstiloVehiculo();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // Casting to int? lets Max yield null when the table is empty. The next id is
                    // then 0 + 1 = 1; otherwise it is the highest existing id plus one, for
                    // example 9 becomes 10.
                    int? newId = context.EstiloVehiculo.Max(t => (int?)t.IdEstiloVehiculo);
                    int Id = newId == null ? 0 : Convert.ToInt32(newId);
                    estiloVehiculoModel.IdEstiloVehiculo = Id + 1;
                    estiloVehiculoModel.Descripcion = model.Descripcion;
                    // Inserted styles are always active.
                    estiloVehiculoModel.Estado = true;
                    context.EstiloVehiculo.Add(estiloVehiculoModel);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                // Returns from the catch, so EXITOSO below is reached only after a completed
                // SaveChanges.
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
    }
}
