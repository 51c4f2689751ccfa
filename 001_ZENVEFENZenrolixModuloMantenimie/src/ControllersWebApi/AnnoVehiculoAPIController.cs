/*
 * Exposes Web API actions that read and write the AnnoVehiculo table. Each action opens its own
 * PrendarioContext and disposes it before returning, so no entity state carries over between
 * calls. The read returns the whole table. The writes look up a row by IdAnnoVehiculo, change one
 * or two columns and save at once. Any exception inside an action is caught and logged through the
 * shared static NLog logger, then turned into an empty list or the string form of
 * TipoCodigoRespuesta.ERROR instead of reaching the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;


namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
   public class AnnoVehiculoAPIController : ApiController
    {
       /// <summary>
       /// Static, so one logger is shared by every instance of the controller; only IDLogger varies
       /// per instance.
       /// </summary>
       private static NLog.Logger logger = NLog.LogManager.GetLogger("AnnoVehiculoAPIController");

       private string _IDLogger;
       /// <summary>
       /// The setter stores the value wrapped as "INCIDENT value|", so assigning "42" reads back as
       /// "INCIDENT 42|". Until something assigns it, the getter returns null, which the log
       /// concatenations treat as an empty string.
       /// </summary>
       public string IDLogger
       {
           get
           {
               return _IDLogger;
           }
           set
           {
               _IDLogger = string.Format("INCIDENT {0}|", value);
           }
       }
    
        

       #region AnnoVehiculo

       [HttpGet]
       public List<AnnoVehiculo> ObtenerItemsAnnoVehiculo()
       {
           List<AnnoVehiculo> returnList = null;
           try
           {
               // The list is created before the query, so if the query throws, the caller receives
               // an empty list rather than null.
               returnList = new List<AnnoVehiculo>();
               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   returnList = PrendarioContext.AnnoVehiculo.ToList();
               }

           }
           catch (Exception ex)
           {

               logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);

           }
           return returnList;
       }

       [HttpPost]
       public String toggleStateItemAnnoVehiculo(AnnoVehiculo model)
       {
           try
           {
               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   var AnnoVehiculo = PrendarioContext.AnnoVehiculo.Where(t => t.IdAnnoVehiculo == model.IdAnnoVehiculo).FirstOrDefault();
                   // An unknown id is not treated as an exception: control leaves the using block
                   // and reaches the final ERROR return.
                   if (AnnoVehiculo != null)
                   {
                       
                       // Only Estado is taken from the request; every other field of the posted
                       // model is ignored.
                       AnnoVehiculo.Estado = model.Estado;
                       
                       PrendarioContext.SaveChanges();
                       return TipoCodigoRespuesta.EXITOSO.ToString();
                   }
               }

           }
           catch (Exception ex)
           {
               logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
               return TipoCodigoRespuesta.ERROR.ToString();
           }
           return TipoCodigoRespuesta.ERROR.ToString();
       }

       [HttpPost]
       public String ModificarItemAnnoVehiculo(AnnoVehiculo model)
       {
           try
           {
               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   var AnnoVehiculo = PrendarioContext.AnnoVehiculo.Where(t => t.IdAnnoVehiculo == model.IdAnnoVehiculo).FirstOrDefault();
                   if (AnnoVehiculo != null)
                   {

                       AnnoVehiculo.Descripcion= model.Descripcion;
                       PrendarioContext.SaveChanges();
                       return TipoCodigoRespuesta.EXITOSO.ToString();
                   }
               }

           }
           catch (Exception ex)
           {
               logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
               return TipoCodigoRespuesta.ERROR.ToString();
           }
           return TipoCodigoRespuesta.ERROR.ToString();
       }

       [HttpPost]
       public String InsertarItemAnnoVehiculo(AnnoVehiculo model)
       {
           try
           {

               AnnoVehiculo newItem = new AnnoVehiculo();

               using (PrendarioContext context = new PrendarioContext())
               {
                   // The new key is one more than the current largest key. The cast to int? makes
                   // an empty table yield null instead of throwing, so an empty table gives key 1
                   // and a largest key of 7 gives 8.
                   int? lastId = context.AnnoVehiculo.Max(t => (int?)t.IdAnnoVehiculo);
                   int iterator = lastId == null ? 0 : Convert.ToInt32(lastId);
                   newItem.IdAnnoVehiculo = iterator + 1;
                   newItem.Descripcion = model.Descripcion;                  
                   // New rows always start active, whatever Estado the request carried.
                   newItem.Estado = true;                
                   context.AnnoVehiculo.Add(newItem);
                   context.SaveChanges();
               }
           }
           catch (Exception ex)
           {
               logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
               return TipoCodigoRespuesta.ERROR.ToString();
           }
           // Success is reported only after SaveChanges has returned without throwing.
           return TipoCodigoRespuesta.EXITOSO.ToString();

       }
       

        #endregion
 
    }
}
