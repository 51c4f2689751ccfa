/*
 * Web API actions for the approval step of a loan request, built on the PrendarioContext data
 * context and the shared `log` writer. GuardarDatosDecision inserts or updates the single
 * DatosAprobacion row for a request id. getDataModelDecision reads that row back into a
 * JsonDecision, together with the latest decision history per stage and digital signatures fetched
 * through UltimusManager. ObtenerCategoriaRiesgo forwards three risk inputs to a WCF service.
 * Every action catches its own exceptions, logs them and still returns a response object instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using Ultimus.Utilitarios;
using Ultimus.Interfaces;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using System.Data.Entity.Validation;




namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
public partial class AprobacionAPIController : ApiController
{   
    /// <summary>
    /// Upserts the approval record for Model.IdSolicitud and reports EXITOSO or ERROR in
    /// CodigoRespuesta. A null Model.DatosAprobacion throws inside the try, so the general catch
    /// turns it into an ERROR response.
    /// </summary>
    [HttpPost]
    public JsonResponseBase GuardarDatosDecision([FromBody] JsonAprobacion Model)
    {
        
        JsonResponseBase jsonResponseBase = new JsonResponseBase();
        DatosAprobacion datosAprobacion = new DatosAprobacion();
        try
        {
            
            using (var context = new PrendarioContext())
            {
                
                // At most one DatosAprobacion row is expected per request; FirstOrDefault picks
                // the first match and gives null when none exists, which marks the call as an
                // insert.
                DatosAprobacion datosAprobacionActual = context.DatosAprobacion.Where(d => d.IdSolicitud == Model.IdSolicitud).FirstOrDefault();
                bool esNuevo = datosAprobacionActual == null;
                if (esNuevo)
                    datosAprobacionActual = new DatosAprobacion { IdDatosAprobacion = (context.DatosAprobacion.Max(d => (int?)d.IdDatosAprobacion) ?? 0) + 1, IdSolicitud = Model.IdSolicitud };

                //Sección de aprobación del ejecutivo y firmas digitales
                datosAprobacionActual.IdDecision = Model.DatosAprobacion.IdDecision;
                datosAprobacionActual.IdMotivo = Model.DatosAprobacion.IdMotivo;
                datosAprobacionActual.TieneExcepciones = Model.DatosAprobacion.TieneExcepciones;
                datosAprobacionActual.IdExcepcion = Model.DatosAprobacion.IdExcepcion;
                datosAprobacionActual.Excepcion2 = Model.DatosAprobacion.Excepcion2;
                datosAprobacionActual.IdRecomendacion = Model.DatosAprobacion.IdRecomendacion;
                datosAprobacionActual.LimiteRecomendado = Model.DatosAprobacion.LimiteRecomendado;
                datosAprobacionActual.ConclusionRecomendacion = Model.DatosAprobacion.ConclusionRecomendacion;
                datosAprobacionActual.TipoAprobacionCaso = Model.DatosAprobacion.TipoAprobacionCaso;
                
                // Obtencion del usuario que firmó
                if (!string.IsNullOrEmpty(Model.DatosAprobacion.UsuarioFirma1))
                    datosAprobacionActual.UsuarioFirma1 = Model.DatosAprobacion.UsuarioFirma1;
                if (!string.IsNullOrEmpty(Model.DatosAprobacion.UsuarioFirma2))
                    datosAprobacionActual.UsuarioFirma2 = Model.DatosAprobacion.UsuarioFirma2;
                if (!string.IsNullOrEmpty(Model.DatosAprobacion.UsuarioFirma3))
                    datosAprobacionActual.UsuarioFirma3 = Model.DatosAprobacion.UsuarioFirma3;
                if (!string.IsNullOrEmpty(Model.DatosAprobacion.UsuarioFirma4))
                    datosAprobacionActual.UsuarioFirma4 = Model.DatosAprobacion.UsuarioFirma4;

                // A new entity is added, while an existing tracked one is explicitly flagged
                // Modified so that every column is written on SaveChanges.
                if (esNuevo)
                    context.DatosAprobacion.Add(datosAprobacionActual);
                else
                    context.Entry(datosAprobacionActual).State = System.Data.Entity.EntityState.Modified;
                context.SaveChanges();

                jsonResponseBase.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
            }
        }
        catch (DbEntityValidationException dbeve)
        {
            // Flattens the validation messages of all failing entities into one string joined by
            // "; ", which is both logged and returned to the caller.
            IEnumerable<string> allErrors = dbeve.EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage);
            var fullErrorMessage = string.Join("; ", allErrors);
            var exceptionMessage = dbeve.Message + " The validation errors are: " + fullErrorMessage;
            UltimusLogs.logger.Error(exceptionMessage);
            jsonResponseBase.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            jsonResponseBase.DescripcionRespuesta = exceptionMessage;
            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exceptionMessage);
        }
        catch (Exception exc)
        {
            // Other failures are logged to file only, and the response carries the ERROR code with
            // no description.
            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exc);
            jsonResponseBase.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            
        }

        return jsonResponseBase;

    }

    /// <summary>
    /// Builds the decision view for request NoSolicitud at the stage whose trimmed description
    /// equals etapa. On any exception it returns whatever fields were filled so far, with no error
    /// code.
    /// </summary>
    [HttpGet]
    public JsonDecision getDataModelDecision(int NoSolicitud, string etapa)
    {
        DatosAprobacion datosaprobacion = new DatosAprobacion();
        JsonDecision ans = new JsonDecision();
        // Obtencion de la URL del servicio para mostrar la firma digital
        string urlSignature = new ObtieneParametros().GetValueKeyRegedit("UltimusSignatureUrl", false);
        try
        {
            using (var context = new PrendarioContext())
            {
                // Obtencion de los datos del modelo
                datosaprobacion = context.DatosAprobacion.Include(a => a.Decision).Include(a => a.Excepciones).Include(a => a.Recomendacion).Include(a => a.Motivo).Where(da => da.IdSolicitud == NoSolicitud).FirstOrDefault();
                // If no stage description matches etapa, FirstOrDefault returns null and reading
                // IdEtapa throws, so the catch returns an empty JsonDecision.
                int IdEtapa = context.Etapas.Where(x => x.DescripcionEtapa.Trim() == etapa).FirstOrDefault().IdEtapa;

                // Grouping runs in memory after AsEnumerable and keeps the newest entry per stage.
                // Example: stage 3 with history ids 10 and 14 yields only id 14.
                ans.historialDecision = context.HistorialDecision.Include(e => e.Etapas).Include(e => e.Motivo).Include(e => e.Decision)
                .Where(x => x.IdSolicitud == NoSolicitud).AsEnumerable().GroupBy(x => x.IdEtapa).Select(r => r.Where(e => e.IdHistorialDecision == r.Max(d => d.IdHistorialDecision)).FirstOrDefault()).ToList();

				// The navigation properties are reloaded for each kept entry with separate
				// queries, one per property per item.
				foreach(var item in ans.historialDecision){
					item.Etapas = context.Etapas.Where(h => h.IdEtapa == item.IdEtapa).FirstOrDefault();
					item.Motivo = context.Motivo.Where(h => h.IdMotivo == item.IdMotivo).FirstOrDefault();
					item.Decision = context.Decision.Where(h => h.IdDecision == item.IdDecision).FirstOrDefault();
				}

                var hisDecision = context.HistorialDecision.Include(x => x.Decision).Include(x => x.Motivo)
                          .Where(hd => hd.IdSolicitud == NoSolicitud && hd.IdEtapa == IdEtapa).
                          ToList();

                // historial stays null when the requested stage has no history; otherwise it holds
                // the entry with the highest IdHistorialDecision for that stage.
                HistorialDecision historial = null;
                if (hisDecision.FirstOrDefault() != null)
                {
                    int IdHistorial = hisDecision.Max(q => q.IdHistorialDecision);
                    historial = new HistorialDecision();
                    historial = hisDecision.Where(hd => hd.IdHistorialDecision == IdHistorial).FirstOrDefault();

                }

                //Se valida que no venga vacio el listado de datos aprobación
                if (datosaprobacion != null)
                {
                    // Decision and motive come from the latest history of the requested stage, not
                    // from the approval record; each one is set only when present, so absent
                    // values keep their defaults.
                    if (historial != null)
                    {
                        if (historial.IdDecision != null) ans.IdDecision = historial.IdDecision;
                        if (historial.IdMotivo != null) ans.IdMotivo = historial.IdMotivo;
                        if (historial.Motivo != null) ans.DescripcionMotivo = historial.Motivo.Descripcion;
                        if (historial.Decision != null) ans.DescripcionDecision = historial.Decision.Descripcion;

                    }

                    if (datosaprobacion.TieneExcepciones != null) ans.TieneExcepciones = datosaprobacion.TieneExcepciones;

                    if (datosaprobacion.IdExcepcion != null) ans.IdExcepcion = datosaprobacion.IdExcepcion;

                    if (datosaprobacion.Excepcion2 != null) ans.Excepcion2 = datosaprobacion.Excepcion2;

                    if (datosaprobacion.IdRecomendacion != null) ans.IdRecomendacion = datosaprobacion.IdRecomendacion;

                    if (datosaprobacion.LimiteRecomendado != null) ans.LimiteRecomendado = datosaprobacion.LimiteRecomendado;

                    if (datosaprobacion.ConclusionRecomendacion != null) ans.ConclusionRecomendacion = datosaprobacion.ConclusionRecomendacion;

                    // The second exception's description is looked up only when the first
                    // exception's navigation is loaded, even though Excepcion2 itself is copied
                    // independently above.
                    if (datosaprobacion.Excepciones != null)
                    {
                        ans.DescripcionExcepcion1 = datosaprobacion.Excepciones.Descripcion;
                        Excepciones excepcion = context.Excepciones.Where(e => e.IdExcepcion == datosaprobacion.Excepcion2).FirstOrDefault();
                        if (excepcion != null) ans.DescripcionExcepcion2 = excepcion.Descripcion;

                    }
                    if (datosaprobacion.Recomendacion != null) ans.DescripcionRecomendacion = datosaprobacion.Recomendacion.Descripcion;

                    // When the approval record has a loaded Motivo, this overwrites the motive
                    // description taken from the stage history, although IdMotivo still comes from
                    // the history.
                    if (datosaprobacion.Motivo != null) ans.DescripcionMotivo = datosaprobacion.Motivo.Descripcion;

                    // Obtencion de los datos necesarios para mostrar las firmas digitales
                    if (!string.IsNullOrEmpty(datosaprobacion.UsuarioFirma1))
                    {
                        ans.Firma1 = new UltimusManager().GetSignature(datosaprobacion.UsuarioFirma1, urlSignature);
                        ans.UsuarioFirma1 = datosaprobacion.UsuarioFirma1;
                    }
                    if (!string.IsNullOrEmpty(datosaprobacion.UsuarioFirma2))
                    {
                        ans.Firma2 = new UltimusManager().GetSignature(datosaprobacion.UsuarioFirma2, urlSignature);
                        ans.UsuarioFirma2 = datosaprobacion.UsuarioFirma2;
                    }
                    if (!string.IsNullOrEmpty(datosaprobacion.UsuarioFirma3))
                    {
                        ans.Firma3 = new UltimusManager().GetSignature(datosaprobacion.UsuarioFirma3, urlSignature);
                        ans.UsuarioFirma3 = datosaprobacion.UsuarioFirma3;
                    }
                    if (!string.IsNullOrEmpty(datosaprobacion.UsuarioFirma4))
                    {
                        ans.Firma4 = new UltimusManager().GetSignature(datosaprobacion.UsuarioFirma4, urlSignature);
                        ans.UsuarioFirma4 = datosaprobacion.UsuarioFirma4;
                    }

                    // Copied without a null check, unlike the other approval fields.
                    ans.TipoAprobacionCaso = datosaprobacion.TipoAprobacionCaso;
                }
            }
        }
        catch (Exception exc)
        {
            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exc);
        }
        return ans;
    }

    /// <summary>
    /// Passes the three risk inputs to the general services WCF client and wraps the result in a
    /// JsonCategoriaRiesgo.
    /// </summary>
    [HttpGet]
    public JsonCategoriaRiesgo ObtenerCategoriaRiesgo(string Morosidad,string PagoHistorico, string CapacidadPago)
    {
        var answer = new JsonCategoriaRiesgo();
        try
        {
            using (var client = new WCFServiciosGenerales.ServiciosClient())
            {
                var request = new WCFServiciosGenerales.ObtenerCategoriaRiesgoRequest() { Morosidad = Morosidad, PagoHistorico = PagoHistorico, CapacidadPago =CapacidadPago };
                var response = client.ObtenerCategoriaRiesgo(request);
                // The service reports success with errCode "00"; any other code is returned as
                // ERROR with the service's own errMessage.
                if (response.errCode == "00")
                {
                    answer.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                    answer.CategoriaRiesgo = response.resultado;
                }
                else
                {
                    answer.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                    answer.DescripcionRespuesta = response.errMessage;
                }
            }
        }
        catch (Exception exc)
        {
            log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", exc);
            answer.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
            answer.DescripcionRespuesta = exc.Message;
        }

        return answer;
    }
    



}

}
