/*
 * Exposes Web API actions that maintain CuentaAgencia rows and supply the AgenciaVehiculo, Moneda
 * and TipoFuncionalidadCuenta lists, with each action opening and disposing its own
 * PrendarioContext. Updates and inserts follow the same pattern: find by id, copy the fields, call
 * SaveChanges, and answer with the string form of TipoCodigoRespuesta. ValidarTipoFuncionalidad
 * writes nothing; it reports whether an account with a given currency and functionality type may
 * sit beside the stored accounts, and nothing in this class calls it before InsertarItem or
 * ModificarItem. Exceptions are logged through the shared static NLog logger and become an empty
 * list or ERROR.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;


namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
   public class CuentaAgenciaAPIController : ApiController
    {
       private static NLog.Logger logger = NLog.LogManager.GetLogger("CuentaAgenciaAPIController");

       private string _IDLogger;
       /// <summary>
       /// Wraps the assigned value as "INCIDENT value|". It is null until assigned, and then adds
       /// nothing to log lines.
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

       #region Cuenta agencia
       
       [HttpGet]
       public List<CuentaAgencia> ObtenerItems()
       {
           List<CuentaAgencia> returnList = null;
           try
           {
               // Created first, so a failing query leaves the caller with an empty list instead of
               // null.
               returnList = new List<CuentaAgencia>();
               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   // Include loads each account's Moneda and TipoFuncionalidadCuenta in the same
                   // query, so those navigation properties are filled in on the returned objects
                   // even after the context is disposed.
                   returnList = PrendarioContext.CuentaAgencia.Include(x => x.Moneda).Include(x => x.TipoFuncionalidadCuenta).ToList();
               }

           }
           catch (Exception ex)
           {
              
               logger.Error(IDLogger +  " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
              
           }
           return returnList;
       }

       [HttpPost]
       public String toggleStateItem(CuentaAgencia model)
       {
           try
           {
               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   var CuentaAgencia = PrendarioContext.CuentaAgencia.Where(t => t.IdCuentaAgencia == model.IdCuentaAgencia).FirstOrDefault();
                   // An unknown id falls through to the ERROR return after the using block.
                   if (CuentaAgencia != null)
                   {

                       // Only Estado changes here; ModificarItem never touches it.
                       CuentaAgencia.Estado = model.Estado;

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
       public String ModificarItem(CuentaAgencia model)
       {
           try
           {
               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   var CuentaAgencia = PrendarioContext.CuentaAgencia.Where(t => t.IdCuentaAgencia == model.IdCuentaAgencia).FirstOrDefault();
                   if (CuentaAgencia != null)
                   {

                       // Copies the five editable columns; the key and Estado keep their stored
                       // values.
                       CuentaAgencia.NumCuenta = model.NumCuenta;
                       CuentaAgencia.TipoCuenta = model.TipoCuenta;
                       CuentaAgencia.IdMoneda = model.IdMoneda;
                       CuentaAgencia.Descripcion = model.Descripcion;
                       CuentaAgencia.IdTipoFuncionalidadCuenta = model.IdTipoFuncionalidadCuenta;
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
       public String InsertarItem(CuentaAgencia model)
       {
           try
           {

               CuentaAgencia newItem = new CuentaAgencia();

               using (PrendarioContext context = new PrendarioContext())
               {
                   // The new key is the current largest key plus one. The int? cast turns an empty
                   // table into null, giving key 1; a largest key of 12 gives 13.
                   int? lastId = context.CuentaAgencia.Max(t => (int?)t.IdCuentaAgencia);
                   int iterator = lastId == null ? 0 : Convert.ToInt32(lastId);
                   newItem.IdCuentaAgencia = iterator + 1;
                   newItem.IdMoneda =model.IdMoneda;
                   newItem.NumCuenta =model.NumCuenta;
                   newItem.TipoCuenta = model.TipoCuenta;
                   newItem.Descripcion = model.Descripcion;
                   // New accounts always start active, and IdTipoFuncionalidadCuenta is stored
                   // without any call to ValidarTipoFuncionalidad.
                   newItem.Estado = true;
                   newItem.IdTipoFuncionalidadCuenta = model.IdTipoFuncionalidadCuenta;
                   context.CuentaAgencia.Add(newItem);
                   context.SaveChanges();
               }
           }
           catch (Exception ex)
           {
               logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
               return TipoCodigoRespuesta.ERROR.ToString();
           }
           return TipoCodigoRespuesta.EXITOSO.ToString();

       }

       [HttpGet]
       public List<AgenciaVehiculo> ObtenerItemsAgenciaVehiculo()
       {
           List<AgenciaVehiculo> returnList = null;
           try
           {
               returnList = new List<AgenciaVehiculo>();
               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   // Returns every row of the table with no filter, or an empty list if the query
                   // fails; the Moneda and TipoFuncionalidadCuenta lists below work the same way.
                   returnList = PrendarioContext.AgenciaVehiculo.ToList();
               }

           }
           catch (Exception ex)
           {

               logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);

           }
           return returnList;
       }

       [HttpGet]
       public List<Moneda> ObtenerItemsMoneda()
       {
           List<Moneda> returnList = null;
           try
           {
               returnList = new List<Moneda>();
               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   returnList = PrendarioContext.Moneda.ToList();
               }

           }
           catch (Exception ex)
           {

               logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);

           }
           return returnList;
       }

       [HttpGet]
       public List<TipoFuncionalidadCuenta> ObtenerItemsTipoFuncionalidad()
       {
           List<TipoFuncionalidadCuenta> returnList = null;
           try
           {
               returnList = new List<TipoFuncionalidadCuenta>();
               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   returnList = PrendarioContext.TipoFuncionalidadCuenta.ToList();
               }

           }
           catch (Exception ex)
           {

               logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);

           }
           return returnList;
       }

       [HttpPost]
       public String ValidarTipoFuncionalidad(CuentaAgencia model)
       {
           try
           {
               // Functionality type 1 is exempt from the check and is accepted without querying
               // the database.
               if (model.IdTipoFuncionalidadCuenta == 1)
               {
                   return TipoCodigoRespuesta.EXITOSO.ToString();
               }

               using (PrendarioContext PrendarioContext = new PrendarioContext())
               {
                   // Counts every account in the requested currency, whatever its type or Estado.
                   int cuentas = PrendarioContext.CuentaAgencia.Count(t => t.IdMoneda == model.IdMoneda);
                   if (cuentas > 1)
                   {
                       // Looks for a different account in the same currency whose type is also not
                       // 1; finding one means the currency would hold two such accounts. For
                       // example, currency 2 holds account 5 (type 1) and account 6 (type 3). A
                       // request for id 6 with type 3 excludes both and passes, while a request
                       // for id 0 with type 3 finds account 6 and gets ERROR.
                       var CuentaAgencia = PrendarioContext.CuentaAgencia.Where(t => t.IdMoneda == model.IdMoneda && t.IdTipoFuncionalidadCuenta != 1 && t.IdCuentaAgencia != model.IdCuentaAgencia).FirstOrDefault();
                       if (CuentaAgencia != null)
                       {
                           return TipoCodigoRespuesta.ERROR.ToString();
                       }
                       return TipoCodigoRespuesta.EXITOSO.ToString();
                   }
                   if (cuentas == 1)
                   {
                       // An id of 0 stands for an account not yet inserted, so the single existing
                       // account is checked against it; for a nonzero id the single account is
                       // checked only when it is not the one being edited.
                       var CuentaAgencia = PrendarioContext.CuentaAgencia.Where(t => t.IdMoneda == model.IdMoneda && t.IdTipoFuncionalidadCuenta != 1 && t.IdCuentaAgencia != model.IdCuentaAgencia).FirstOrDefault();
                       if (CuentaAgencia != null)
                       {
                           return TipoCodigoRespuesta.ERROR.ToString();
                       }
                       return TipoCodigoRespuesta.EXITOSO.ToString();
                   }
                   // No account uses this currency yet, so any type is accepted.
                   return TipoCodigoRespuesta.EXITOSO.ToString();
                 
               }

           }
           catch (Exception ex)
           {
               logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);    
           }
           // Reached only after an exception, since every path inside the try returns on its own.
           return TipoCodigoRespuesta.ERROR.ToString();
       }
       #endregion



    }
}
