using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Http;
using Ultimus.Utilitarios;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
/**
 * @api {Api}  BeneficiarioAPI 
 * @apiName BeneficiarioAPI
 * @apiGroup Api
 * @apiDescription Contiene los web services de Beneficiario de la aseguradora para el préstamo de Autos.
 * 
 * @apiSuccess {string} CodigoRespuesta Código de respuesta de los Web Services (EXITOSO/ERROR).
 * @apiSuccess {string} MensajeRespuesta Mensaje de respuesta .
 * @apiSuccess {string[]} Alertas Alertas de los Web Services.
 */
    public class BeneficiarioAPIController : ApiController
    {

        Crypt crypt = new Crypt();
        /// <summary>
        /// Every action writes its exceptions through this logger under the same application name.
        /// </summary>
        LogFile log = new LogFile();

 /**
   * @api {GET} /BeneficiarioAPI/ObtenerBeneficiarioSeguroSolicitud  ObtenerBeneficiarioSeguroSolicitud
   * @apiName ObtenerBeneficiarioSeguroSolicitud
   * @apiGroup BeneficiarioAPI
   * @apiDescription Obtiene la lista de Beneficiarios de Seguro de una Solicitud.
   * 
   * @apiParam {int} IdSolicitud Identificador de la Solicitud.
   * 
   * @apiSuccess {int} idRubroSeguro Id Rubro Seleccionado.
   * @apiSuccess {int} idBeneficiarioPrincipal Id Beneficiario Principal.
   * @apiSuccess {int} idSolicitud Id Solicitud.
   * @apiSuccess {int} idBeneficiarioSeguro Id Beneficiario.
   * @apiSuccess {int} idTipoDocumentoIdentificacion Id del tipo de documento de identificación.
   * @apiSuccess {string} nombre Nombres del Beneficiario.
   * @apiSuccess {string} apellido Apellidos del Beneficiario.
   * @apiSuccess {int} idTipoParentesco Id de tipo de parentesco.
   * @apiSuccess {decimal} porcentaje Porcentaje del Beneficiario.
   */
        [HttpGet]
        public List<BeneficiarioSeguro> ObtenerBeneficiarioSeguroSolicitud(int? IdSolicitud = null)
        {
            List<BeneficiarioSeguro> lstmodel = null;
            try
            {
                // If the query fails, the caller gets this empty list instead of null, and the
                // error is only written to the log.
                lstmodel = new List<BeneficiarioSeguro>();
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Include loads RubroSeguro in the same query, so each beneficiary comes back
                    // with its rubro attached.
                    lstmodel = db.BeneficiarioSeguro.Include(e => e.RubroSeguro).Where(y => y.IdSolicitud == IdSolicitud).ToList();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos",ex);
            }
            return lstmodel;
        }

 /**
   * @api {POST} /BeneficiarioAPI/InsertarBeneficiarioSeguroSolicitud  InsertarBeneficiarioSeguroSolicitud
   * @apiName InsertarBeneficiarioSeguroSolicitud
   * @apiGroup BeneficiarioAPI
   * @apiDescription Inserta un Beneficiario a la lista de Beneficiarios de Seguro de una Solicitud.
   * 
   * @apiParam {int} idRubroSeguro Id Rubro Seleccionado.
   * @apiParam {int} idBeneficiarioPrincipal Id Beneficiario Principal.
   * @apiParam {int} idSolicitud Id Solicitud.
   * @apiParam {int} idBeneficiarioSeguro Id Beneficiario.
   * @apiParam {int} idTipoDocumentoIdentificacion Id del tipo de documento de identificación.
   * @apiParam {string} nombre Nombres del Beneficiario.
   * @apiParam {string} apellido Apellidos del Beneficiario.
   * @apiParam {int} idTipoParentesco Id de tipo de parentesco.
   * @apiParam {decimal} porcentaje Porcentaje del Beneficiario.
   * 
   * @apiSuccess {string} CodigoRespuesta Código de respuesta de los Web Services (EXITOSO/ERROR).
   */
        [HttpPost]
        public string InsertarBeneficiarioSeguroSolicitud(BeneficiarioSeguro _model)
        {
            int? maxId = null;
            int idBeneficiarioSeguro = 0;
            string resultado = string.Empty;
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    // The count is taken before the insert, so it holds the beneficiaries that
                    // already exist for this solicitud.
                    int contador = db.BeneficiarioSeguro.Where(e => e.IdSolicitud == _model.IdSolicitud).Count();
                    RubroSeguro rubroSeguro = db.RubroSeguro.Where(q => q.IdRubroSeguro == _model.IdRubroSeguro).FirstOrDefault();

                    // A missing rubro returns this plain message, not an EXITOSO or ERROR code, so
                    // callers must handle free text.
                    if (rubroSeguro == null)
                    {
                        resultado = "Rubro no encontrado";
                        return resultado;
                    }

                    // Only aseguradoras 1 and 4 have a cap here, at 2 and 5 existing
                    // beneficiaries. Any other aseguradora has no count limit in this method.
                    if (rubroSeguro.IdAseguradora == 1 && contador == 2)
                    {
                        //no permitira más registros si ya ha llegado al máximo de de beneficiarios
                        resultado = "Estimado usuario ha registrado el número máximo de beneficiarios permitido";
                    }
                    else if (rubroSeguro.IdAseguradora == 4 && contador == 5)
                    {
                        //no permitira más registros si ya ha llegado al máximo de de beneficiarios
                        resultado = "Estimado usuario ha registrado el número máximo de beneficiarios permitido";
                    }
                    else
                    {
                        decimal porcentaje = 0;
                        try
                        {
                            // When the solicitud has no rows the sum comes back null and .Value
                            // throws; the catch turns that into 0 so the first beneficiary is
                            // checked against 100 alone.
                            porcentaje = db.BeneficiarioSeguro.Where(e => e.IdSolicitud == _model.IdSolicitud).Select(e => e.Porcentaje).Sum().Value;
                        }
                        catch (Exception)
                        {
                            porcentaje = 0;
                        }

                        // The limit is inclusive. With 60 already assigned, 40 is accepted (total
                        // 100) and 41 is refused. A null Porcentaje throws here and the outer
                        // catch returns ERROR.
                        if ((porcentaje + _model.Porcentaje.Value) > 100)
                        {
                            resultado = "Estimado usuario el porcentaje supera la distribución del 100%. No es posible registrar un porcentaje adicional del "+_model.Porcentaje.ToString() +  "%";

                        }
                        else
                        {
                                // The new id is the highest id in the whole table plus one, not
                                // per solicitud. An empty table gives 1; a highest id of 41 gives
                                // 42.
                                maxId = db.BeneficiarioSeguro.Max(t => (int?)t.IdBeneficiarioSeguro);
                                idBeneficiarioSeguro = maxId == null ? 0 : Convert.ToInt32(maxId);

                                // The id is set here rather than by the database, so the entity is
                                // added with its key already filled.
                                _model.IdBeneficiarioSeguro = idBeneficiarioSeguro + 1;
                                db.BeneficiarioSeguro.Add(_model);
                                db.SaveChanges();

                                resultado = TipoCodigoRespuesta.EXITOSO.ToString();
                        }

                    }

                }


            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos",ex);
                resultado = TipoCodigoRespuesta.ERROR.ToString();
            }
            return resultado;
        }

