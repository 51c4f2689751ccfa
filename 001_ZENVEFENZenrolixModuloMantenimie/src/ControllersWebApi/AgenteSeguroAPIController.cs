/*
 * Exposes Web API actions that list, add, edit and switch the Estado flag of AgenteSeguro rows,
 * and list Aseguradora rows so an agent's insurer can be chosen. Each action opens its own
 * PrendarioContext inside a using block, so calls share no tracked state. Writes report their
 * outcome as the string form of TipoCodigoRespuesta, EXITOSO or ERROR, rather than through an HTTP
 * status. Reads log any exception and still return a list. All failures are logged through the
 * static NLog logger, prefixed by IDLogger.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
    public class AgenteSeguroAPIController : ApiController
    {
        private static Logger logger = LogManager.GetLogger("AgenteSeguroAPIController");

        string _IDLogger;

        /// <summary>
        /// The setter wraps the value for log lines: setting "42" stores "INCIDENT 42|". If it is
        /// never set, the field stays null, and string concatenation then adds nothing to the
        /// message.
        /// </summary>
        public string IDLogger
        {
            set { _IDLogger = "INCIDENT " + value + "|"; }
            get { return _IDLogger; }
        }

        [HttpGet]
        public List<AgenteSeguro> ObtenerItems()
        {
            List<AgenteSeguro> lResults = null;

            try
            {
                // The empty list is assigned before the context opens. If opening or querying
                // throws, the caller gets an empty list, not null, and cannot tell a failure from
                // a table with no rows.
                lResults = new List<AgenteSeguro>();

                using (PrendarioContext context = new PrendarioContext())
                {
                    // Include eager-loads each agent's Aseguradora in the same query, so the
                    // navigation property is already filled when the context is disposed at the
                    // end of the using block.
                    lResults = context.AgenteSeguro.Include("Aseguradora").ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return lResults;
        }

        [HttpPost]
        public string toggleStateItem(AgenteSeguro model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    // The row is matched by IdAgenteSeguro alone, and only Estado is copied from
                    // the model; all other incoming fields are ignored.
                    AgenteSeguro entity = context.AgenteSeguro.Where(t => t.IdAgenteSeguro == model.IdAgenteSeguro).FirstOrDefault();

                    if (entity != null)
                    {
                        entity.Estado = model.Estado;
                        context.SaveChanges();
                        return TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            // Reached when no row has the given id, so a missing row and an exception both give
            // ERROR.
            return TipoCodigoRespuesta.ERROR.ToString();
        }

        [HttpPost]
        public string ModificarItem(AgenteSeguro model)
        {
            try
            {
                using (PrendarioContext context = new PrendarioContext())
                {
                    AgenteSeguro entity = context.AgenteSeguro.Where(t => t.IdAgenteSeguro == model.IdAgenteSeguro).FirstOrDefault();

                    if (entity != null)
                    {
                        // Copies the six editable fields. IdAgenteSeguro and Estado keep their
                        // stored values; Estado changes only through toggleStateItem.
                        entity.IdAseguradora = model.IdAseguradora;
                        entity.NombreCompleto = model.NombreCompleto;
                        entity.Email = model.Email;
                        entity.Telefono = model.Telefono;
                        entity.Direccion = model.Direccion;
                        entity.NumLicencia = model.NumLicencia;
                        context.SaveChanges();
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
        public string InsertarItem(AgenteSeguro model)
        {
            try
            {
                AgenteSeguro entity = new AgenteSeguro();
                using (PrendarioContext context = new PrendarioContext())
                {
                    // The key is computed here as the largest existing id plus one. The cast to
                    // int? makes Max return null on an empty table instead of throwing, so the
                    // first row gets 1. With a current maximum of 7, the new row gets 8.
                    int? IdAgenteSeguro = context.AgenteSeguro.Max(t => (int?)t.IdAgenteSeguro);
                    int id = IdAgenteSeguro == null ? 0 : Convert.ToInt32(IdAgenteSeguro);

                    entity.IdAgenteSeguro = id + 1;
                    entity.IdAseguradora = model.IdAseguradora;
                    entity.NombreCompleto = model.NombreCompleto;
                    entity.Email = model.Email;
                    entity.Telefono = model.Telefono;
                    entity.Direccion = model.Direccion;
                    entity.NumLicencia = model.NumLicencia;
                    // New agents always start active, whatever Estado the model carries.
                    entity.Estado = true;                    
                    context.AgenteSeguro.Add(entity);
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
        public List<Aseguradora> ObtenerItemsAseguradora()
        {
            List<Aseguradora> lResults = null;

            try
            {
                lResults = new List<Aseguradora>();

                using (PrendarioContext context = new PrendarioContext())
                {
                    // Returns every insurer with no filter. As in ObtenerItems, a failure yields
                    // the empty list assigned before the query.
                    lResults = context.Aseguradora.ToList();
                }
            }
            catch (Exception ex)
            {
                logger.Error(IDLogger + " Error " + Utilities.GetCurrentMethodName() + "=" + ex.Message + ex.StackTrace);
            }

            return lResults;
        }
    }
}
