/*
 * Builds the credit cover sheet (Carátula de Crédito) PDF for one loan request and returns its
 * virtual and physical paths in a JsonDocumentoResponse. ImprimirCaratulaCredito first checks the
 * analyst decision, then opens a PrendarioContext and eager-loads the request, quote, debtor,
 * optional co-debtor and related rows, calling other API controllers for the rate statement,
 * incomes and debts. After the context is disposed it turns these values into named Campo fields
 * and signature entries on a DocumentoDB template and sends them to the WCF document service.
 * Exceptions raised inside the main try block all end in one outer catch that returns a generic
 * ERROR response, while numbered flags in the log trace how far the method got.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Configuration;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using Periodo = ZENVEFEN.Zenrolix.PrestamoAutos.Commons.EnumPeriodoTasa;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    /// <summary>
    /// Controlador de Documentos
    /// </summary>
    public partial class DocumentosAPIController : ApiController
    {
        /// <summary>
        /// Método para generar el documento  de la Carátula de Crédito.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse ImprimirCaratulaCredito(int IdSolicitud, decimal TipoCambio)
        {
            // The response object is created before the try so the outer catch can still fill in
            // CodigoRespuesta and DescripcionRespuesta. simboloMoneda is declared here too because
            // it is set inside the database block and later placed in front of amounts in the
            // template.
            var resultado = new JsonDocumentoResponse();
            var simboloMoneda = string.Empty;
            try
            {
                // Every entity and JSON result starts as null because it is loaded inside the
                // using block of the database context and read afterwards, when the template
                // fields are built. Many of the later fields test these for null and print an
                // empty string instead.
                Solicitud solicitud = null;
                Cotizacion cotizacion = null;
                Cliente deudor = null;
                Cliente codeudor = null;
                InformacionLaboralCliente laboralDeudor = null;
                Garantia garantia = null;
                DireccionCliente direccionDeudor = null;
                TelefonoCliente telefonoDeudor = null;
                TelefonoCliente telefonoDeudorMovil = null;
                EmailCliente emailDeudor = null;
                SensibilizacionSolicitud sensibilizacionSolicitud = null;
                AnalisisEstabilidad analisisEstabilidad = null;
                List<JsonProgramaCrediticioCondicionesTasa> jsonProgramasTasa = null;
                JsonInfoLaboralDetalle jsonInfoLaboralClienteDeudor = null;
                JsonInfoLaboralDetalle jsonInfoLaboralClienteCodeudor = null;
                JsonObtenerDeudasClienteResponse jsonObtenerDeudasCliente = null;
                // Collects the descriptions of up to two approval exceptions, one per line. It is
                // printed only when the approval row says the request has exceptions.
                var conclusionExcepciones = new StringBuilder();
                string enunciadoCondiciones = string.Empty;
                string usuarioFirmaJefe = null;
                string usuarioFirmaAnalista = null;
                string usuarioFirmaCoordinador1 = null;
                string usuarioFirmaCordinador2 = null;
                SegurosCotizacion segurosColonesDeudor = null;
                SegurosCotizacion segurosDolaresDeudor = null;
                SegurosCotizacion segurosDesempleoDeudor = null;

                // The decision gate runs before any database context is opened. A request the
                // analyst did not approve therefore returns an ADVERTENCIA response with no
                // document and no further queries.
                int decision = ObtenerDecisionAnalista(IdSolicitud);
                if (decision != 1 && decision != 3) //Aprobar ó Aprobacion Con Notificación
                {
                    resultado.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                    resultado.DescripcionRespuesta = "No se puede generar el documento ya que la decisión del analista no es la de aprobar el crédito.";
                    return resultado;
                }

                // Every database read of the method happens inside this context. Once the block
                // ends, only data that was eager-loaded or already materialized is read.
                using (var ctx = new PrendarioContext())
                {
                    // The Include chain loads the navigation properties of the request and its
                    // quote that are read after the context is disposed, such as the insurance
                    // rows with their RubroSeguro, the rate conditions, the vehicle catalog
                    // descriptions, the executive and the branch. First throws when no request has
                    // this id, and the outer catch turns that into an ERROR response.
                    solicitud = ctx.Solicitud
                                     .Include("Sucursal").Include("Cotizacion").Include("DatosAprobacion").Include("Cotizacion.SegurosCotizacion")
                                     .Include("Cotizacion.SegurosCotizacion.RubroSeguro").Include("Cotizacion.EjecutivoCotizacion")
                                     .Include("Cotizacion.TipoVehiculo").Include("Cotizacion.AgenciaVehiculo")
                                     .Include("Cotizacion.MarcaVehiculo").Include("Cotizacion.EstiloVehiculo")
                                     .Include("Cotizacion.Moneda").Include("Cotizacion.AnnoVehiculo")
                                     .Include("Cotizacion.ProgramaCrediticio").Include("Cotizacion.CondicionesTasaCotizacion.TipoTasa")
                                     .Include("CondicionesFormalizacionSolicitud").Include("CondicionesFormalizacionSolicitud.CondicionesFormalizacion")
                                     .First(t => t.IdSolicitud == IdSolicitud);
                    if (solicitud.DatosAprobacion != null)
                    {
                        // The exception lookup has its own try. An empty DatosAprobacion
                        // collection or a failed query is only written to the log and leaves
                        // conclusionExcepciones empty, and the document is still generated.
                        try
                        {
                            // Only the first approval row is used. Its IdExcepcion and Excepcion2
                            // ids are resolved against Excepciones, and an id with no match adds
                            // no line.
                            var IdExcepcion1 = solicitud.DatosAprobacion.First().IdExcepcion;
                            var IdExcepcion2 = solicitud.DatosAprobacion.First().Excepcion2;
                            var excepcion1 = ctx.Excepciones.Where(e => e.IdExcepcion == IdExcepcion1).FirstOrDefault();
                            var excepcion2 = ctx.Excepciones.Where(e => e.IdExcepcion == IdExcepcion2).FirstOrDefault();
                            if (excepcion1 != null) conclusionExcepciones.AppendLine(excepcion1.Descripcion);
                            if (excepcion2 != null) conclusionExcepciones.AppendLine(excepcion2.Descripcion);
                        } catch(Exception ex)
                        {
                            log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
                        }
                    }
                    // The numbered Flag messages mark progress through the method in the log. The
                    // last flag written before a logged exception shows which step was running.
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 1");
                    cotizacion = solicitud.Cotizacion;
                    if (cotizacion == null)
                    {
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "No se puedo obtener la cotizacion");
                    }
                    // The quote's currency symbol, trimmed, is later joined with one space to the
                    // income, debt, collateral and InfoActas amounts.
                    simboloMoneda = ctx.Moneda.Where(m => m.IdMoneda == cotizacion.IdMoneda).Select(m => m.Simbolo).FirstOrDefault().Trim();
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 2");
                    // Projects the quote's rate conditions into
                    // JsonProgramaCrediticioCondicionesTasa objects, the shape that
                    // GetEnunciadoCondiciones takes. ToList runs the query immediately, while the
                    // context is still open.
                    jsonProgramasTasa = ctx
                                        .CondicionesTasaCotizacion
                                        .Include("TipoTasa")
                                        .Include("TipoTasaReferencia")
                                        .Where(t => t.IdCotizacion == cotizacion.IdCotizacion)
                                        .Select(
                                        t => new JsonProgramaCrediticioCondicionesTasa()
                                        {
                                            Periodo = t.Periodo,
                                            TipoTasa = t.TipoTasa,
                                            TipoTasaReferencia = t.TipoTasaReferencia,
                                            TasaMinima = t.TasaMinima,
                                            PlazoMeses = t.PlazoMeses,
                                            IdPeriodoReajuste = t.IdPeriodoReajuste,
                                            TasaReferencia = t.TasaReferencia,
                                            Spread = t.Spread
                                        }).ToList();
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 3");
                    // A new CotizacionAPIController is created only to reuse its rate-statement
                    // text builder, and the text goes to the DescTasa field.
                    // PeriodoMesesCredito.Value requires the quote to have a term in months.
                    CotizacionAPIController cotizacionController = new CotizacionAPIController();
                    enunciadoCondiciones = cotizacionController
                        .GetEnunciadoCondiciones(
                        jsonProgramasTasa
                        , cotizacion.PeriodoMesesCredito.Value);

                    // Applicants of type 1 set the debtor id and applicants of type 2 set the
                    // co-debtor id; other types are ignored. If several rows share a type, the
                    // last one read wins. With no type 1 row, the debtor id stays 0.
                    int idClienteDeudor = 0;
                    int? idClienteCodeudor = null;
                    List<Solicitante> solicitantes = ctx.Solicitante.Where(t => t.IdSolicitud == IdSolicitud).ToList();
                    foreach (Solicitante solicitante in solicitantes)
                    {
                        switch (solicitante.IdTipoSolicitante)
                        {
                            case 1:
                                idClienteDeudor = solicitante.IdCliente;
                                break;
                            case 2:
                                idClienteCodeudor = solicitante.IdCliente;
                                break;
                            default:
                                break;
                        }
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 4");

                    // The debtor is loaded with the catalogs printed later: gender, profession,
                    // nationality, marital status, delinquency, payment capacity and payment
                    // history. The co-debtor gets a smaller set because only its payment capacity
                    // and risk category are shown.
                    deudor = ctx.Cliente
                                .Include("Genero")
                                .Include("Profesion")
                                .Include("Nacionalidad")
                                .Include("EstadoCivil")
                                .Include("Morosidad")
                                .Include("CapacidadPago")
                                .Include("ComportamientoPagoHistorico")
                                .FirstOrDefault(t => t.IdCliente == idClienteDeudor);

                    // With no type 2 applicant, idClienteCodeudor is null and no client row
                    // matches. codeudor then stays null, and every co-debtor section below is
                    // skipped.
                    codeudor = ctx.Cliente
                        .Include("Genero")
                        .Include("Profesion")
                        .Include("Nacionalidad")
                        .Include("CapacidadPago")
                        .FirstOrDefault(t => t.IdCliente == idClienteCodeudor);

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 5");
                    // Several current jobs may exist, and ordering by descending IdInfoLaboral
                    // keeps the one with the highest id. The address, phone and email lookups that
                    // follow use the same highest-id rule.
                    laboralDeudor = ctx.InformacionLaboralCliente
                                 .Include(x => x.PuestoActual)
                                 .Where(t => t.IdCliente == idClienteDeudor && t.EsEmpleoActual == true)
                                 .OrderByDescending(t => t.IdInfoLaboral)
                                 .FirstOrDefault();

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 6");
                    // Loads the debtor's address of type "DM" with the highest IdDireccion,
                    // together with the Provincia, Canton and Distrito whose descriptions build
                    // the Direccion field.
                    direccionDeudor = ctx.DireccionCliente
                                     .Include(e => e.Provincia)
                                     .Include(e => e.Canton)
                                     .Include(e => e.Distrito)
                                     .Where(t => t.IdCliente == idClienteDeudor && t.IdTipoDireccion == "DM")
                                     .OrderByDescending(t => t.IdDireccion)
                                     .FirstOrDefault();

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController","Flag 6");
                    // The two phone lookups differ only in the type code: "DM" feeds TelCasa and
                    // "DMM" feeds TelCelular. Each keeps the row with the highest IdTelefono, or
                    // null, which prints as an empty field.
                    telefonoDeudor = ctx.TelefonoCliente
                        .Where(t => t.IdCliente == idClienteDeudor && t.IdTipoTelefono == "DM")
                        .OrderByDescending(t => t.IdTelefono)
                        .FirstOrDefault();

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 7");
                    telefonoDeudorMovil = ctx.TelefonoCliente
                                    .Where(t => t.IdCliente == idClienteDeudor && t.IdTipoTelefono == "DMM")
                                    .OrderByDescending(t => t.IdTelefono)
                                    .FirstOrDefault();

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 8");
                    // Only email rows with IdTipoEmail 1 are considered, and the highest IdEmail
                    // wins.
                    emailDeudor = ctx.EmailCliente
                                .Where(t => t.IdCliente == idClienteDeudor && t.IdTipoEmail == 1)
                                .OrderByDescending(t => t.IdEmail)
                                .FirstOrDefault();

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 9");
                    // The collateral is the first Garantia row of the request, taken in no
                    // explicit order. A missing row leaves the motor, chassis, registration name
                    // and characteristics fields empty.
                    garantia = ctx.Garantia
                                    .FirstOrDefault(t => t.IdSolicitud == IdSolicitud);

                    // The sensitivity and stability analyses are matched on both the request and
                    // the debtor, so rows stored for the co-debtor are never picked here.
                    sensibilizacionSolicitud = ctx
                                    .SensibilizacionSolicitud
                                    .Where(s => s.IdSolicitud == IdSolicitud && s.IdCliente == deudor.IdCliente)
                                    .FirstOrDefault();
                    
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 10");
                    analisisEstabilidad = ctx
                                .AnalisisEstabilidad
                                .Where(a => a.IdSolicitud == IdSolicitud && a.IdCliente == deudor.IdCliente)
                                .FirstOrDefault();

                    // The loaded TipoCliente holds a value that is matched against
                    // IdFuenteIngreso. It is overwritten in memory with the matching
                    // TipoFuenteIngreso description, which PerfilDeud2 prints. The method calls no
                    // SaveChanges, so the swap only changes this loaded object, and an unmatched
                    // value becomes null.
                    if (analisisEstabilidad != null)
                    {
                        analisisEstabilidad.TipoCliente = ctx
                            .TipoFuenteIngreso
                            .Where(p => p.IdFuenteIngreso == analisisEstabilidad.TipoCliente)
                            .Select(p => p.Descripcion)
                            .FirstOrDefault();
                    }

                    // Income figures come from InfoLaboralAPIController, which receives the
                    // TipoCambio argument and the quote's currency id. Debts come from
                    // ReferenciaDeudaAPIController with the same rate. Both results are read
                    // later, for the income distribution and for the DetObligacionEndeud block.
                    InfoLaboralAPIController infolaboralAPIController = new InfoLaboralAPIController();
                    ReferenciaDeudaAPIController referenciadeudaAPIController = new ReferenciaDeudaAPIController();
                    jsonInfoLaboralClienteDeudor
                        = infolaboralAPIController.ObtenerInfoIngresosClinte(
                                    IdSolicitud
                                    , deudor.IdCliente
                                    , TipoCambio
                                    , cotizacion.IdMoneda, false
                                    );
                    jsonObtenerDeudasCliente
                        = referenciadeudaAPIController.ObtenerDeudasCliente(
                            IdSolicitud
                            , idClienteDeudor
                            , (int)cotizacion.IdMoneda
                            , TipoCambio
                            , true);

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 11");

                    // The co-debtor's income is requested only when a co-debtor exists. Otherwise
                    // jsonInfoLaboralClienteCodeudor stays null, which the distribution block
                    // below checks.
                    if (codeudor != null)
                    { 
                        jsonInfoLaboralClienteCodeudor
                            = infolaboralAPIController.ObtenerInfoIngresosClinte(
                            IdSolicitud
                            , codeudor.IdCliente, TipoCambio
                            , cotizacion.IdMoneda, false
                            );
                    }

                    // The four signature users come from the first approval row. UsuarioFirma1 is
                    // held as the chief, UsuarioFirma2 as the analyst, and UsuarioFirma3 and
                    // UsuarioFirma4 as coordinators. Later code chooses among them for the
                    // InfoActas and approval-level fields.
                    usuarioFirmaJefe = solicitud.DatosAprobacion.First().UsuarioFirma1;
                    usuarioFirmaAnalista = solicitud.DatosAprobacion.First().UsuarioFirma2;
                    usuarioFirmaCoordinador1 = solicitud.DatosAprobacion.First().UsuarioFirma3;
                    usuarioFirmaCordinador2 = solicitud.DatosAprobacion.First().UsuarioFirma4;
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 12");

                    // Returning from inside the using block still disposes the context. Each of
                    // these checks answers with ADVERTENCIA and a short message rather than with
                    // ERROR.
                    if (solicitud == null)
                    {
                        resultado.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        resultado.DescripcionRespuesta = "Solicitante no existe";
                        return resultado;
                    }

                    if (cotizacion == null)
                    {
                        resultado.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        resultado.DescripcionRespuesta = "Cotizacion no existe";
                        return resultado;
                    }

                    if (deudor == null)
                    {
                        resultado.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        resultado.DescripcionRespuesta = "Cliente no existe";
                        return resultado;
                    }
                }

                // The insurance lookups sit in their own try. A row whose RubroSeguro is missing
                // throws, the exception is logged, and any variable not yet assigned stays null;
                // later code counts a null as zero or prints "0". Rubro types 3, 2 and 1 each fill
                // one variable, and the first matching row of each type wins.
                try
                {
                    var seguros = cotizacion.SegurosCotizacion;
                    segurosColonesDeudor = seguros.FirstOrDefault(t => t.RubroSeguro.IdTipoRubroSeguro == 3);
                    segurosDolaresDeudor = seguros.FirstOrDefault(t => t.RubroSeguro.IdTipoRubroSeguro == 2);
                    segurosDesempleoDeudor = seguros.FirstOrDefault(t => t.RubroSeguro.IdTipoRubroSeguro == 1);

                } catch(Exception ex)
                {
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
                }

                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 13");

                // The WCF client is disposed when this block ends, after GenerarDocumento has
                // returned or thrown.
                using (WCFDocumentosClient client = new WCFDocumentosClient())
                {
                    var entrada = new Entrada();
                    // The request asks for a PDF and sets no connection string, Fuente or Filtro.
                    // The data this method supplies goes to the service through CamposAdicionales,
                    // Firmas and the empty TablasAdicionales list.
                    entrada.TipoDb = TipoDB.SQLServer;

                    entrada.Formato = FormatoSalida.pdf;

                    entrada.ConnectionString = null;
                    var plantilla = new DocumentoDB();
                    // The template path is the folder returned by getRutaPlantillasDocumentos,
                    // joined with a backslash to CaratulaCredito.dotx. One copy is requested.
                    plantilla.Ruta = getRutaPlantillasDocumentos() + "\\CaratulaCredito.dotx";
                    plantilla.NumeroCopias = 1;
                    plantilla.Fuente = null;
                    plantilla.Filtro = null;

                    #region Seccion HOJA 01-General

                    //Fila 1 - Datos Generales
                    plantilla.CamposAdicionales = new List<Campo>();
                    // Each Campo pairs a template field name with its text. FechaHora prints
                    // day/month/year followed by a 12-hour time with the current culture's AM/PM
                    // designator.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "FechaHora", Valor = DateTime.Now.ToString("dd/MM/yyyy hh:mm tt") });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Riesgo", Valor = "Riesgo Banca de Personas" });
                    // Each non-empty name part is added with a leading space. The result therefore
                    // starts with a space and skips missing parts without doubling spaces: first
                    // name A, an empty second name and surnames B and C give " A B C". NomDeudor,
                    // NomDeudor1 and InfoActas_NomCliente repeat the same expression.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Cliente", Valor = 
                                                                        (!string.IsNullOrEmpty(deudor.PrimerNombre) ? " " + deudor.PrimerNombre : "")
                                                                        + (!string.IsNullOrEmpty(deudor.SegundoNombre) ? " " + deudor.SegundoNombre : "")
                                                                        + (!string.IsNullOrEmpty(deudor.PrimerApellido) ? " " + deudor.PrimerApellido : "")
                                                                        + (!string.IsNullOrEmpty(deudor.SegundoApellido) ? " " + deudor.SegundoApellido : "")
                    });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Agencia", Valor = cotizacion.AgenciaVehiculo == null ? string.Empty : cotizacion.AgenciaVehiculo.Descripcion });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Modalidad", Valor = cotizacion.TipoVehiculo == null ? string.Empty : cotizacion.TipoVehiculo.Descripcion });
                    // PeriodoMesesCredito is nullable, and ToString on a null value prints an
                    // empty string. InfoActas_Plazo behaves the same way.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Plazo1", Valor = cotizacion.PeriodoMesesCredito.ToString() });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Senializ", Valor = string.Empty });


                    // A debtor with no TipoCliente is printed as "Nuevo", and the Tipocliente
                    // field further down uses the same default.
                    plantilla.CamposAdicionales.Add(new Campo()
                    {
                        Nombre = "CondFinanciamiento_TipoCliente"
                                                                                  ,Valor = !string.IsNullOrEmpty(deudor.TipoCliente) ?  deudor.TipoCliente : "Nuevo"
                    });

                    //Fila 2 - Datos Generales
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "freqPagoSeg", Valor = "Mensual" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Programa", Valor = cotizacion.ProgramaCrediticio == null ? string.Empty : cotizacion.ProgramaCrediticio.Descripcion });

                    //Fila 3 - Datos Generales
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 14");
                    // The plan, payment form and credit purpose are fixed texts, except
                    // destinoCred. destinoCred appends " (Compra)" to the vehicle type
                    // description, or is empty when the quote has no vehicle type.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "PlanInv", Valor = "Compra de Vehículo" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "FormaPago", Valor = "Cuota Nivelada" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "destinoCred", Valor = cotizacion.TipoVehiculo == null ? string.Empty : cotizacion.TipoVehiculo.Descripcion + " (Compra)" });
                    // PorcComision is printed as stored, with two decimals and a percent sign, so
                    // 1.5 becomes "1.50%". The quote must have a commission percentage.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "ComisionFlat", Valor = cotizacion.PorcComision.Value.ToString("#,0.00") + "%" });

                    //Fila 4 - Datos Generales
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 15");
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Moneda", Valor = cotizacion.Moneda == null ? string.Empty : cotizacion.Moneda.Descripcion });
                    // PorCobertura is the vehicle value over the loan amount, computed as 1 /
                    // (MontoPrestamo / ValorVehiculo) × 100. A loan of 8,000,000 on a 10,000,000
                    // vehicle gives 1 / 0.8 × 100 = 125.00%. InfoActas_Cobertura repeats the
                    // formula without the percent sign.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "PorCobertura", Valor = ((decimal)1 / (cotizacion.MontoPrestamo.Value / cotizacion.ValorVehiculo.Value) * 100).ToString("#,0.00") + "%" });
                    // LtvFinal is the inverse ratio, loan over vehicle value: the same figures
                    // give 8,000,000 / 10,000,000 × 100 = 80.00%. MontoCred and AcumDol both print
                    // the plain loan amount.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "LtvFinal", Valor = (cotizacion.MontoPrestamo.Value / cotizacion.ValorVehiculo.Value * 100).ToString("#,0.00") + "%" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MontoCred", Valor = (cotizacion.MontoPrestamo.Value).ToString("#,0.00") });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "AcumDol", Valor = (cotizacion.MontoPrestamo.Value).ToString("#,0.00") });
                    // DescTasa prints the rate statement built earlier by GetEnunciadoCondiciones
                    // from the quote's rate conditions and term.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DescTasa", Valor = enunciadoCondiciones });

                    //Fila 5 - Datos Generales
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 16");
                    // NivelCapacidadPago and CatRiesgo print empty text when the catalog row or
                    // the category id is absent. VBPricing is always "No".
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "NivelCapacidadPago", Valor = deudor.CapacidadPago == null ? string.Empty : deudor.CapacidadPago.Descripcion });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "VBPricing", Valor = "No" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CatRiesgo", Valor = !string.IsNullOrEmpty(deudor.IdCategoriaRiesgo) ? deudor.IdCategoriaRiesgo : string.Empty });

                    //Fila 6 - Datos Generales
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 17");
                    // HayExcepciones reads TieneExcepciones from the first approval row, and a
                    // null or false flag prints "No". Only "Sí" adds the Excepciones field, which
                    // holds the descriptions collected at the start.
                    if (solicitud.DatosAprobacion != null)
                    {
                        var HayExcepciones = solicitud.DatosAprobacion.First().TieneExcepciones == true ? "Sí" : "No";
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "HayExcepciones", Valor = HayExcepciones });
                        if (HayExcepciones == "Sí")
                        {
                            plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Excepciones", Valor = conclusionExcepciones.ToString() });
                        }
                    }
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 18");
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "ValorVeh", Valor = cotizacion.ValorVehiculo.Value.ToString("#,0.00") });

                    // MontoSeguros is the sum of whichever of the three insurance amounts were
                    // found, and a missing row adds nothing. For example, amounts of 12,000 and
                    // 3,500 with no third row give 15,500.00.
                    Decimal valorCuotaSeguros = 0;
                    if (segurosDolaresDeudor != null) valorCuotaSeguros += segurosDolaresDeudor.Monto.Value;
                    if (segurosColonesDeudor != null) valorCuotaSeguros += segurosColonesDeudor.Monto.Value;
                    if (segurosDesempleoDeudor != null) valorCuotaSeguros += segurosDesempleoDeudor.Monto.Value;

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 19");
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MontoSeguros", Valor = valorCuotaSeguros.ToString("#,0.00") });

                    // Each single insurance field prints its own row's Monto with two decimals, or
                    // the literal "0" when that row is missing. ComisBanco applies the same
                    // fallback to MontoComision.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CuotaSeguro", Valor = segurosColonesDeudor != null ? segurosColonesDeudor.Monto.Value.ToString("#,0.00") : "0" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "ComisBanco", Valor = cotizacion.MontoComision.HasValue ? cotizacion.MontoComision.Value.ToString("#,0.00") : "0" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CuotaDesemp", Valor = segurosDolaresDeudor != null ? segurosDolaresDeudor.Monto.Value.ToString("#,0.00") : "0" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MtoCredito", Valor = cotizacion.MontoPrestamo.Value.ToString("#,0.00") });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "SeguroVida", Valor = segurosDesempleoDeudor != null ? segurosDesempleoDeudor.Monto.Value.ToString("#,0.00") : "0" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MtoDesembolso", Valor = cotizacion.MontoDesembolso.Value.ToString("#,0.00") });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Prima", Valor = cotizacion.MontoPrima.Value.ToString("#,0.00") });
                    // LtvSobreVal is (MontoPrima − ValorVehiculo) / ValorVehiculo × −1 × 100,
                    // which equals 100 minus the down payment as a percentage of the vehicle
                    // value. A prima of 2,000,000 on a 10,000,000 vehicle gives (−8,000,000 /
                    // 10,000,000) × −1 × 100 = 80.00, printed without a percent sign.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "LtvSobreVal", Valor = ((cotizacion.MontoPrima.Value - cotizacion.ValorVehiculo.Value) / cotizacion.ValorVehiculo.Value * -1 * 100).ToString("#,0.00") });

                    //Fila 7 - Datos Generales
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 20");
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "NomDeudor", Valor = 
                                                                        (!string.IsNullOrEmpty(deudor.PrimerNombre) ? " " + deudor.PrimerNombre : "") + 
                                                                        (!string.IsNullOrEmpty(deudor.SegundoNombre) ? " " + deudor.SegundoNombre : "") + 
                                                                        (!string.IsNullOrEmpty(deudor.PrimerApellido) ? " " + deudor.PrimerApellido : "") + 
                                                                        (!string.IsNullOrEmpty(deudor.SegundoApellido) ? " " + deudor.SegundoApellido : "")
                    });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Sexo", Valor = deudor.Genero != null ? deudor.Genero.Descripcion : "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Profesion", Valor = deudor.Profesion != null ? deudor.Profesion.Descripcion : "" });
                    // Actividad and, further down, Empresa come from the latest current job, and
                    // both print empty text when there is none.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Actividad", Valor = laboralDeudor != null ? laboralDeudor.ActividadEmpresa : "" });

                    //Fila 8 - Datos Generales
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "NomDeudor1", Valor = 
                                                                        (!string.IsNullOrEmpty(deudor.PrimerNombre) ? " " + deudor.PrimerNombre : "") + 
                                                                        (!string.IsNullOrEmpty(deudor.SegundoNombre) ? " " + deudor.SegundoNombre : "") + 
                                                                        (!string.IsNullOrEmpty(deudor.PrimerApellido) ? " " + deudor.PrimerApellido : "") + 
                                                                        (!string.IsNullOrEmpty(deudor.SegundoApellido) ? " " + deudor.SegundoApellido : "")
                    });
                    // Age is the elapsed days divided by 365 and floored. For example, 12,000 days
                    // since birth gives 32.88, printed as "32". A missing birth date leaves both
                    // Edad and FechaNac empty.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Edad", Valor = deudor.FeNacimiento != null ? Math.Floor((DateTime.Now - deudor.FeNacimiento.Value).TotalDays / 365).ToString() : "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Nacionalid", Valor = deudor.Nacionalidad != null ? deudor.Nacionalidad.Descripcion : "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "NumCedula", Valor = deudor.Identificacion != null ? deudor.Identificacion : string.Empty });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "FechaNac", Valor = deudor.FeNacimiento != null ? deudor.FeNacimiento.Value.ToString("dd/MM/yyyy") : "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "EstadoCiv", Valor = deudor.EstadoCivil != null ? deudor.EstadoCivil.Descripcion : "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Empresa", Valor = laboralDeudor != null ? laboralDeudor.NombreEmpresa : "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TelCasa", Valor = telefonoDeudor != null ? telefonoDeudor.Telefono : "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TelCelular", Valor = telefonoDeudorMovil != null ? telefonoDeudorMovil.Telefono : "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Email", Valor = emailDeudor != null ? emailDeudor.Email : "" });

                    //Fila 9 - Datos Generales
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 21");
                    string provincia = string.Empty;
                    string canton = string.Empty;
                    string distrito = string.Empty;
                    string dirExacta = string.Empty;

                    // Province, canton and district each end with a comma and no space, followed
                    // by the exact address: descriptions P, C and D give "P,C,D," plus DirExacta.
                    // Missing parts are dropped, and with no address row the field is empty.
                    if (direccionDeudor != null)
                    {
                        provincia = (direccionDeudor.Provincia != null ? direccionDeudor.Provincia.Descripcion + "," : string.Empty);
                        canton = (direccionDeudor.Canton != null ? direccionDeudor.Canton.Descripcion + "," : string.Empty);
                        distrito = (direccionDeudor.Distrito != null ? direccionDeudor.Distrito.Descripcion + "," : string.Empty);
                        dirExacta = (direccionDeudor.DirExacta);
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 22");
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Direccion", Valor = provincia + canton + distrito + dirExacta });

                    //Fila 10 - Datos Generales
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "PerfilDeud", Valor = laboralDeudor == null ? string.Empty : laboralDeudor.TipoFuenteIngreso == null ? string.Empty : laboralDeudor.TipoFuenteIngreso.Descripcion });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Tipocliente", Valor = !string.IsNullOrEmpty(deudor.TipoCliente) ? deudor.TipoCliente : "Nuevo" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "ObservacCliente", Valor = string.Empty });
                    // A debtor without GeneradorMonedaExtranjera prints "NO APLICA". The
                    // TipoCambio field shows the rate stored on the quote, not the TipoCambio
                    // argument used for the income, debt and accumulated-balance conversions.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TipoGeneradorDivisaExtranjera", Valor = !string.IsNullOrEmpty(deudor.GeneradorMonedaExtranjera) ? deudor.GeneradorMonedaExtranjera : "NO APLICA" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TipoCambio", Valor = cotizacion.TipoCambio.Value.ToString("#,0.00") });

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 23");
                    // The whole stress-scenario section is filled only when a
                    // SensibilizacionSolicitud row exists for the debtor; without one, none of
                    // these fields are added. The normal scenario uses live figures from the quote
                    // and GlobalAPIController. The Leve, Moderado and Severo scenarios read the
                    // stored esc1, esc2 and esc3 columns.
                    if (sensibilizacionSolicitud != null)
                    {
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 24");
                        decimal ingresosNetos = jsonInfoLaboralClienteDeudor.TotalIngresosNetos;
                        var objectMethos = new GlobalAPIController();
                        var jsonCalculoEndeudamiento = objectMethos
                        .ObtenerCalculoEndeudamiento(IdSolicitud
                        , deudor.IdCliente
                        , (int)cotizacion.IdMoneda, TipoCambio);

                        // An ERROR answer from ObtenerCalculoEndeudamiento is rethrown, so the
                        // outer catch turns it into this method's generic error response.
                        if (jsonCalculoEndeudamiento.CodigoRespuesta == TipoCodigoRespuesta.ERROR.ToString())
                        {
                            throw new Exception(jsonCalculoEndeudamiento.DescripcionRespuesta);
                        }

                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 25");
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MtoPresNormal", Valor = cotizacion.MontoPrestamo.Value.ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "cuotaNormal", Valor = cotizacion.CuotaPrestamo.Value.ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "ingresoNormal", Valor = ingresosNetos.ToString("#,0.00") });
                        // CuotaIngreso and Endeudamiento arrive as ratios and are printed as
                        // percentages without the sign, so 0.3275 becomes "32.75".
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "ctaIngNormal", Valor = (jsonCalculoEndeudamiento.CuotaIngreso * 100).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "endeudamNormal", Valor = (jsonCalculoEndeudamiento.Endeudamiento * 100).ToString("#,0.00") });
                        // tasaNormal starts at 0 so that a failed query still leaves a printable
                        // value. A missing preferential condition, or a null Spread or
                        // TasaReferencia, makes it null, which prints "0.00".
                        decimal? tasaNormal = 0;

                        try
                        {
                            // The normal rate is the Spread plus TasaReferencia of the first
                            // condition whose Periodo equals the Preferencial value of the Periodo
                            // enum, for example 2.50 + 6.00 = 8.50. Unlike the stored scenario
                            // rates, it is not multiplied by 100.
                            tasaNormal = cotizacion.CondicionesTasaCotizacion
                                .Where<CondicionesTasaCotizacion>(
                                    p => p.Periodo == (int)Periodo.Preferencial)
                                    .Select<CondicionesTasaCotizacion, decimal?>(
                                    p => p.Spread + p.TasaReferencia)
                                    .FirstOrDefault();
                        }
                        catch (Exception)
                        {
                            log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "No fue posible obtener la tasa del prestamo");
                        }


                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TasaNormal", Valor = tasaNormal.HasValue ? tasaNormal.Value.ToString("#,0.00") : "0.00" });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 26");
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MesesNormal", Valor = cotizacion.PeriodoMesesCredito == null ? string.Empty : ((int)cotizacion.PeriodoMesesCredito).ToString() });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MtoPresLeve", Valor = cotizacion.MontoPrestamo.Value.ToString("#,0.00") });
                        // Scenario values are stored as text and parsed with decimal.Parse under
                        // the current culture. A null or unparseable column throws, and the outer
                        // catch then returns ERROR with no document. Ratios and rates are
                        // multiplied by 100, so a stored "0.095" rate prints as "9.50", while
                        // cuota, ingreso and exchange rate print as parsed.
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CuotaLeve", Valor = decimal.Parse(sensibilizacionSolicitud.ss_esc1_cuota).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "IngresoLeve", Valor = decimal.Parse(sensibilizacionSolicitud.ss_esc1_ingresosnetos).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CtaIngLeve", Valor = (decimal.Parse(sensibilizacionSolicitud.ss_esc1_cuotaingreso) * 100).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "EndeudamLeve", Valor = (decimal.Parse(sensibilizacionSolicitud.ss_esc1_endeudamiento) * 100).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TasaLeve", Valor = (decimal.Parse(sensibilizacionSolicitud.ss_esc1_tasa) * 100).ToString("#,0.00") });
                        // All three scenarios keep the quote's loan amount and term. Only the
                        // payment, income, ratios, rate and exchange rate vary between them.
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MesesLeve", Valor = ((int)cotizacion.PeriodoMesesCredito).ToString() });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TasaCambioLeve", Valor = decimal.Parse(sensibilizacionSolicitud.ss_esc1_tipocambio_esp).ToString("#,0.00") });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 27");
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MtoPresModerado", Valor = cotizacion.MontoPrestamo.Value.ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CuotaModerado", Valor = decimal.Parse(sensibilizacionSolicitud.ss_esc2_cuota).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "IngresoModerado", Valor = decimal.Parse(sensibilizacionSolicitud.ss_esc2_ingresosnetos).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CtaIngModerado", Valor = (decimal.Parse(sensibilizacionSolicitud.ss_esc2_cuotaingreso) * 100).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "EndeudamModerado", Valor = (decimal.Parse(sensibilizacionSolicitud.ss_esc2_endeudamiento) * 100).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TasaModerado", Valor = (decimal.Parse(sensibilizacionSolicitud.ss_esc2_tasa) * 100).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MesesModerado", Valor = ((int)cotizacion.PeriodoMesesCredito).ToString() });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TasaCambioModerado", Valor = decimal.Parse(sensibilizacionSolicitud.ss_esc2_tipocambio_esp).ToString("#,0.00") });
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 28");
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MtoPresSevero", Valor = cotizacion.MontoPrestamo.Value.ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CuotaSevero", Valor = decimal.Parse(sensibilizacionSolicitud.ss_esc3_cuota).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "IngresoSevero", Valor = decimal.Parse(sensibilizacionSolicitud.ss_esc3_ingresosnetos).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CtaIngSevero", Valor = (decimal.Parse(sensibilizacionSolicitud.ss_esc3_cuotaingreso) * 100).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "EndeudamSevero", Valor = (decimal.Parse(sensibilizacionSolicitud.ss_esc3_endeudamiento) * 100).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TasaSevero", Valor = (decimal.Parse(sensibilizacionSolicitud.ss_esc3_tasa) * 100).ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MesesSevero", Valor = cotizacion.PeriodoMesesCredito.Value.ToString() });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "TasaCambioSevero", Valor = decimal.Parse(sensibilizacionSolicitud.ss_esc3_tipocambio_esp).ToString("#,0.00") });
                    }
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 29");
                    // In the income distribution, the debtor's colones and dollar amounts carry
                    // the fixed ¢ and $ signs, while the combined total uses the quote's currency
                    // symbol. ingresoDeudorDolares takes that combined total, not the dollar part.
                    decimal ingresoDeudorDolares = 0;

                    //Informacion de ingresos totales Deudor

                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_IngresoColonesDeudor", Valor = "¢ " + (jsonInfoLaboralClienteDeudor.TotalIngresosNetosColones).ToString("#,0.00") });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_IngresoDolaresDeudor", Valor = "$ " + (jsonInfoLaboralClienteDeudor.TotalIngresosNetosDolares).ToString("#,0.00") });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_TotalIngresoDeudor", Valor = simboloMoneda + " " + (jsonInfoLaboralClienteDeudor.TotalIngresosNetos).ToString("#,0.00") });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_ConceptoIngColonesDeudor", Valor = "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_ConceptoIngDolaresDeudor", Valor = "" });

                    ingresoDeudorDolares = jsonInfoLaboralClienteDeudor.TotalIngresosNetos;

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 30");
                    //ingresos del codeudor
                    decimal ingresoCodeudorDolares = 0;

                    // The co-debtor's income fields appear only when both the co-debtor and its
                    // income result exist. Otherwise its share stays 0 and its distribution fields
                    // are left out.
                    if (codeudor != null && jsonInfoLaboralClienteCodeudor != null)
                    {

                        //Informacion de Ingrsos totales Codeudor
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_IngresoColonesCodeudor", Valor = "¢ " + jsonInfoLaboralClienteCodeudor.TotalIngresosNetosColones.ToString("#,0.00")});
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_IngresoDolaresCodeudor", Valor = "$ " + jsonInfoLaboralClienteCodeudor.TotalIngresosNetosDolares.ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_TotalIngresoCodeudor", Valor = simboloMoneda + " " + jsonInfoLaboralClienteCodeudor.TotalIngresosNetos.ToString("#,0.00") });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_ConceptoIngColonesCodeudor", Valor = "" });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_ConceptoIngDolaresCodeudor", Valor = "" });

                        ingresoCodeudorDolares = jsonInfoLaboralClienteCodeudor.TotalIngresosNetos;
                    }
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 31");
                    //Ingrsoe totales para la distribucion
                    decimal ingresosTotales = ingresoDeudorDolares + ingresoCodeudorDolares;
                    // Each share is rounded to a whole percent using Math.Round's default to-even
                    // rounding. Incomes of 600 and 400 give 60% and 40%, an exact 62.5 becomes 62,
                    // and a debtor with no co-debtor shows 100% and 0%.
                    decimal porcDeudor = Math.Round(ingresoDeudorDolares / ingresosTotales * 100, 0);
                    decimal porcCodeudor = Math.Round(ingresoCodeudorDolares / ingresosTotales * 100, 0);

                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_PorcentajeDeudor", Valor = porcDeudor.ToString() + "%" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DistIng_PorcentajeCodeudor", Valor = porcCodeudor.ToString() + "%" });

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 32");
                    // The stability fields are added only when an AnalisisEstabilidad row exists.
                    // PerfilDeud2 shows the description swapped in during loading.
                    if (analisisEstabilidad != null)
                    {
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 33");
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "PerfilDeud2", Valor = analisisEstabilidad.TipoCliente != null ? analisisEstabilidad.TipoCliente : string.Empty });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "AntiguedadDeud", Valor = analisisEstabilidad.AntiguedadLaboral != null ? analisisEstabilidad.AntiguedadLaboral : string.Empty });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "AniosExpDeud", Valor = analisisEstabilidad.AnnosExperienciaNegocio != null ? analisisEstabilidad.AnnosExperienciaNegocio : string.Empty });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "RiesgoConc", Valor = analisisEstabilidad.RiesgoConcentracion != null ? analisisEstabilidad.RiesgoConcentracion : string.Empty });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "Tendencia", Valor = analisisEstabilidad.ActividadEmpresa != null ? analisisEstabilidad.ActividadEmpresa : string.Empty });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "NivSocioEc", Valor = analisisEstabilidad.NivelSocioeconomico != null ? analisisEstabilidad.NivelSocioeconomico : string.Empty });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "VecesCobert", Valor = analisisEstabilidad.VecesIngresoNetoCubreCuota != null ? analisisEstabilidad.VecesIngresoNetoCubreCuota : string.Empty });
                    }
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 34");
                    // Payment capacity and risk category are always printed for the debtor, and
                    // for the co-debtor only when one exists.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CapPagoDeud", Valor = deudor.CapacidadPago == null ? string.Empty : deudor.CapacidadPago.Descripcion });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CatRiesgoDeu", Valor = deudor.IdCategoriaRiesgo == null ? string.Empty : deudor.IdCategoriaRiesgo.ToString() });

                    if (codeudor != null)
                    {
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CapPagoCodeu", Valor = codeudor.CapacidadPago == null ? string.Empty : codeudor.CapacidadPago.Descripcion });
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CatRiesgoCodeu", Valor = codeudor.IdCategoriaRiesgo == null ? string.Empty : codeudor.IdCategoriaRiesgo.ToString() });
                    }
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 35");
                    // AnalisisCapPago is the first approval row's ConclusionJustificacion, or
                    // empty when that is null. The field is left out when there is no approval
                    // row.
                    if (solicitud.DatosAprobacion != null)
                    {
                        if (solicitud.DatosAprobacion.FirstOrDefault() != null)
                        {
                            plantilla.CamposAdicionales.Add(new Campo() { Nombre = "AnalisisCapPago", Valor = solicitud.DatosAprobacion.First().ConclusionJustificacion == null ? string.Empty : solicitud.DatosAprobacion.First().ConclusionJustificacion });
                        }
                    }
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 36");
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "MorosidadDeudor", Valor = deudor.Morosidad == null ? string.Empty : deudor.Morosidad.Descripcion });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CompPagoComent", Valor = string.Empty });
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 37");
                    // Unlike the other name fields, NomDeudor2 joins all four parts with single
                    // spaces whatever their content. An empty second name therefore leaves two
                    // spaces between the first name and the surname.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "NomDeudor2", Valor = deudor.PrimerNombre + " " + deudor.SegundoNombre + " " + deudor.PrimerApellido + " " + deudor.SegundoApellido });
                    // The credit score prints with four decimals, so 0.8 becomes "0.8000".
                    // FechaCierre copies CICFeActualizacion as stored, and FechaConsulta is always
                    // empty.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "PuntajeFinal", Valor = deudor.CICPuntajeFinal == null ? string.Empty : deudor.CICPuntajeFinal.Value.ToString("0.0000") });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "NivComPagoHist", Valor = deudor.ComportamientoPagoHistorico == null ? string.Empty : deudor.ComportamientoPagoHistorico.Descripcion });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "FechaConsulta", Valor = "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "FechaCierre", Valor = (deudor.CICFeActualizacion == null ? string.Empty : deudor.CICFeActualizacion) });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "comentarios", Valor = string.Empty });

                    //Bloque de Endeudamiento
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 38");
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DetObligacionEndeud_TipoCredInstitucion", Valor = "Cuota Universal (Modelo Endeudamiento)" });
                    // The monthly obligations line shows TotalDeudas from
                    // ReferenciaDeudaAPIController, with thousands separators and two decimals
                    // after the currency symbol.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DetObligacionEndeud_CuotaMensual", Valor = $"{simboloMoneda} {jsonObtenerDeudasCliente.TotalDeudas:#,0.00}" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DetObligacionEndeud_Comentario", Valor = string.Empty });
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 39");
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DetJuicioRefNegativa_RefNegativa", Valor = string.Empty });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DetJuicioRefNegativa_Juicios", Valor = string.Empty });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DetJuicioRefNegativa_Comentario", Valor = string.Empty });
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 40");
                    //Datos de la garantia
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_NumFactProforma", Valor = string.Empty });
                    // The collateral fields combine the Garantia row, which may be missing, with
                    // the vehicle catalogs loaded on the quote. ValorEstimado formats the nullable
                    // vehicle value inside an interpolated string.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_NumMotor", Valor = garantia == null ? string.Empty : garantia.Motor });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_NumChasis", Valor = garantia == null ? string.Empty : garantia.Chasis });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_Marca", Valor = cotizacion.MarcaVehiculo != null ? cotizacion.MarcaVehiculo.Descripcion : string.Empty });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_Modelo", Valor = cotizacion.AnnoVehiculo != null ? cotizacion.AnnoVehiculo.Descripcion : string.Empty });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_Estilo", Valor = cotizacion.EstiloVehiculo != null ? cotizacion.EstiloVehiculo.Descripcion : string.Empty });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_ValorEstimado", Valor = $"{simboloMoneda} {cotizacion.ValorVehiculo:#,0.00}" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_AgenciaVendedor", Valor = cotizacion.AgenciaVehiculo == null ? string.Empty : cotizacion.AgenciaVehiculo.Descripcion });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_PropietarioActual", Valor = string.Empty });
                    // The vehicle insurance amount uses the rubro type 3 row, and shows the
                    // currency symbol with "0.00" when that row is missing.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_MontoSeguroVeh", Valor = segurosColonesDeudor == null ? $"{simboloMoneda} 0.00" : $"{simboloMoneda} {segurosColonesDeudor.Monto:#,0.00}" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_InscribirANombre", Valor = garantia == null ? string.Empty : garantia.InscritoANombre });
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 41");
                    try
                    {
                        // The characteristics are one comma-separated line built from the Garantia
                        // columns, and with no Garantia the field holds a single space. A failure
                        // while building it is logged and the field is left out.
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "DesGarantia_Caracteristicas", Valor = garantia == null ? " " : "Color:" + garantia.Color + " , Tipo Traccion:" + garantia.TipoTraccion + " , Peso Neto: " + garantia.PesoNeto + " , Tipo Transmision: " + garantia.TipoTransmision + " , Cilindrada: " + garantia.Cilindrada + " , Número de Cilindros: " + garantia.NumCilindros + " , Combustible: " + garantia.TipoCombustible + " , Capacidad: " + garantia.Capacidad});
                    } catch (Exception)
                    {
                        log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Se identificó un problema con los datos de la garantia");
                    }
                    //Datos de legales
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 42");
                    // The two legal items are fixed texts. ConclusionRecomendacionAnalista then
                    // reads the first approval row directly.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "RubroLegalEscritura1", Valor = "Prenda" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "RubroLegalEscritura2", Valor = "Traspaso" });

                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "ConclusionRecomendacionAnalista", Valor = solicitud.DatosAprobacion.First().ConclusionRecomendacion == null ? string.Empty : solicitud.DatosAprobacion.First().ConclusionRecomendacion });
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 43");
                    // Each formalization condition adds its catalog description on its own line,
                    // or an empty line when the catalog row is missing. The template therefore
                    // receives one multi-line text.
                    if (solicitud.CondicionesFormalizacionSolicitud != null)
                    {
                        StringBuilder pendientesformalizacion = new StringBuilder();
                        foreach (CondicionesFormalizacionSolicitud condformali in solicitud.CondicionesFormalizacionSolicitud)
                        {
                            pendientesformalizacion.AppendLine(condformali.CondicionesFormalizacion == null ? string.Empty : condformali.CondicionesFormalizacion.Descripcion);
                        }
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CondEspeciales_PendientesFormalizar", Valor = pendientesformalizacion.ToString() });
                    }
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 44");
                    // The recommendation text is the Recomendacion description followed, when a
                    // limit exists, by "- Limite Recomendado: " and the amount. For example, a
                    // description R with a limit of 1500000 gives "R- Limite Recomendado:
                    // 1,500,000.00". The field is added, possibly empty, whenever the approval
                    // collection exists.
                    if (solicitud.DatosAprobacion != null)
                    {
                        string recomendacionAprobacion = string.Empty;
                        if (solicitud.DatosAprobacion.FirstOrDefault() != null)
                        {
                            if (solicitud.DatosAprobacion.First().Recomendacion != null)
                                recomendacionAprobacion = (!string.IsNullOrEmpty(solicitud.DatosAprobacion.First().Recomendacion.Descripcion) ? solicitud.DatosAprobacion.First().Recomendacion.Descripcion : string.Empty);
                            if (solicitud.DatosAprobacion.FirstOrDefault().LimiteRecomendado != null)
                                recomendacionAprobacion = (recomendacionAprobacion + "- Limite Recomendado: " + (solicitud.DatosAprobacion.First().LimiteRecomendado != null ? solicitud.DatosAprobacion.First().LimiteRecomendado.Value.ToString("#,0.00") : "0.00"));
                        }
                        plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CondEspeciales_RecomendacionTC", Valor = recomendacionAprobacion });
                    }
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 45");
                    // firmaAnalistaCredito is UsuarioFirma1, or empty. usarioFirmaDogma takes
                    // UsuarioFirma4 if present, else UsuarioFirma3, else UsuarioFirma2, which may
                    // itself be null.
                    string firmaAnalistaCredito = string.Empty;
                    string usarioFirmaDogma = string.Empty;
                    if (usuarioFirmaJefe != null) firmaAnalistaCredito = usuarioFirmaJefe;
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 46");
                    if (usuarioFirmaCordinador2 != null) usarioFirmaDogma = usuarioFirmaCordinador2;

                    else if (usuarioFirmaCoordinador1 != null) usarioFirmaDogma = usuarioFirmaCoordinador1;

                    else usarioFirmaDogma = usuarioFirmaAnalista;

                    // The accumulated exposure is the new loan plus the debtor's and co-debtor's
                    // AcumuladoConBanco, with null counted as 0, divided by the TipoCambio
                    // argument. For example, 8,000,000 + 2,000,000 at a rate of 500 gives
                    // 20,000.00. A zero rate throws DivideByZeroException, and the catch turns the
                    // result into 0.
                    decimal acumuladoBanco = 0;
                    acumuladoBanco = cotizacion.MontoPrestamo.Value;
                    acumuladoBanco = acumuladoBanco + (deudor.AcumuladoConBanco.HasValue ? deudor.AcumuladoConBanco.Value : (decimal)0);
                    try
                    {
                        if (codeudor != null)
                            acumuladoBanco = acumuladoBanco + (codeudor.AcumuladoConBanco.HasValue ? codeudor.AcumuladoConBanco.Value : (decimal)0);
                        acumuladoBanco = acumuladoBanco / TipoCambio;
                    }
                    catch (Exception)
                    {
                        acumuladoBanco = 0;
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 47");
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "InfoActas_NomCliente"
                                                                , Valor = (!string.IsNullOrEmpty(deudor.PrimerNombre) ? " " + deudor.PrimerNombre : "")
                                                                            + (!string.IsNullOrEmpty(deudor.SegundoNombre) ? " " + deudor.SegundoNombre : "")
                                                                            + (!string.IsNullOrEmpty(deudor.PrimerApellido) ? " " + deudor.PrimerApellido : "")
                                                                            + (!string.IsNullOrEmpty(deudor.SegundoApellido) ? " " + deudor.SegundoApellido : "")
                    });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "InfoActas_TipoFacilidad", Valor = "Crédito bajo el plan de Compra de Vehículo" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "InfoActas_Monto", Valor = simboloMoneda + " " + cotizacion.MontoPrestamo.Value.ToString("#,0.00") });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "InfoActas_Acumulado", Valor = $"{simboloMoneda} {acumuladoBanco:#,0.00}" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "InfoActas_Plazo", Valor = cotizacion.PeriodoMesesCredito.ToString() });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "InfoActas_Garantia", Valor = "Prenda sobre vehículo marca " + cotizacion.MarcaVehiculo.Descripcion + ", estilo " + cotizacion.EstiloVehiculo.Descripcion + ", modelo " + cotizacion.AnnoVehiculo.Descripcion });
                    plantilla.CamposAdicionales.Add(new Campo()
                    {
                        Nombre = "InfoActas_Cobertura"
                                                                                                    ,Valor = ((decimal)1 / (cotizacion.MontoPrestamo.Value / cotizacion.ValorVehiculo.Value) * 100).ToString("#,0.00")
                    });
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 48");
                    // InfoActas_Integrado lists the available signatures one per line, in the
                    // order UsuarioFirma1, 2, 3, 4, skipping empty ones. Only UsuarioFirma4
                    // carries no newline, so with only signatures 1 and 3 present the text ends in
                    // a newline.
                    String FirmaAnalista = !string.IsNullOrEmpty(firmaAnalistaCredito) ? firmaAnalistaCredito + "\n" : "";
                    String FirmaJefatura = !string.IsNullOrEmpty(usuarioFirmaAnalista) ? usuarioFirmaAnalista + "\n" : "";
                    String FirmaCordinador1 = !string.IsNullOrEmpty(usuarioFirmaCoordinador1) ? usuarioFirmaCoordinador1 + "\n" : "";
                    String FirmaCordinador2 = !string.IsNullOrEmpty(usuarioFirmaCordinador2) ? usuarioFirmaCordinador2 : "";
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "InfoActas_Integrado", Valor = FirmaAnalista + FirmaJefatura + FirmaCordinador1 + FirmaCordinador2 });

                    // CondEspeciales_AnalistaCredito prints the chosen coordinator signature, or
                    // UsuarioFirma1 when that choice is empty. The approval date and validity
                    // fields are left blank.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CondEspeciales_AnalistaCredito", Valor = (!string.IsNullOrEmpty(usarioFirmaDogma) ? usarioFirmaDogma : firmaAnalistaCredito) });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CondEspeciales_FechaAprobacion", Valor = "" });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CondEspeciales_Vigencia", Valor = "" });
                    // The executive and branch names come from eager-loaded navigation properties,
                    // and each is empty when its property is missing.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CondEspeciales_Ejecutivo", Valor = cotizacion.EjecutivoCotizacion != null ? cotizacion.EjecutivoCotizacion.NombreEjecutivo.ToString() : string.Empty });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "CondEspeciales_Sucursal", Valor = solicitud.Sucursal != null ? solicitud.Sucursal.Descripcion.ToString() : string.Empty});

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 49");
                    // The approval levels show the raw signature values. The signature images
                    // below use only the part after the first slash.
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "NivelesAprob_Analista", Valor = firmaAnalistaCredito });
                    plantilla.CamposAdicionales.Add(new Campo() { Nombre = "NivelesAprob_Coordinador", Valor = usarioFirmaDogma });

                    string analista = string.Empty;
                    string aprobador = string.Empty;
                    try
                    {
                        // Each name keeps the text after the first "/": "ABC/usuario1" gives
                        // "usuario1". With no slash, IndexOf returns −1 and the whole string is
                        // kept. If usarioFirmaDogma is null, the exception is swallowed, aprobador
                        // stays empty and only the analyst signature is placed.
                        analista = firmaAnalistaCredito.Substring(firmaAnalistaCredito.IndexOf("/") + 1, (firmaAnalistaCredito.Length - (firmaAnalistaCredito.IndexOf("/") + 1)));
                        aprobador = usarioFirmaDogma.Substring(usarioFirmaDogma.IndexOf("/") + 1, (usarioFirmaDogma.Length - (usarioFirmaDogma.IndexOf("/") + 1)));
                    } catch (Exception)
                    {
                    }

                    // Zero, one or two Firma entries are placed, at the Firma_Analista and
                    // Firma_Coordinador positions. A name left empty adds no entry.
                    List<Firma> listaFirmas = new List<Firma>();
                    if (!string.IsNullOrEmpty(analista))
                    {
                        listaFirmas.Add(new Firma() { NombFirma = analista, Posicion = "Firma_Analista" });
                    }

                    if (!string.IsNullOrEmpty(aprobador))
                    {
                        listaFirmas.Add(new Firma() { NombFirma = aprobador, Posicion = "Firma_Coordinador" });
                    }

                    plantilla.Firmas = listaFirmas;

                    // No images or data tables are sent, and this template is the only element of
                    // the Plantillas list.
                    plantilla.Imagenes = null;
                    plantilla.Tablas = null;
                    plantilla.TablasAdicionales = new List<Tabla>();

                    entrada.Plantillas = new List<DocumentoDB> { plantilla };
                    #endregion

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 50");
                    // Several fields copy raw entity columns that may be null, such as Motor,
                    // Chasis, Telefono, Email or NombreEmpresa. They become empty strings here,
                    // before the template is sent to the service.
                    foreach (Campo campo in plantilla.CamposAdicionales)
                    {
                        if (campo.Valor == null) campo.Valor = string.Empty;
                    }

                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", "Flag 51");
                    // On success, the response carries the generated document's virtual and
                    // physical paths and the EXITOSO code. An unsuccessful result is rethrown with
                    // the service's Error text and ends in the outer catch.
                    var resultado1 = client.GenerarDocumento(entrada);
                    if (resultado1.Resultado)
                    {
                        resultado.url = resultado1.RutaVirtual;
                        resultado.path = resultado1.RutaFisica;
                        resultado.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                    }
                    else
                        throw new Exception(resultado1.Error);
                }
            }
            catch (Exception ex)
            {

                // The caller only receives a generic message, and the detail goes to the log. Each
                // inner exception is logged first, from the outermost inward, followed by the
                // stack trace and then the exception itself.
                resultado.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                resultado.DescripcionRespuesta = "Error al generar el documento.";

                for (Exception ex2 = ex.InnerException; ex2 != null; ex2 = ex2.InnerException)
                {
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex2);
                }
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex.StackTrace);
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);

            }

            // This is reached after success or after the catch has set ERROR. The approval and
            // missing-entity warnings return before this point.
            return resultado;
        }
    }
}
