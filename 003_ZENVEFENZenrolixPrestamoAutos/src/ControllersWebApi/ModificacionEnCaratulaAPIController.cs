/*
 * Web API actions that read, add and remove insurance beneficiaries linked to a loan request. Each
 * action opens its own PrendarioContext for a single unit of work. The read returns beneficiaries
 * with their RubroSeguro loaded. The writes do not throw: they report the outcome as the text of
 * TipoCodigoRespuesta.EXITOSO or ERROR. Failures in these actions are written to the shared log
 * under the same source name.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public class ModificacionEnCaratulaAPIController : ApiController
    {
        Crypt crypt = new Crypt();
        LogFile log = new LogFile();

        #region BENEFICIARIO SEGURO
        [HttpGet]
        public List<BeneficiarioSeguro> ObtenerBeneficiarioSeguroSolicitud(int? IdSolicitud = null)
        {
            List<BeneficiarioSeguro> model = null;

            try
            {
                // If the query throws, this empty list is what gets returned, not null.
                model = new List<BeneficiarioSeguro>();

                using (var ctx = new PrendarioContext())
                {
                    // Include loads each beneficiary's RubroSeguro in the same query, so callers
                    // can read it after the context is disposed.
                    model = ctx.BeneficiarioSeguro
                                .Include(e => e.RubroSeguro)
                                .Where(y => y.IdSolicitud == IdSolicitud)
                                .ToList();
                }
            }
            catch (Exception exception)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exception);
            }

            return model;
        }

        [HttpPost]
        public string InsertarBeneficiarioSeguroSolicitud(BeneficiarioSeguro _model)
        {
            int? idNuevoBeneficiarioSeguro = null;
            int idNuevo = 0;

            try
            {
                using (var ctx = new PrendarioContext())
                {
                    // The new key is the current highest IdBeneficiarioSeguro plus one. The cast
                    // to int? makes Max return null on an empty table instead of throwing, so the
                    // first row gets 1; if the highest key is 7, the new row gets 8.
                    idNuevoBeneficiarioSeguro = ctx.BeneficiarioSeguro.Max(t => (int?)t.IdBeneficiarioSeguro);
                    idNuevo = (!idNuevoBeneficiarioSeguro.HasValue) ? 0 : Convert.ToInt32(idNuevoBeneficiarioSeguro);
                    _model.IdBeneficiarioSeguro = (idNuevo + 1);

                    ctx.BeneficiarioSeguro.Add(_model);
                    ctx.SaveChanges();
                }
            }
            catch (Exception exception)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exception);
                // Callers see only the text ERROR; the exception detail goes to the log.
                return TipoCodigoRespuesta.ERROR.ToString();
            }

            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

        [HttpPost]
        public string EliminarBeneficiarioSeguroSolicitud(BeneficiarioSeguro _model)
        {
            BeneficiarioSeguro beneficiarioSeguro = null;

            try
            {
                using (var ctx = new PrendarioContext())
                {
                    // Only the key of the posted model is used to find the row. If none matches,
                    // nothing is removed, SaveChanges still runs, and the action reports EXITOSO.
                    beneficiarioSeguro = ctx.BeneficiarioSeguro.Where(p => p.IdBeneficiarioSeguro == _model.IdBeneficiarioSeguro).FirstOrDefault();

                    if (beneficiarioSeguro != null)
                        ctx.BeneficiarioSeguro.Remove(beneficiarioSeguro);

                    ctx.SaveChanges();
                }
            }
            catch (Exception exception)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exception);
                return TipoCodigoRespuesta.ERROR.ToString();
            }

            return TipoCodigoRespuesta.EXITOSO.ToString();
        }
        #endregion        
        
    }
}
