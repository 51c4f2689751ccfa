/*
 * Handles a POST that sends a loan liquidation forward. When the decision id is the text "11", it
 * first registers the insurance and then liquidates the operation through GlobalAPIController,
 * stopping at the first ERROR code. If those steps succeed, or are skipped, it hands the model to
 * GlobalAPIController.Enviar. Exceptions are logged and turned into an ERROR code, and any alerts
 * from the liquidation step are copied onto the reply.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public class LiquidacionAPIController : ApiController
    {
        LogFile log = new LogFile();

        [HttpPost]
        public JsonResponseBase Enviar([FromBody] JsonEnviarLiquidacion _model)
        {
            JsonResponseBase response = null;
            GlobalAPIController gApi = null;
            JsonLiquidarOperacionResponse liquidarRespuesta = null;

            try
            {
                response = new JsonResponseBase();
                gApi = new GlobalAPIController();

                // Convert.ToString(11) yields "11", so the insurance and liquidation steps run
                // only for that decision; any other value goes straight to Enviar.
                if (_model.IdDecision == Convert.ToString(11))
                {
                    // UserId is split on '/' and only the second segment is sent, so "dom/user"
                    // becomes "user"; a value without '/' throws here and ends in the catch.
                    JsonResponseBase responseRegistrarSeguro = gApi.RegistrarSeguro(new JsonRegistrarTasaEscalonadaRequest
                    {
                        IdSolicitud = _model.IdSolicitud.Value,
                        ProcessName = _model.Process,
                        UserId = _model.UserId.Split('/')[1]
                    });

                    // Throwing here skips both liquidation and Enviar, so the caller gets the
                    // blank response created above, marked ERROR.
                    if (responseRegistrarSeguro.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                        throw new Exception(responseRegistrarSeguro.DescripcionRespuesta);

                    liquidarRespuesta = gApi.LiquidarOperacion(new JsonLiquidarOperacionRequest
                    {
                        IdSolicitud = _model.IdSolicitud.Value,
                        ProcessName = _model.Process,
                        UserId = _model.UserId.Split('/')[1]
                    });

                    if (liquidarRespuesta.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                        throw new Exception(liquidarRespuesta.DescripcionRespuesta);
                }

                response = gApi.Enviar(_model);
            }
            catch (Exception exception)
            {
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exception);
                // If the failure happened before Enviar returned, this marks the empty response
                // created at the top of the try.
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            }
            finally
            {
                // Runs on both success and failure, so alerts from a finished liquidation still
                // reach the caller even when the later Enviar call fails.
                if (liquidarRespuesta != null)
                    response.Alertas = liquidarRespuesta.Alertas;
            }

            return response;
        }
    }
}
