/*
 * Web API GET actions here render a loan or insurance document and then store the resulting file
 * as an attachment of a request. Each Adjuntar action calls one of the controller's Imprimir
 * methods to get a JsonDocumentoResponse. Only when its CodigoRespuesta is EXITOSO does the action
 * pass the response's url and the file-name part of its path to AdjuntarDocumento.
 * AdjuntarDocumento downloads that file over HTTP from the application root and uploads its bytes
 * to AttachmentServiceClient, keyed by process and request id. Any exception from rendering,
 * downloading or uploading becomes an ERROR code carrying the full exception text. The remaining
 * helpers add yes/no check images to a DocumentoDB by identification type, read the template path
 * parameter and hold a table of number words.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Http;
using System.Collections.Generic;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using System.Net;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFAttachmentService;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using TipoTipoIdentificacion = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumTipoIdentificacion;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        /// <summary>
        /// Created with each controller instance, and Web API creates a controller per request, so
        /// these utility objects are not shared between requests.
        /// </summary>
        Ultimus.Utilitarios.UltimusLogs UltimusLogs = new Ultimus.Utilitarios.UltimusLogs("DocumentosAPIController");
        Ultimus.Utilitarios.Crypt crypt = new Ultimus.Utilitarios.Crypt();
        Ultimus.Utilitarios.LogFile log = new Ultimus.Utilitarios.LogFile();

        #region documentos

        #region Parametrizar tipos de descripcion tasa básica CR
        /// <summary>
        /// Maps a reference-rate code to its description for documents. The match ignores case
        /// because of ToUpper, so "tbp" and "TBP" both give the Banco Central text. Any other code
        /// gives an empty string, and a null value throws on ToUpper.
        /// </summary>
        private string TipoTasaReferenciaDescripcion(string valor)
        {
            //TBP-Basica Pasiva CR
            //LIBOR-LIBOR a tres meses
            if (valor.ToUpper() == "TBP")
                return "Básica Pasiva del Banco Central de Costa Rica";
            else if (valor.ToUpper() == "LIBOR")
                return "Libor a tres meses";
            else
                return "";
        }

        #endregion

        #region Tipo de tasas para tabla de amortizacion
        /// <summary>
        /// Rate schemes used for the amortization table, with explicit numbers 0 to 5 plus a
        /// separate out-of-range marker.
        /// </summary>
        public enum TipoTasa
        {
            /// <summary>
            /// Indefinido is 9999 so it cannot collide with the 0–5 range. Because
            /// default(TipoTasa) is 0, an unset field reads as TasaFija, not Indefinido.
            /// </summary>
            Indefinido = 9999,
            TasaFija = 0,
            TasaFijaFijaVariable = 1,
            TasaFijaVariable =  2,
            TasaFijaVariableEscalonada = 3,
            TasaVariable = 4,
            TasaVariableEscalonada =  5,
        }
        #endregion


        /// <summary>
        /// Renders the approval letter from IdSolicitud alone, then attaches it under the same
        /// IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarCartaAprobacion(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            // Created before the try so the catch block always has an object to mark as ERROR,
            // even when the Imprimir call throws before assigning a response.
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirCartaAprobacion(IdSolicitud);
                // Uploads only after a successful render. Any other code from the Imprimir method
                // is returned to the caller untouched, with no upload attempted.
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                // Also reached when the render succeeded but the download or upload failed. In
                // that case EXITOSO is overwritten with ERROR while the url and path from the
                // render remain in the response.
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                // ToString carries the exception type, message and stack trace, not just the
                // message.
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// Same render-then-attach flow as the approval letter, but the credit cover page is
        /// rendered with the exchange rate TipoCambio as well as IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarCaratulaCredito(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            // Pre-created for the catch path, as in the other actions.
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirCaratulaCredito(IdSolicitud, TipoCambio);
                // The upload is skipped unless the render reports EXITOSO.
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                // Any failure in the render or the upload ends here as ERROR.
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        #region Documentos Seguros INS


        /// <summary>
        /// INS fleet-exclusion authorization, rendered from IdSolicitud and attached under
        /// IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarAutorizacionExclusionFlotillaINS(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            // Pre-created so the catch can always set the error code.
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirAutorizacionExclusionFlotillaINS(IdSolicitud);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// The INS descriptive policy letter is rendered from the quote IdCotizacion, but the
        /// upload is still keyed by IdSolicitud. So both ids must belong to the same request.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarCartaDescriptivaPolizaINS(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                // Renders by quote id.
                response = ImprimirCartaDescriptivaPolizaINS(IdCotizacion);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// INS application, rendered and attached by IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarSolicitudINS(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirSolicitudINS(IdSolicitud);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// INS duty-of-information document, rendered from IdCotizacion and attached under
        /// IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarDeberInformacionINS(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                // Quote id for rendering. The request id passed below decides where the file is
                // stored.
                response = ImprimirDeberInformacionINS(IdCotizacion);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// INS document-delivery receipt, rendered from IdCotizacion and attached under
        /// IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarComprobanteEntregaDocumentosINS(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirComprobanteEntregaDocumentosINS(IdCotizacion);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// INS life-insurance inclusion request, rendered and attached by IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarSolicitudInclusionVidaINS(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirSolicitudInclusionVidaINS(IdSolicitud);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// INS authorization to consult the file, rendered and attached by IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarAutorizacionConsultaExpedienteINS(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirAutorizacionConsultaExpedienteINS(IdSolicitud);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// INS unemployment-insurance inclusion request, rendered and attached by IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarSolicitudInclusionDesempleoINS(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirSolicitudInclusionDesempleoINS(IdSolicitud);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        #endregion

        #region Documentos Seguros MAPFRE

        /// <summary>
        /// MAPFRE descriptive policy letter, rendered from IdCotizacion and attached under
        /// IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarCartaDescriptivaPolizaMAPFRE(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirCartaDescriptivaPolizaMAPFRE(IdCotizacion);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// MAPFRE fleet-exclusion letter, rendered and attached by IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarCartaExclusionFlotillaMAPFRE(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirCartaExclusionFlotillaMAPFRE(IdSolicitud);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// MAPFRE application, rendered from IdSolicitud together with the exchange rate
        /// TipoCambio.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarSolicitudMAPFRE(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirSolicitudMAPFRE(IdSolicitud,TipoCambio);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }
        #endregion

        #region Documentos Seguros DS

        /// <summary>
        /// DS application, rendered and attached by IdSolicitud.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarSolicitudDS(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                response = ImprimirSolicitudDS(IdSolicitud);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }
        #endregion

        /// <summary>
        /// Pledge document, rendered by quote id and attached by request id.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse AdjuntarPrenda(int IdSolicitud, int IdCotizacion, string process, decimal TipoCambio)
        {
            JsonDocumentoResponse response = new JsonDocumentoResponse();
            try
            {
                // Passes the quote id and a fixed second argument of 2 to the dynamic pledge
                // renderer.
                response = ImprimirDocumentoPrendaDinamico(IdCotizacion, 2);
                if (response.CodigoRespuesta == TipoCodigoRespuesta.EXITOSO.ToString())
                    AdjuntarDocumento(response.url, Path.GetFileName(response.path), process, IdSolicitud);
            }
            catch (Exception ex)
            {
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = ex.ToString();
            }
            return response;
        }

        /// <summary>
        /// Fetches a rendered document by URL and stores it through the attachment WCF service. It
        /// throws on failure instead of returning a code, so each calling action's catch turns the
        /// failure into an ERROR response.
        /// </summary>
        private void AdjuntarDocumento(string url, string fileName, string process, int solicitud)
        {
            byte[] fileData;

            // The relative url from the render response is resolved against the application root
            // URL. An absolute url would replace the base under System.Uri's combining rules.
            var req = WebRequest.Create(new Uri(new Uri(Url.Content("~/")), url));
            // The StreamReader is used only to reach BaseStream, so the bytes are copied raw with
            // no text decoding. Disposing the reader also closes the response stream.
            using (var stream = new StreamReader(req.GetResponse().GetResponseStream()))
            {
                using (var ms = new MemoryStream())
                {
                    // The whole file is buffered in memory before upload, so its size is limited
                    // by available memory.
                    stream.BaseStream.CopyTo(ms);
                    fileData = ms.ToArray();
                }
            }

            // The client is disposed when the block ends, whether the upload succeeds or throws.
            using (AttachmentServiceClient objws = new AttachmentServiceClient())
            {
                // The attachment is stored under the process name and the request id as text. The
                // service signals failure through its bool result, which is turned into an
                // exception here.
                bool resultado = objws.UploadFile(process, solicitud.ToString(), fileName, fileData);
                if (!resultado)
                    throw new Exception("Error al adjuntar el archivo");
            }
        }

        #endregion

        #region auxiliares

        #region docuemntos firmas
        /// <summary>
        /// Adds one check image per non-empty bookmark name, at most five in all. The image is the
        /// "yes" check when the identification type falls in that bookmark's group and the "no"
        /// check otherwise. For example, with IdTipoIdentificacion equal to DIMEX and all five
        /// bookmarks given, the CR bookmark gets the yes image and the other four get no. A null id
        /// compares false everywhere, so every given bookmark gets the no image.
        /// </summary>
        private void LlenarTipoDocumento(int? IdTipoIdentificacion, string bk_TipoDocumentoCI,
            string bk_TipoDocumentoCR, string bk_TipoDocumentoCJ, string bk_TipoDocumentoPasaporte,
            string bk_TipoDocumentoPermiso, double? alto, double? ancho, DocumentoDB doc)
        {
            //imagenes para tipos de documentos
            if (!string.IsNullOrEmpty(bk_TipoDocumentoCI))
                SetImagenSiNo(IdTipoIdentificacion == (int)TipoTipoIdentificacion.CEDULA_IDENTIDAD
                , bk_TipoDocumentoCI, alto, ancho, doc);
            // The CR bookmark covers every resident-style identification: residence card, DIMEX,
            // border, indigenous, diplomatic and refugee.
            if (!string.IsNullOrEmpty(bk_TipoDocumentoCR))
                SetImagenSiNo(IdTipoIdentificacion == (int)TipoTipoIdentificacion.CEDULA_RESIDENCIA || IdTipoIdentificacion == (int)TipoTipoIdentificacion.DIMEX
                || IdTipoIdentificacion == (int)TipoTipoIdentificacion.FRONTERIZO || IdTipoIdentificacion == (int)TipoTipoIdentificacion.INDIGENA
                || IdTipoIdentificacion == (int)TipoTipoIdentificacion.DIPLOMATICO || IdTipoIdentificacion == (int)TipoTipoIdentificacion.REFUGIADO
                , bk_TipoDocumentoCR, alto, ancho, doc);
            // Both legal-entity identification types share the CJ bookmark.
            if (!string.IsNullOrEmpty(bk_TipoDocumentoCJ))
                SetImagenSiNo(IdTipoIdentificacion == (int)TipoTipoIdentificacion.CEDULA_JURIDICA
                || IdTipoIdentificacion == (int)TipoTipoIdentificacion.CEDULA_JURIDICA_NO_CIUDADANO, bk_TipoDocumentoCJ, alto, ancho, doc);
            // An empty or null bookmark name skips that image entirely, rather than adding a "no"
            // image.
            if (!string.IsNullOrEmpty(bk_TipoDocumentoPasaporte))
                SetImagenSiNo(IdTipoIdentificacion == (int)TipoTipoIdentificacion.PASAPORTE
                , bk_TipoDocumentoPasaporte, alto, ancho, doc);
            // The work-and-residence permit has its own bookmark, separate from the CR group.
            if (!string.IsNullOrEmpty(bk_TipoDocumentoPermiso))
                SetImagenSiNo(IdTipoIdentificacion == (int)TipoTipoIdentificacion.PERMISO_RESIDIR_TRABAJAR
                , bk_TipoDocumentoPermiso, alto, ancho, doc);
        }

        /// <summary>
        /// Places either the yes or the no check image at the bookmark bk, using the same optional
        /// height and width for both.
        /// </summary>
        private void SetImagenSiNo(bool condicion, string bk, double? alto, double? ancho,
            DocumentoDB doc)
        {
            // Both image paths are built from the application root returned by Url.Content,
            // followed by the Images folder.
            string rutaSi = string.Format("{0}{1}", this.Url.Content("~/"), "/Images/check_si.png");
            string rutaNo = string.Format("{0}{1}", this.Url.Content("~/"), "/Images/check_no.png");

            // Posicion holds the template bookmark where the image is inserted.
            if (condicion)
                doc.Imagenes.Add(new Imagen { Posicion = bk, RutaImgen = rutaSi, Ancho = ancho, Alto = alto });
            else
                doc.Imagenes.Add(new Imagen { Posicion = bk, RutaImgen = rutaNo, Ancho = ancho, Alto = alto });

        }
        #endregion
        /// <summary>
        /// Returns the RutaPlantillasDocumentos setting through ObtieneParametros.
        /// </summary>
        private string getRutaPlantillasDocumentos()
        {
            Ultimus.Utilitarios.ObtieneParametros objParametros = new Ultimus.Utilitarios.ObtieneParametros();
            return objParametros.GetValueKeyRegedit("RutaPlantillasDocumentos", false);
        }
        #endregion

        #region conversores

        /// <summary>
        /// Spanish words for the digits 0 to 9, indexed by digit, so UNIDADES[3] is "tres ". Every
        /// entry except "cero" ends in a space, so appended words come out already separated.
        /// </summary>
        string[] UNIDADES = { "cero",  "uno ", "dos ", "tres ", "cuatro ", "cinco ", "seis ", "siete ", "ocho ", "nueve " };

        #endregion

    }
}
