/*
 * Builds one PDF insurance inclusion request for a loan application. It loads the application, an
 * applicant of type 5, 6 or 7, that applicant's client, a type 1 email and a "DM" address from
 * PrendarioContext; phones, nationality, collateral and quotation are also read but are optional.
 * It then asks CotizacionAPIController for the quote at the given exchange rate and turns the
 * breakdown of the insurance line with type 3 into monthly premium figures. Every value becomes a
 * named template field sent to the WCF document service. A missing application, applicant, client,
 * email or address returns ADVERTENCIA early; any exception is caught, logged and returned as
 * ERROR.
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;

#endregion

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        [HttpGet]
        public JsonDocumentoResponse ImprimirSolicitudMAPFRE(Int32 IdSolicitud, decimal tipoCambio)
        {
            // The same response object is returned on every path; its fields stay at their
            // defaults until a branch sets the code and description.
            var response = new JsonDocumentoResponse();

            // Exceptions thrown on purpose below, for a failed quote or a failed generation, land
            // in the catch at the end together with unexpected ones, so each failure is reported
            // as ERROR.
            try
            {
                // All queries run inside this context, so the Include calls load the navigation
                // properties that the template code reads later, such as Provincia and the vehicle
                // descriptions.
                using (var db = new PrendarioContext())
                {
                    // The application is checked first; if it is missing, no other query runs and
                    // the caller gets ADVERTENCIA.
                    var solicitud = db.Solicitud.Where(q => q.IdSolicitud == IdSolicitud).FirstOrDefault();
                    if (solicitud == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "IdSolicitud no existe";
                        return response;
                    }
                    // Only applicant types 5, 6 and 7 qualify. If several match, FirstOrDefault
                    // takes whichever row the database returns first, because no ordering is
                    // given.
                    Solicitante detsolic = db.Solicitante.Where(q => q.IdSolicitud == solicitud.IdSolicitud && (q.IdTipoSolicitante == 5 || q.IdTipoSolicitante == 6 || q.IdTipoSolicitante == 7)).FirstOrDefault();
                    if (detsolic == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "Solicitante no existe";
                        return response;
                    }
                    
                    // Besides the client's own fields, only IdNacionalidad is used below, and
                    // nationality is queried again on its own.
                    Cliente cli = db.Cliente.Include("Profesion").Include("Nacionalidad").Include("EstadoCivil").Where(q => q.IdCliente == detsolic.IdCliente).FirstOrDefault();
                    if (cli == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "Cliente no existe";
                        return response;
                    }

                    // An email of type 1 is required. When several exist, the one with the highest
                    // IdEmail is used.
                    EmailCliente email = db.EmailCliente.Where(t => t.IdCliente == cli.IdCliente && t.IdTipoEmail == 1).OrderByDescending(t => t.IdEmail).FirstOrDefault();
                    if (email == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "EmailCliente no existe";
                        return response;
                    }

                    // The address type is trimmed before it is compared with "DM", so padded codes
                    // still match. Provincia, Canton and Distrito are loaded because the template
                    // shows their descriptions, and each falls back to an empty string when null.
                    DireccionCliente direccion = db.DireccionCliente.Include(e => e.Provincia).Include(e => e.Canton).Include(e => e.Distrito).Where(t => t.IdCliente == cli.IdCliente && t.IdTipoDireccion.Trim() == "DM").OrderByDescending(t => t.IdDireccion).FirstOrDefault();
                    if (direccion == null)
                    {
                        response.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        response.DescripcionRespuesta = "DireccionCliente no existe";
                        return response;
                    }

                    // Nationality is optional; when it is null, the birthplace and nationality
                    // fields are sent as empty strings.
                    Nacionalidad nacionalidad = db.Nacionalidad.Where(n => n.IdNacionalidad == cli.IdNacionalidad).FirstOrDefault();

                    // Each phone type is optional and resolved on its own, taking the highest
                    // IdTelefono. No match sends an empty string. Unlike the address type, these
                    // codes are compared without trimming.
                    TelefonoCliente telefonoD = db.TelefonoCliente.Where(t => t.IdCliente == cli.IdCliente && t.IdTipoTelefono == "DM").OrderByDescending(t => t.IdTelefono).FirstOrDefault();
                    TelefonoCliente telefonoC = db.TelefonoCliente.Where(t => t.IdCliente == cli.IdCliente && t.IdTipoTelefono == "DMM").OrderByDescending(t => t.IdTelefono).FirstOrDefault();
                    TelefonoCliente telefonoF = db.TelefonoCliente.Where(t => t.IdCliente == cli.IdCliente && t.IdTipoTelefono == "DMF").OrderByDescending(t => t.IdTelefono).FirstOrDefault();

                    // The collateral supplies the color, plate, engine, chassis, body type and
                    // technical figures of the vehicle, and it is matched only by application id.
                    Garantia garantia = db.Garantia.Include("CarroceriaVehiculo").Where(t => t.IdSolicitud == IdSolicitud).FirstOrDefault();
                    // The application is queried again with Include so that its quotation comes
                    // back with the year, brand, style and use descriptions the template needs.
                    Cotizacion cotizacion = db.Solicitud.Include("Cotizacion").Include("Cotizacion.AnnoVehiculo").Include("Cotizacion.MarcaVehiculo").Include("Cotizacion.EstiloVehiculo").Include("Cotizacion.UsoVehiculo").Where(t => t.IdSolicitud == IdSolicitud).First().Cotizacion;

                    // A second controller is created in process. Its internal quote method is
                    // called with the same id and exchange rate, and its SegurosEnCotizacion holds
                    // the per-coverage premium breakdown.
                    CotizacionAPIController cotizacionController = new CotizacionAPIController();
                    JsonCotizacionResponse jsonCotizacion = cotizacionController.ObtenerCotizacionInterna(IdSolicitud, tipoCambio);
                    // A quote that is not EXITOSO is raised as an exception. The outer catch then
                    // reports ERROR and logs the quote's own description.
                    if (jsonCotizacion.CodigoRespuesta != TipoCodigoRespuesta.EXITOSO.ToString())
                    {
                        throw new Exception("Ocurrio un error al obtener la cotización del crédito. " + jsonCotizacion.DescripcionRespuesta);
                    }

                    // The insurance line whose IdTipoRubroSeguro is 3 is selected; its breakdown
                    // rows become the per-coverage premiums on the form.
                    SegurosCotizacion seguroAU = jsonCotizacion.SegurosEnCotizacion.Where(x => x.RubroSeguro.IdTipoRubroSeguro == 3).FirstOrDefault();
                    // Each breakdown row gets its SubRubroSeguro entity attached by id, which
                    // costs one query per row.
                    foreach (var item in seguroAU.RubroSeguro.SegurosCotizacionDesglose)
                    {
                        item.SubRubroSeguro = db.SubRubroSeguro.Where(y => y.IdSubRubroSeguro == item.IdSubRubroSeguro).FirstOrDefault();
                    }

                    // Builds one monthly figure per row, for example net annual premium 120000 and
                    // annual discount 12000 give Primas (120000−12000)/12 = 9000, a fractional
                    // surcharge of 2400 gives 200, and annual VAT of 15600 gives 1300.
                    // PrimaTotalMensual is copied as is. Cobertura is the trimmed sub-line id,
                    // empty when null, and is later matched against RC, E, F, G and Y.
                    var primasMensuales = seguroAU.RubroSeguro.SegurosCotizacionDesglose.Select(s => new
                        {
                            Cobertura = (s.IdSubRubroSeguro != null ? s.IdSubRubroSeguro.Trim() : string.Empty),
                            Primas = ((( s.MontoPrimaNetaAnual - s.MontoDescuentoAnual ) / 12)),
                            RecargoPagoFraccionado = ((s.MontoRecargoPagoFraccionado / 12)),
                            IVA = ((s.MontoIVAAnual / 12)),
                            PrimaTotalMensual = s.MontoPrimaTotalMensual
                        }
                    ).ToList();

                    //Se procede a generar el documento
                    using (var proxy = new WCFDocumentos.WCFDocumentosClient())
                    {
                        // The request declares a SQL Server source and PDF output with no
                        // connection string. All data travels as fields on the template instead.
                        WCFDocumentos.Entrada entrada = new WCFDocumentos.Entrada();
                        entrada.TipoDb = WCFDocumentos.TipoDB.SQLServer;
                        entrada.Formato = WCFDocumentos.FormatoSalida.pdf;
                        entrada.ConnectionString = null;

                        var doc = new WCFDocumentos.DocumentoDB();
                        // The template path is the configured template folder plus a fixed .docx
                        // name. Each Nombre added below must match a field in that template.
                        doc.Ruta = getRutaPlantillasDocumentos() + @"\Solicitud de Inclusión - Colectiva Zenrolix.docx";
                        doc.NumeroCopias = 1;
                        doc.Fuente = null;
                        doc.Filtro = null;

                        // Age is found by adding the elapsed time to DateTime.MinValue, which is
                        // year 1, month 1. For example, birth on 10 March 1990 and today 25 June
                        // 2024 give 12526 days, which lands on 19 April of year 35, so years =
                        // 35−1 = 34 and months = 4−1 = 3. The result can be a few days off around
                        // birthdays because leap days fall differently.
                        TimeSpan ts = DateTime.Now.Subtract(cli.FeNacimiento.Value);
                        DateTime age = DateTime.MinValue + ts;

                        //Campos dinamicos
                        doc.CamposAdicionales = new List<WCFDocumentos.Campo>();
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "primer_apellido", Valor = cli.PrimerApellido });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "segundo_apellido", Valor = cli.SegundoApellido });
                        // Every present name part is prefixed with a space, so "Ana" and "María"
                        // give " Ana María" with a leading space, and two empty parts give "".
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "nombre", Valor = (String.IsNullOrEmpty(cli.PrimerNombre) ? "" : " " + cli.PrimerNombre) + (String.IsNullOrEmpty(cli.SegundoNombre) ? "" : " " + cli.SegundoNombre) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "identificacion", Valor = cli.Identificacion });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "dia_nacimiento", Valor = cli.FeNacimiento.Value.Day.ToString() });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "mes_nacimiento", Valor = cli.FeNacimiento.Value.Month.ToString() });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "ano_nacimiento", Valor = cli.FeNacimiento.Value.Year.ToString() });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "lugar_nacimiento", Valor = (nacionalidad != null ? nacionalidad.Pais : string.Empty) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "nacionalidad", Valor = (nacionalidad != null ? nacionalidad.Descripcion : string.Empty) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "edad_anos", Valor = (age.Year - 1).ToString() });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "edad_meses", Valor = (age.Month - 1).ToString() });
                        // The gender code is trimmed and upper-cased, so "f " marks the female box
                        // with "[X]". Any code other than F or M leaves both boxes empty.
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "sexo_femenino", Valor = (cli.IdGenero.Trim().ToUpper().Equals("F") ? "[X]" : "") });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "sexo_masculino", Valor = (cli.IdGenero.Trim().ToUpper().Equals("M") ? "[X]" : "") });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "pais", Valor = "Costa Rica" });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "provincia", Valor = (direccion.Provincia == null ? "" : direccion.Provincia.Descripcion) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "canton", Valor = (direccion.Canton == null ? "" : direccion.Canton.Descripcion) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "distrito", Valor = (direccion.Distrito == null ? "" : direccion.Distrito.Descripcion) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "otras_senas", Valor = direccion.DirExacta });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "direccion_electronica", Valor = email.Email });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "apartado_postal", Valor = direccion.ApartadoPostal });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "codigo_apartado_postal", Valor = direccion.CodigoPostal });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "telefono", Valor = (telefonoD != null ? telefonoD.Telefono : string.Empty) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "celular", Valor = (telefonoC != null ? telefonoC.Telefono : string.Empty) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "fax", Valor = (telefonoF != null ? telefonoF.Telefono : string.Empty) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "marca", Valor = cotizacion.MarcaVehiculo.Descripcion });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "color", Valor = garantia.Color });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "modelo", Valor = cotizacion.EstiloVehiculo.Descripcion });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "ano", Valor = cotizacion.AnnoVehiculo.Descripcion });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "placa", Valor = garantia.Placa });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "motor", Valor = garantia.Motor });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "capacidad", Valor = (garantia.Capacidad == null ? "" : garantia.Capacidad.ToString()) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cilindraje", Valor = (garantia.Cilindrada == null ? "" : garantia.Cilindrada.ToString()) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "cilindros", Valor = (garantia.NumCilindros == null ? "" : garantia.NumCilindros.ToString()) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "peso", Valor = (garantia.PesoNeto == null ? "" : garantia.PesoNeto.ToString()) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "chasis", Valor = garantia.Chasis });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "clase", Valor = garantia.CarroceriaVehiculo.Descripcion });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "uso", Valor = cotizacion.UsoVehiculo.Descripcion });
                        // The "#,###.00" pattern prints 8500000 as "8,500,000.00" in the current
                        // culture, but prints zero as ".00" with no leading digit, unlike the
                        // "#,##0.00" used for premiums.
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "suma_asegurada", Valor = String.Format("{0:#,###.00}", cotizacion.ValorVehiculo) });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "kilometraje", Valor = garantia.Kilometraje.ToString() });

                        //Según la monto del vehiculo se coloca el deducible
                        int montoLimite = Convert.ToInt32(ConfigurationManager.AppSettings["Seguro.LimiteDeducibleMAPFRE"]);
                        // With a limit of 10000000, a vehicle worth 8000000 gets "3" for collision
                        // and other risks. One worth exactly 10000000 already gets "1", since the
                        // comparison is strictly less than.
                        if (cotizacion.ValorVehiculo <  montoLimite)
                        {
                            doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "porcentaje_colision", Valor = "3" });
                            doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "porcentaje_riesgos", Valor = "3" });
                        }
                        else
                        {
                            doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "porcentaje_colision", Valor = "1" });
                            doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "porcentaje_riesgos", Valor = "1" });
                        }

                        #region "Primas de los seguros"

                        //Se inicializan las variables
                        string PrimaRC = string.Empty;
                        // All nine values start empty. If the breakdown has no rows, they reach
                        // the template as empty strings rather than "0.00".
                        string PrimaE = string.Empty;
                        string PrimaF = string.Empty;
                        string PrimaG = string.Empty;
                        string PrimaY = string.Empty;
                        string Subtotal = string.Empty;
                        string RecargoPagoFraccionado = string.Empty;
                        string IVA = string.Empty;
                        string PrimaTotalMensual = string.Empty;

                        //Se le asignan los valores al consecutivo dependiente
                        if (primasMensuales.Count() > 0)
                        {
                            // Any exception while filtering, summing or formatting resets all nine
                            // values to "0.00", so the document is still generated with zero
                            // premiums.
                            try
                            {
                                // A coverage absent from the breakdown makes FirstOrDefault return
                                // the default of the Primas type. Zero formats as "0.00"; a null
                                // formats as an empty string.
                                PrimaRC = String.Format("{0:#,##0.00}", primasMensuales.Where(t => t.Cobertura == "RC").Select(t => t.Primas).FirstOrDefault());

                                #region PRIMA E

                                PrimaE = String.Format("{0:#,##0.00}", primasMensuales.Where(t => t.Cobertura == "E").Select(t => t.Primas).FirstOrDefault());

                                #endregion

                                #region PRIMA F

                                PrimaF = String.Format("{0:#,##0.00}", primasMensuales.Where(t => t.Cobertura == "F").Select(t => t.Primas).FirstOrDefault());

                                #endregion

                                #region PRIMA G

                                PrimaG = String.Format("{0:#,##0.00}", primasMensuales.Where(t => t.Cobertura == "G").Select(t => t.Primas).FirstOrDefault());

                                #endregion

                                #region Prima Y

                                PrimaY = String.Format("{0:#,##0.00}", primasMensuales.Where(t => t.Cobertura == "Y").Select(t => t.Primas).FirstOrDefault());

                                #endregion

                                // The subtotal sums Primas over every breakdown row, including
                                // coverages outside the five shown. For example, rows RC 9000 and
                                // E 1500 give "10,500.00". The surcharge, VAT and total are summed
                                // the same way over all rows.
                                Subtotal = String.Format("{0:#,##0.00}", primasMensuales.Sum(t => t.Primas));
                                RecargoPagoFraccionado = String.Format("{0:#,##0.00}", primasMensuales.Sum(t => t.RecargoPagoFraccionado));
                                IVA = String.Format("{0:#,##0.00}", primasMensuales.Sum(t => t.IVA));
                                PrimaTotalMensual = String.Format("{0:#,##0.00}", primasMensuales.Sum(t => t.PrimaTotalMensual));
                            }
                            catch (Exception)
                            {
                                PrimaRC = "0.00";
                                PrimaE = "0.00";
                                PrimaF = "0.00";
                                PrimaG = "0.00";
                                PrimaY = "0.00";
                                Subtotal = "0.00";
                                RecargoPagoFraccionado = "0.00";
                                IVA = "0.00";
                                PrimaTotalMensual = "0.00";
                            }
                        }

                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "PrimaRC", Valor = PrimaRC });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "PrimaE", Valor = PrimaE });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "PrimaF", Valor = PrimaF });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "PrimaG", Valor = PrimaG });
                        // Coverage C has no computed value and is always printed as "0.00".
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "PrimaC", Valor = "0.00" });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "PrimaY", Valor = PrimaY });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "PrimaSubtotal", Valor = Subtotal });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "RecargoPagoFraccionado", Valor = RecargoPagoFraccionado });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "IVA", Valor = IVA });
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "PrimaTotalMensual", Valor = PrimaTotalMensual });
                        #endregion

                        // The policy number depends on the quotation currency: 0 reads the colones
                        // key and 1 reads the dollars key. Any other IdMoneda leaves it empty.
                        string PolizaMAPFRE = "";
                        switch (cotizacion.IdMoneda) {
                            case 0:
                                PolizaMAPFRE = ConfigurationManager.AppSettings["Seguro.PolizaColonesMAPFRE"];
                                break;
                            case 1:
                                PolizaMAPFRE = ConfigurationManager.AppSettings["Seguro.PolizaDolaresMAPFRE"];
                                break;
                        }
                        doc.CamposAdicionales.Add(new WCFDocumentos.Campo() { Nombre = "num_poliza", Valor = PolizaMAPFRE });

                        // No signatures, images or data-bound tables are sent. TablasAdicionales
                        // is an empty list rather than null.
                        doc.Firmas = null;
                        doc.Imagenes = null;
                        
                        doc.Tablas = null;

                        doc.TablasAdicionales = new List<Tabla>();

                        // Each request carries exactly one template, printed once.
                        entrada.Plantillas = new List<DocumentoDB>() { doc };

                        // The service call is synchronous. On success, the virtual and physical
                        // paths of the PDF are returned; on failure, the service's Error text is
                        // thrown into the catch.
                        ResultadoGeneracion resultado = proxy.GenerarDocumento(entrada);
                        if (resultado.Resultado)
                        {
                            response.url = resultado.RutaVirtual;
                            response.path = resultado.RutaFisica;
                            response.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        }
                        else
                            throw new Exception(resultado.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller only gets a generic message, and the details go only to the log.
                response.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                response.DescripcionRespuesta = "Error al generar el documento.";
                // Each inner exception is logged from the outermost down to the innermost,
                // followed by the stack trace and then the top exception itself.
                for (Exception e = ex.InnerException; e != null; e = e.InnerException)
                {
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", e);
                }
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex.StackTrace);
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }

            // The method has a single exit for success, ERROR and all early ADVERTENCIA cases,
            // which return the same object.
            return response;
        }
    }
}
