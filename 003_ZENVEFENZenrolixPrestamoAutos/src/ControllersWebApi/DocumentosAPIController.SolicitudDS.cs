/*
 * Builds a PDF insurance application for a loan request. It reads the request's quotation, the
 * principal applicant's client record, latest home address, current job, phones, insurance amounts
 * and beneficiaries through one Entity Framework context. It turns them into named text fields and
 * checkbox images, and sends them with a Word template to the WCF document service. All values
 * accumulate in a single DocumentoDB, which becomes the only template in the Entrada request. Any
 * exception, from a missing row to a failed generation, is logged and turned into an ERROR code in
 * the JsonDocumentoResponse instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using Cliente = ZENVEFEN.Zenrolix.PrendarioModel.Prendario.Cliente;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
        /// <summary>
        /// GET endpoint returning codes and the generated file's virtual and physical paths, never
        /// the document itself. The result is EXITOSO on success, ADVERTENCIA when the request
        /// exists but has no quotation, and ERROR for every other failure.
        /// </summary>
        [HttpGet]
        public JsonDocumentoResponse ImprimirSolicitudDS(int IdSolicitud)
        {
            // Created before the try so the catch block can still fill and return it.
            var result = new JsonDocumentoResponse();
            try
            {
                // One context serves every query below and is disposed when the block ends, also
                // when an exception leaves it.
                using (var db = new PrendarioContext())
                {
                    // First throws when no Solicitud has this id, so an unknown id ends in the
                    // catch with ERROR, not in the ADVERTENCIA branch. The includes load the
                    // executive and currency with the quotation, which later reads of
                    // EjecutivoCotizacion rely on.
                    var cotizacion =
                        db.Solicitud.Include("Cotizacion")
                            .Include("Cotizacion.EjecutivoCotizacion")
                            .Include("Cotizacion.Moneda")
                            .First(t => t.IdSolicitud == IdSolicitud)
                            .Cotizacion;
                    // Reached with null only when the request row exists but its Cotizacion
                    // navigation is empty.
                    if (cotizacion != null)
                    {
                        // These stay null when no matching insurance row exists, and the checks
                        // further down treat null the same as a zero amount.
                        decimal? liquidez = null;
                        decimal? gastos = null;
                        decimal? desempleo = null;
                        // Reads only this quotation's insurance rows whose rubro has IdAseguradora
                        // 4; ToList runs the query once before the loop.
                        var seguros =
                            db.SegurosCotizacion.Include(q => q.RubroSeguro)
                                .Where(
                                    q =>
                                    q.IdCotizacion == cotizacion.IdCotizacion && q.RubroSeguro.IdAseguradora == 4)
                                .ToList();

                        // Each row goes into one local by its rubro type code; codes other than 1,
                        // 2 and 3 are ignored. The query has no ordering, so if two rows share a
                        // code, whichever comes later in the list overwrites the earlier amount.
                        foreach (var seguro in seguros)
                        {
                            if (seguro.RubroSeguro.IdTipoRubroSeguro == 3)
                                liquidez = seguro.Monto;
                            else if (seguro.RubroSeguro.IdTipoRubroSeguro == 2)
                                gastos = seguro.Monto;
                            else if (seguro.RubroSeguro.IdTipoRubroSeguro == 1)
                                desempleo = seguro.Monto;
                        }

                        // The principal applicant links the request to the client; First throws
                        // when no solicitante has EsPrincipal true, sending control to the catch.
                        var idCliente = db.Solicitante.First(t => t.IdSolicitud == IdSolicitud && t.EsPrincipal == true).IdCliente;

                        // Nacionalidad and Profesion are dereferenced later without null checks,
                        // so they are loaded here in the same query as the client.
                        var asegurado =
                            db.Cliente.Include(q => q.Nacionalidad)
                                .Include(q => q.EstadoCivil)
                                .Include(q => q.Profesion)
                                .Include(q => q.TelefonoCliente)
                                .Include(q => q.EmailCliente)
                                .First(t => t.IdCliente == idCliente);

                        // Picks the DM address with the highest IdDireccion. It is null when the
                        // client has none, and every address field below then becomes an empty
                        // string.
                        var dir =
                            db.DireccionCliente.Include("Provincia")
                                .Include("Canton")
                                .Include("Distrito")
                                .Where(t => t.IdCliente == idCliente && t.IdTipoDireccion == "DM")
                                .OrderByDescending(t => t.IdDireccion)
                                .FirstOrDefault();

                        // Current job with the highest IdInfoLaboral; when null, both
                        // employment-type boxes are simply left unmarked.
                        var infoLab =
                            db.InformacionLaboralCliente.Include(x => x.PuestoActual)
                                .Where(t => t.IdCliente == idCliente && t.EsEmpleoActual == true)
                                .OrderByDescending(t => t.IdInfoLaboral)
                                .FirstOrDefault();

                        // The service client is disposed when this block ends, including when a
                        // failed generation throws out of it.
                        using (var wcfDocumentos = new WCFDocumentosClient())
                        {
                            var parametrosGeneraDocu = new Entrada();
                            parametrosGeneraDocu.TipoDb = TipoDB.SQLServer;
                            parametrosGeneraDocu.Formato = FormatoSalida.pdf;
                            // No connection string, source or filter is given, so every value the
                            // template receives comes from the CamposAdicionales and Imagenes
                            // lists built below.
                            parametrosGeneraDocu.ConnectionString = null;

                            var documentoDb = new DocumentoDB();
                            // Template path is the configured templates folder joined to a fixed
                            // docx file name with a backslash.
                            documentoDb.Ruta = this.getRutaPlantillasDocumentos() + "\\Solicitud de Aseguramiento Unificada (Personal y Prendario).docx";
                            documentoDb.NumeroCopias = 1;
                            documentoDb.Fuente = null;
                            documentoDb.Filtro = null;
                            // Both lists start empty so the helper calls and the Add calls below
                            // can append to them.
                            documentoDb.CamposAdicionales = new List<Campo>();
                            documentoDb.Imagenes = new List<Imagen>();
                            // A positive amount marks only the box matching the quotation
                            // currency: IdMoneda 1 marks the Dolares box, 0 the Colones box, and
                            // any other id marks neither. A null or zero amount clears both boxes.
                            if (desempleo.HasValue && desempleo.Value > 0)
                            {
                                SetImagenSiNo(cotizacion.IdMoneda == 1, "Producto_VidaDolares", 12, 12, documentoDb);
                                SetImagenSiNo(cotizacion.IdMoneda == 0, "Producto_VidaColones", 12, 12, documentoDb);
                            }
                            else
                            {
                                SetImagenSiNo(false, "Producto_VidaDolares", 12, 12, documentoDb);
                                SetImagenSiNo(false, "Producto_VidaColones", 12, 12, documentoDb);
                            }
                            // Same currency rule, driven by the amount held in gastos.
                            if (gastos.HasValue && gastos.Value > 0)
                            {
                                SetImagenSiNo(cotizacion.IdMoneda == 1, "Producto_DesempleoDolares", 12, 12, documentoDb);
                                SetImagenSiNo(cotizacion.IdMoneda == 0, "Producto_DesempleoColones", 12, 12, documentoDb);
                            }
                            else
                            {
                                SetImagenSiNo(false, "Producto_DesempleoDolares", 12, 12, documentoDb);
                                SetImagenSiNo(false, "Producto_DesempleoColones", 12, 12, documentoDb);
                            }
                            
                            // Fixed institution name and document number, with the CJ
                            // document-type box marked and CI cleared.
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Informacion_Nombre", Valor = "Banco Zenrolix Costa Rica S.A." });
                            SetImagenSiNo(false, "Informacion_TipoDocumentoCI", 12, 12, documentoDb);
                            SetImagenSiNo(true, "Informacion_TipoDocumentoCJ", 12, 12, documentoDb);
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Informacion_NoDocumento", Valor = "3-101-46008-27" });

                            // Both debtor-role boxes are always left unmarked.
                            SetImagenSiNo(false, "Asegurado_Deudor", 12, 12, documentoDb);
                            SetImagenSiNo(false, "Asegurado_Codeudor", 12, 12, documentoDb);
                            // Document type comes from the quotation's identification type, while
                            // the number below comes from the client record; the box names go in
                            // the order CI, CJ, CR.
                            LlenarTipoDocumento(cotizacion.IdTipoIdentificacion, "Asegurado_TipoDocumentoCI", "Asegurado_TipoDocumentoCJ", "Asegurado_TipoDocumentoCR", null, null, 12, 12, documentoDb);
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_NoDocumento", Valor = asegurado.Identificacion });
                            // Birth date is split into day, month and year fields without zero
                            // padding, so 5 March 1980 gives 5, 3 and 1980; a missing date leaves
                            // all three empty.
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_FechaNacimientoD", Valor = !asegurado.FeNacimiento.HasValue ? string.Empty : asegurado.FeNacimiento.Value.Day.ToString() });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_FechaNacimientoM", Valor = !asegurado.FeNacimiento.HasValue ? string.Empty : asegurado.FeNacimiento.Value.Month.ToString() });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_FechaNacimientoA", Valor = !asegurado.FeNacimiento.HasValue ? string.Empty : asegurado.FeNacimiento.Value.Year.ToString() });
                            // Filled from the address province; empty when no DM address was
                            // found.
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_LugarNacimiento", Valor = dir == null ? string.Empty : dir.Provincia.Descripcion });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_PrimerNombre", Valor = asegurado.PrimerNombre });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_SegundoNombre", Valor = asegurado.SegundoNombre });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_PrimerApellido", Valor = asegurado.PrimerApellido });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_SegundoApellido", Valor = asegurado.SegundoApellido });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Nacionalidad", Valor = asegurado.Nacionalidad.Descripcion });
                            // Trim lets padded codes such as "M " still match. Each box is set on
                            // its own, so a code other than M or F leaves both unmarked, and a
                            // null IdGenero throws and ends in the ERROR response.
                            SetImagenSiNo(asegurado.IdGenero.Trim() == "M", "Asegurado_GeneroMasculino", 12, 12, documentoDb);
                            SetImagenSiNo(asegurado.IdGenero.Trim() == "F", "Asegurado_GeneroFemenino", 12, 12, documentoDb);
                            // One of the five civil-status boxes is marked when the trimmed code
                            // is U, D, S, C or V; any other code leaves all five unmarked.
                            SetImagenSiNo(asegurado.IdEstadoCivil.Trim() == "U", "Asegurado_EstadoCivilUnionLibre", 12, 12, documentoDb);
                            SetImagenSiNo(asegurado.IdEstadoCivil.Trim() == "D", "Asegurado_EstadoCivilDivorciado", 12, 12, documentoDb);
                            SetImagenSiNo(asegurado.IdEstadoCivil.Trim() == "S", "Asegurado_EstadoCivilSoltero", 12, 12, documentoDb);
                            SetImagenSiNo(asegurado.IdEstadoCivil.Trim() == "C", "Asegurado_EstadoCivilCasado", 12, 12, documentoDb);
                            SetImagenSiNo(asegurado.IdEstadoCivil.Trim() == "V", "Asegurado_EstadoCivilViudo", 12, 12, documentoDb);
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Direccion", Valor = dir == null ? string.Empty : dir.Provincia.Descripcion });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Canton", Valor = dir == null ? string.Empty : dir.Canton.Descripcion });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Distrito", Valor = dir == null ? string.Empty : dir.Distrito.Descripcion });
                            // Exact directions and house number joined with a single space.
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_PuntosCardinales", Valor = dir == null ? string.Empty : dir.DirExacta + " " + dir.NumCasaApto });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Ocupacion", Valor = asegurado.Profesion.Descripcion });
                            // Phones are queried separately. The loop adds one field per matching
                            // phone, so two home numbers give two Asegurado_Telefono entries, and
                            // phone types other than DM and DMM add nothing.
                            var telsAsegurado = db.TelefonoCliente.Where(q => q.IdCliente == idCliente).ToList();
                            foreach (var tel in telsAsegurado)
                            {
                                if (tel.IdTipoTelefono.Trim() == "DM") // Casa
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Telefono", Valor = tel.Telefono });
                                else if (tel.IdTipoTelefono.Trim() == "DMM") // Móvil
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Celular", Valor = tel.Telefono });
                            }
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Apartado", Valor = dir == null ? string.Empty : dir.ZonaPostal });
                            // Email is taken from the quotation, not from the EmailCliente rows
                            // loaded with the client.
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_Correo", Valor = cotizacion.Email });

                            if (infoLab != null)
                            {
                                // Income source AEPR or AEPU marks the dependent box and adds the
                                // entry date and employer name.
                                var sonDependientes = (infoLab.IdFuenteIngreso.Trim() == "AEPR" || infoLab.IdFuenteIngreso.Trim() == "AEPU");
                                SetImagenSiNo(sonDependientes, "Asegurado_Dependiente", 12, 12, documentoDb);
                                if (sonDependientes)
                                {
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_DependienteFechaD", Valor = !infoLab.FeIngreso.HasValue ? string.Empty : infoLab.FeIngreso.Value.Day.ToString() });
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_DependienteFechaM", Valor = !infoLab.FeIngreso.HasValue ? string.Empty : infoLab.FeIngreso.Value.Month.ToString() });
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_DependienteFechaA", Valor = !infoLab.FeIngreso.HasValue ? string.Empty : infoLab.FeIngreso.Value.Year.ToString() });
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_NombreEmpleador", Valor = infoLab.NombreEmpresa });
                                }
                                // INDP or INDN marks the independent box and adds only the start
                                // date; a code in neither set leaves both boxes unmarked and adds
                                // no date fields.
                                var sonIndependientes = (infoLab.IdFuenteIngreso.Trim() == "INDP" || infoLab.IdFuenteIngreso.Trim() == "INDN");
                                SetImagenSiNo(sonIndependientes, "Asegurado_Independiente", 12, 12, documentoDb);
                                if (sonIndependientes)
                                {
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_IndependienteFechaD", Valor = !infoLab.FeIngreso.HasValue ? string.Empty : infoLab.FeIngreso.Value.Day.ToString() });
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_IndependienteFechaM", Valor = !infoLab.FeIngreso.HasValue ? string.Empty : infoLab.FeIngreso.Value.Month.ToString() });
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Asegurado_IndependienteFechaA", Valor = !infoLab.FeIngreso.HasValue ? string.Empty : infoLab.FeIngreso.Value.Year.ToString() });
                                }
                            }
                            else
                            {
                                SetImagenSiNo(false, "Asegurado_Dependiente", 12, 12, documentoDb);
                                SetImagenSiNo(false, "Asegurado_Independiente", 12, 12, documentoDb);
                            }
                            // Contract-type, Hipotecario and Personal boxes are always cleared,
                            // and Prendario is always marked.
                            SetImagenSiNo(false, "Asegurado_ContratoFijo", 12, 12, documentoDb);
                            SetImagenSiNo(false, "Asegurado_ContratoIndefinido", 12, 12, documentoDb);
                            SetImagenSiNo(false, "DatosObjeto_Hipotecario", 12, 12, documentoDb);
                            SetImagenSiNo(false, "DatosObjeto_Personal", 12, 12, documentoDb);
                            SetImagenSiNo(true, "DatosObjeto_Prendario", 12, 12, documentoDb);
                            // Currency boxes follow the same rule: IdMoneda 0 marks Colones, 1
                            // marks Dolares.
                            SetImagenSiNo(cotizacion.IdMoneda == 0, "DatosObjeto_Colones", 12, 12, documentoDb);
                            SetImagenSiNo(cotizacion.IdMoneda == 1, "DatosObjeto_Dolares", 12, 12, documentoDb);
                            // Format #,0.00 groups thousands and keeps two decimals, so 1234567.5
                            // becomes 1,234,567.50 when the current culture uses comma grouping
                            // and a dot decimal.
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "DatosObjeto_Monto", Valor = !cotizacion.MontoPrestamo.HasValue ? string.Empty : cotizacion.MontoPrestamo.Value.ToString("#,0.00") });
                            // The same age from Utilities.GetEdad is written into five coverage
                            // fields, each empty when the birth date is missing.
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "CoberturaVida_VidaEdad", Valor = !asegurado.FeNacimiento.HasValue ? string.Empty : Utilities.GetEdad(asegurado.FeNacimiento.Value).ToString() });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "CoberturaVida_IncapacidadEdad", Valor = !asegurado.FeNacimiento.HasValue ? string.Empty : Utilities.GetEdad(asegurado.FeNacimiento.Value).ToString() });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "CoberturaVida_GastosEdad", Valor = !asegurado.FeNacimiento.HasValue ? string.Empty : Utilities.GetEdad(asegurado.FeNacimiento.Value).ToString() });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "CoberturaDesempleo_DesEdad", Valor = !asegurado.FeNacimiento.HasValue ? string.Empty : Utilities.GetEdad(asegurado.FeNacimiento.Value).ToString() });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "CoberturaDesempleo_HospEdad", Valor = !asegurado.FeNacimiento.HasValue ? string.Empty : Utilities.GetEdad(asegurado.FeNacimiento.Value).ToString() });

                            // The three declaration boxes are always cleared.
                            SetImagenSiNo(false, "Declaracion_1", 12, 12, documentoDb);
                            SetImagenSiNo(false, "Declaracion_2", 12, 12, documentoDb);
                            SetImagenSiNo(false, "Declaracion_3", 12, 12, documentoDb);

                            // Only this request's beneficiaries on rubros of type 1, largest
                            // Porcentaje first, so the biggest shares fill the first slots.
                            var beneficiarios =
                                db.BeneficiarioSeguro.Include(q => q.RubroSeguro)
                                    .Where(q => q.IdSolicitud == IdSolicitud && q.RubroSeguro.IdTipoRubroSeguro == 1) // Beneficiarios de la cobertura de Vida
                                    .OrderByDescending(q => q.Porcentaje)
                                    .ToList();
                            // With shares 50, 30 and 20, slots 1 to 3 get those rows in that order
                            // and slots 4 and 5 only get their type boxes cleared; a sixth
                            // beneficiary would not appear at all.
                            for (var i = 1; i <= 5; i++) // Llenar máximo 5 beneficiarios
                            {
                                if (beneficiarios.Count >= i) // Llenar los beneficiarios que haya elegido el cliente
                                {
                                    // The Count check guarantees that index i - 1 exists.
                                    var beneficiario = beneficiarios[i - 1];
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Beneficiario" + i + "_Nombre", Valor = beneficiario.NombreCompleto });
                                    // Beneficiary box names go in the order CI, CR, CJ.
                                    LlenarTipoDocumento(beneficiario.IdTipoIdentificacion,
                                        "Beneficiario" + i + "_TipoDocumentoCI",
                                        "Beneficiario" + i + "_TipoDocumentoCR",
                                        "Beneficiario" + i + "_TipoDocumentoCJ",
                                        null, null, 12, 12, documentoDb);
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Beneficiario" + i + "_NoDocumento", Valor = beneficiario.Identificacion });
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Beneficiario" + i + "_Porcentaje", Valor = !beneficiario.Porcentaje.HasValue ? string.Empty : beneficiario.Porcentaje.Value.ToString() });
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Beneficiario" + i + "_Parentesco", Valor = beneficiario.Parentesco });
                                    // Calidad is the same fixed text for every beneficiary.
                                    documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Beneficiario" + i + "_Calidad", Valor = "Oneroso" });
                                    // Slot 1, the largest share, is also copied into the
                                    // BeneficiarioGastos fields.
                                    if (i == 1)
                                    {
                                        documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "BeneficiarioGastos_Nombre", Valor = beneficiario.NombreCompleto });
                                        LlenarTipoDocumento(beneficiario.IdTipoIdentificacion,
                                        "BeneficiarioGastos_TipoDocumentoCI",
                                        "BeneficiarioGastos_TipoDocumentoCR",
                                        "BeneficiarioGastos_TipoDocumentoCJ",
                                        null, null, 12, 12, documentoDb);
                                        documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "BeneficiarioGastos_NoDocumento", Valor = beneficiario.Identificacion });
                                        documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "BeneficiarioGastos_Porcentaje", Valor = !beneficiario.Porcentaje.HasValue ? string.Empty : beneficiario.Porcentaje.Value.ToString() });
                                        documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "BeneficiarioGastos_Parentesco", Valor = beneficiario.Parentesco });
                                        documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "BeneficiarioGastos_Calidad", Valor = "Oneroso" });
                                    }
                                }
                                else // Dejar vacío los beneficiarios que no haya elegido el cliente
                                {
                                    // A null identification type is passed for an empty slot; its
                                    // name, number and percentage fields are not added.
                                    LlenarTipoDocumento(null,
                                        "Beneficiario" + i + "_TipoDocumentoCI",
                                        "Beneficiario" + i + "_TipoDocumentoCR",
                                        "Beneficiario" + i + "_TipoDocumentoCJ",
                                        null, null, 12, 12, documentoDb);
                                    // Only when there are no beneficiaries at all; the Gastos type
                                    // boxes are then handled the same way.
                                    if (i == 1)
                                        LlenarTipoDocumento(null,
                                        "BeneficiarioGastos_TipoDocumentoCI",
                                        "BeneficiarioGastos_TipoDocumentoCR",
                                        "BeneficiarioGastos_TipoDocumentoCJ",
                                        null, null, 12, 12, documentoDb);
                                }
                            }

                            // Executive data comes from the include on the quotation query;
                            // Colocacion_Credito is always empty.
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Colocacion_Nombre", Valor = cotizacion.EjecutivoCotizacion.NombreEjecutivo });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Colocacion_Credito", Valor = string.Empty });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "Colocacion_CodigoBanco", Valor = cotizacion.EjecutivoCotizacion.CodOficial });
                            documentoDb.CamposAdicionales.Add(new Campo() { Nombre = "FirmaAsegurado_Documento", Valor = asegurado.Identificacion });
                            // No signatures or data tables are sent, and the additional-tables
                            // list is empty.
                            documentoDb.Firmas = null;
                            documentoDb.Tablas = null;
                            documentoDb.TablasAdicionales = new List<Tabla>();
                            // The request carries this one template only.
                            parametrosGeneraDocu.Plantillas = new List<DocumentoDB> { documentoDb };
                            // Synchronous call; the returned Resultado flag decides success.
                            var respaldo = wcfDocumentos.GenerarDocumento(parametrosGeneraDocu);
                            // On success only the virtual and physical paths are returned. On
                            // failure the service's error text becomes an exception message, which
                            // the catch logs while the caller sees only the generic description.
                            if (respaldo.Resultado)
                            {
                                result.url = respaldo.RutaVirtual;
                                result.path = respaldo.RutaFisica;
                                result.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                            }
                            else
                                throw new Exception(respaldo.Error);
                        }
                    }
                    else
                    {
                        // Returns early with a warning; the using blocks still dispose the
                        // context.
                        result.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        result.DescripcionRespuesta = "No se puede generar el documento. no se pudo obtener la cotización";
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception from queries, null dereferences or the service ends here, and
                // the caller receives ERROR with generic text.
                result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                result.DescripcionRespuesta = "Error al generar el documento.";
                // Details of the failure go only to the log, tagged with the controller name.
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
            }
            // Reached after success or after the catch; the early ADVERTENCIA path returns before
            // this.
            return result;
        }
    }
}