/**
   * @api {POST} /BeneficiarioAPI/EliminarBeneficiarioSeguroSolicitud  EliminarBeneficiarioSeguroSolicitud
   * @apiName EliminarBeneficiarioSeguroSolicitud
   * @apiGroup BeneficiarioAPI
   * @apiDescription Elimina un Beneficiario de la lista de Beneficiarios de Seguro de una Solicitud cuando es tipo OTROS.
   * 
   * @apiParam {int} idRubroSeguro Id Rubro Seleccionado.
   * @apiParam {int} idBeneficiarioPrincipal Id Beneficiario Principal.
   * @apiParam {int} idSolicitud Id Solicitud.
   * @apiParam {int} idBeneficiarioSeguro Id Beneficiario.
   * @apiParam {int} idTipoDocumentoIdentificacion Id del tipo de documento de identificación.
   * @apiParam {string} nombre Nombres del Beneficiario.
   * @apiParam {string} apellido Apellidos del Beneficiario.
   * @apiParam {int} idTipoParentesco Id de tipo de parentesco.
   * @apiParam {decimal} porcentaje Porcentaje del Beneficiario.
   * 
   * 
   * @apiSuccess {string} CodigoRespuesta Código de respuesta de los Web Services (EXITOSO/ERROR).
   * 
   */
        [HttpPost]
        public string EliminarBeneficiarioSeguroSolicitud(BeneficiarioSeguro _model)
        {
            BeneficiarioSeguro beneficificiario = null;
            try
            {
                using (PrendarioContext db = new PrendarioContext())
                {
                    // Only IdBeneficiarioSeguro is used to find the row; every other field in the
                    // request is ignored.
                    beneficificiario = db.BeneficiarioSeguro.Where(p => p.IdBeneficiarioSeguro == _model.IdBeneficiarioSeguro).FirstOrDefault();
                    if (beneficificiario != null)
                        db.BeneficiarioSeguro.Remove(beneficificiario);

                    // When no row matched, nothing is removed and the method still returns
                    // EXITOSO.
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos",ex);
                return TipoCodigoRespuesta.ERROR.ToString();
            }
            return TipoCodigoRespuesta.EXITOSO.ToString();
        }

    }
}
