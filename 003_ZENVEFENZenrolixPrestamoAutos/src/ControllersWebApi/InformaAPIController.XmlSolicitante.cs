/*
 * Builds the XML message for one loan applicant out of a JSON operation request, for a process
 * named PrestamoPrendario under a COBIS root element. armarXMLSoliciante first picks the client
 * whose applicant type matches the requested one, then appends sections in a fixed order: header
 * values, general data, a home address with phones, an optional work address with phones, one
 * income source, and emails. Free-text values pass through EscaparXml before being placed between
 * tags, while coded values come from the controller's helper methods. If building fails, the
 * exception and the XML built so far are logged, and the caller receives the ERROR response code
 * text instead of XML.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Security;
    using System.Text;
    using System.Web;
    using System.Web.Http;
    using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
    using Ultimus.Utilitarios;

    /// <summary>
    /// Controlador encargado de comunicarse con Informa y realizar el proceso
    /// de consulta de datos de prestamos, crear y actualizar operacion
    /// </summary>
    public partial class InformaAPIController : ApiController
    {

        /// <summary>
        /// Turns null into an empty element body; otherwise SecurityElement.Escape replaces &lt;,
        /// &gt;, &amp;, " and ' with entity references, so "A&amp;B" is written as "A&amp;amp;B"
        /// and cannot break the surrounding tags.
        /// </summary>
        private static string EscaparXml(string valor)
        {
            return (valor == null) ? string.Empty : SecurityElement.Escape(valor);
        }

        /// <summary>
        /// Returns either the complete XML text or the name of TipoCodigoRespuesta.ERROR, so
        /// callers must tell the two apart. id fills nu_solicitud, incidente fills nu_incidente,
        /// and tipocambio is both sent as po_tasacambio and used to compare dollar and colon
        /// incomes. tipocliente selects which applicant in the request is described.
        /// </summary>
        private string armarXMLSoliciante(int id,int tipocliente,decimal tipocambio,int incidente, Json.JsonCrearOperacion consulta)
        {
            // Declared outside the try block so the catch can log whatever portion of the XML was
            // already appended when the failure happened.
            StringBuilder trama = new StringBuilder();

            // These lookups run before the try block, so an exception raised here reaches the
            // caller instead of producing the ERROR return.
            Cotizacion cotiza = consulta.Solicitud.Cotizacion;
            // If no applicant matches tipocliente, this new Cliente stays in place and every field
            // below is read from its default values.
            Cliente cliente = new Cliente();
            // The loop does not stop at the first match, so when two applicants share the
            // requested type, the last one in the list is the one described.
            foreach (Solicitante sol in consulta.Solicitud.Solicitante)
            {
                if (sol.IdTipoSolicitante == tipocliente)
                {
                    cliente = sol.Cliente;
                }
            }

            try
            {
                // Supplies the identity values (cedula, passport, identification type, person type
                // and cedula_sugef) that are written into DatosGenerales below.
                Json.JsonIdentificacion identificacion = TipoIdentificacion(cliente);

                // Every element is followed by Environment.NewLine. The declaration uses single
                // quotes, and COBIS stays open until the end of the method.
                trama.AppendFormat("<?xml version='1.0'?>{0}", Environment.NewLine);
                trama.AppendFormat("<COBIS>{0}", Environment.NewLine);

                /*PARAMETRO QUE CONTIENE EL NOMBRE DEL PROCESO EN THESYS */
                trama.AppendFormat("<Proceso>{0}</Proceso>{1}", "PrestamoPrendario", Environment.NewLine);
                /*CAMPO DONDE SE ENVÍA EL NÚMERO DE SOLICITUD EN THESYS */
                trama.AppendFormat("<nu_solicitud>{0}</nu_solicitud>{1}", id.ToString(), Environment.NewLine);

                trama.AppendFormat("<nu_incidente>{0}</nu_incidente>{1}", incidente.ToString(), Environment.NewLine);
                // decimal.ToString() uses the current thread culture, so the decimal separator
                // written here depends on the server's culture settings.
                trama.AppendFormat("<po_tasacambio>{0}</po_tasacambio>{1}", tipocambio.ToString(), Environment.NewLine);

                #region JsonDatosGenerales
                // DatosSolicitante wraps DatosGenerales, Direcciones, the optional FuentesIngreso
                // and Emails, and is closed just before COBIS.
                trama.AppendFormat("<DatosSolicitante>{0}", Environment.NewLine);

                trama.AppendFormat("<DatosGenerales>{0}", Environment.NewLine);
                // A null or empty Ente is sent as "0" rather than as an empty element.
                if (string.IsNullOrEmpty(cliente.Ente)) trama.AppendFormat("<co_ente>{0}</co_ente>{1}", "0", Environment.NewLine);
                else trama.AppendFormat("<co_ente>{0}</co_ente>{1}", EscaparXml(cliente.Ente), Environment.NewLine);
                // Identity strings are trimmed before escaping, and a null value produces an empty
                // element.
                trama.AppendFormat("<de_cedula>{0}</de_cedula>{1}", EscaparXml((identificacion.de_cedula != null) ? identificacion.de_cedula.Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<de_pasaporte>{0}</de_pasaporte>{1}", EscaparXml((identificacion.de_pasaporte != null) ? identificacion.de_pasaporte.Trim() : string.Empty), Environment.NewLine);
                // Names are trimmed and upper-cased with the current culture before escaping.
                trama.AppendFormat("<de_primer_nombre>{0}</de_primer_nombre>{1}", EscaparXml((cliente.PrimerNombre != null) ? cliente.PrimerNombre.Trim().ToUpper() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<de_segundo_nombre>{0}</de_segundo_nombre>{1}", EscaparXml((cliente.SegundoNombre != null) ? cliente.SegundoNombre.Trim().ToUpper() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<de_apellido_paterno>{0}</de_apellido_paterno>{1}", EscaparXml((cliente.PrimerApellido != null) ? cliente.PrimerApellido.Trim().ToUpper() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<de_apellido_materno>{0}</de_apellido_materno>{1}", EscaparXml((cliente.SegundoApellido != null) ? cliente.SegundoApellido.Trim().ToUpper() : string.Empty), Environment.NewLine);
                // Married surname and social security number are always sent empty.
                trama.AppendFormat("<de_apellido_casada>{0}</de_apellido_casada>{1}", string.Empty, Environment.NewLine);
                trama.AppendFormat("<de_seguro_social>{0}</de_seguro_social>{1}", string.Empty, Environment.NewLine);
                // Written as month/day/year, so 5 March 1990 becomes 03/05/1990. In .NET custom
                // formats "/" is the culture's date separator, so the actual separator follows the
                // current culture. A missing date gives an empty element.
                trama.AppendFormat("<fe_nacimiento>{0}</fe_nacimiento>{1}", ((cliente.FeNacimiento.HasValue) ? cliente.FeNacimiento.Value.ToString("MM/dd/yyyy") : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_nacionalidad>{0}</co_nacionalidad>{1}", ((cliente.IdNacionalidad.HasValue) ? cliente.IdNacionalidad.ToString().Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_estado_civil>{0}</co_estado_civil>{1}", EscaparXml((cliente.IdEstadoCivil != null) ? cliente.IdEstadoCivil.ToString().Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_sexo>{0}</co_sexo>{1}", EscaparXml((cliente.IdGenero != null) ? cliente.IdGenero.ToString().Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_profesion>{0}</co_profesion>{1}", EscaparXml((cliente.IdProfesion != null) ? cliente.IdProfesion.ToString().Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_tipo_ident>{0}</co_tipo_ident>{1}", EscaparXml((identificacion.co_tipo_id != null) ? identificacion.co_tipo_id.Trim() : string.Empty), Environment.NewLine);
                // Economic sector, economic activity and segmentation are the same fixed codes for
                // every applicant, whatever the client data says.
                trama.AppendFormat("<co_sector_economico>{0}</co_sector_economico>{1}", "302", Environment.NewLine);
                trama.AppendFormat("<co_actividad_economica>{0}</co_actividad_economica>{1}", "6", Environment.NewLine);
                trama.AppendFormat("<co_segmentacion>{0}</co_segmentacion>{1}", "4", Environment.NewLine);
                // co_ejecutivo_contacto is omitted entirely, not sent empty, when the quotation
                // has no executive. The login is trimmed and lower-cased.
                if (cotiza.EjecutivoCotizacion != null)
                {
                    trama.AppendFormat("<co_ejecutivo_contacto>{0}</co_ejecutivo_contacto>{1}", EscaparXml((cotiza.EjecutivoCotizacion.LoginEjecutivo != null) ? cotiza.EjecutivoCotizacion.LoginEjecutivo.Trim().ToLower() : string.Empty), Environment.NewLine);
                }
                if(consulta.Solicitud != null)
                {
                    trama.AppendFormat("<co_sucursal_gestion>{0}</co_sucursal_gestion>{1}", (consulta.Solicitud.IdSucursal.HasValue) ? consulta.Solicitud.IdSucursal.ToString().Trim() : string.Empty, Environment.NewLine);
                }
                // Same month/day/year format as fe_nacimiento, and empty when the identification
                // has no expiry date.
                trama.AppendFormat("<fe_vencimiento>{0}</fe_vencimiento>{1}", ((cliente.FeVenceIdentificacion.HasValue) ? cliente.FeVenceIdentificacion.Value.ToString("MM/dd/yyyy") : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_categoria_riesgo>{0}</co_categoria_riesgo>{1}", EscaparXml((cliente.IdCategoriaRiesgo != null) ? cliente.IdCategoriaRiesgo.ToString().Trim() : string.Empty), Environment.NewLine);
                // GeneradorMoneda, ComportamientoPago and CapacidadPago translate the client's raw
                // ids into the codes sent. Their results are written without EscaparXml.
                trama.AppendFormat("<co_generador_moneda>{0}</co_generador_moneda>{1}", GeneradorMoneda((cliente.GeneradorMonedaExtranjera != null) ? cliente.GeneradorMonedaExtranjera.ToString().Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_capacidad_pago_hist>{0}</co_capacidad_pago_hist>{1}", ComportamientoPago((cliente.IdComportamientoPagoHistorico != null) ? cliente.IdComportamientoPagoHistorico.ToString().Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_capacidad_pago>{0}</co_capacidad_pago>{1}", CapacidadPago((cliente.IdCapacidadPago != null) ? cliente.IdCapacidadPago.ToString().Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_tipo_persona>{0}</co_tipo_persona>{1}", EscaparXml((identificacion.co_tipo_persona != null) ? identificacion.co_tipo_persona.Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<cedula_sugef>{0}</cedula_sugef>{1}", EscaparXml((identificacion.cedula_sugef != null) ? identificacion.cedula_sugef.Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("<co_pais_nac>{0}</co_pais_nac>{1}", ((cliente.IdPaisNacimiento.HasValue) ? cliente.IdPaisNacimiento.ToString().Trim() : string.Empty), Environment.NewLine);
                trama.AppendFormat("</DatosGenerales>{0}", Environment.NewLine);
                #endregion

                #region JsonArmarDirecciones
                // The home Direccion element is always opened. When no "DM" address exists, it
                // contains only the Telefonos list.
                trama.AppendFormat("<Direcciones>{0}", Environment.NewLine);
                trama.AppendFormat("<Direccion>{0}", Environment.NewLine);

                // Takes the first address whose trimmed type is "DM". A null IdTipoDireccion on an
                // address that gets examined throws inside the try, so the method returns ERROR.
                DireccionCliente dirCliente = cliente.DireccionCliente.Where(x => x.IdTipoDireccion.Trim() == "DM").FirstOrDefault();

                if (dirCliente != null)
                {
                    trama.AppendFormat("<co_direccion>{0}</co_direccion>{1}", ((dirCliente.Secuencial.HasValue) ? dirCliente.Secuencial.ToString() : string.Empty), Environment.NewLine);
                    // Country is the fixed value "41" for the home address, and street, house and
                    // building are always empty.
                    trama.AppendFormat("<co_pais>{0}</co_pais>{1}", "41", Environment.NewLine);
                    trama.AppendFormat("<co_provincia>{0}</co_provincia>{1}", ((dirCliente.IdProvincia.HasValue) ? dirCliente.IdProvincia.ToString() : string.Empty), Environment.NewLine);
                    trama.AppendFormat("<co_canton>{0}</co_canton>{1}", ((dirCliente.IdCanton.HasValue) ? dirCliente.IdCanton.ToString() : string.Empty), Environment.NewLine);
                    trama.AppendFormat("<co_distrito>{0}</co_distrito>{1}", ((dirCliente.IdDistrito.HasValue) ? dirCliente.IdDistrito.ToString() : string.Empty), Environment.NewLine);
                    trama.AppendFormat("<co_tipo_domicilio>{0}</co_tipo_domicilio>{1}", "C", Environment.NewLine);
                    trama.AppendFormat("<de_calle>{0}</de_calle>{1}", string.Empty, Environment.NewLine);
                    trama.AppendFormat("<de_vivienda>{0}</de_vivienda>{1}", string.Empty, Environment.NewLine);
                    trama.AppendFormat("<de_edificio>{0}</de_edificio>{1}", string.Empty, Environment.NewLine);
                    trama.AppendFormat("<co_tipo_direccion>{0}</co_tipo_direccion>{1}", "DM", Environment.NewLine);
                    // co_alquilada is derived by Alquila from the housing-condition description.
                    // It is empty when the client has no housing condition.
                    if (cliente.CondicionVivienda != null)
                        trama.AppendFormat("<co_alquilada>{0}</co_alquilada>{1}", Alquila((cliente.CondicionVivienda.Descripcion != null) ? cliente.CondicionVivienda.Descripcion : string.Empty), Environment.NewLine);
                    else
                        trama.AppendFormat("<co_alquilada>{0}</co_alquilada>{1}", "", Environment.NewLine);
                    trama.AppendFormat("<mo_alquiler>{0}</mo_alquiler>{1}", "0.00", Environment.NewLine);
                    trama.AppendFormat("<co_verificado>{0}</co_verificado>{1}", "N", Environment.NewLine);
                    // The exact address is upper-cased but not trimmed, then escaped.
                    trama.AppendFormat("<de_direccion_exacta>{0}</de_direccion_exacta>{1}", EscaparXml((dirCliente.DirExacta != null) ? dirCliente.DirExacta.ToUpper() : string.Empty), Environment.NewLine);
                }

                //Anexamos Telefonos.
                trama.AppendFormat("<Telefonos>{0}", Environment.NewLine);

                // Home phones map by type: "DM" is sent as co_tipo 1, "DMF" as 4 and "DMM" as 5.
                // Only the first phone of each type is used, a phone with an empty number is
                // skipped, and every phone gets area code 506.
                TelefonoCliente telefono1 = cliente.TelefonoCliente.Where(x => x.IdTipoTelefono.Trim() == "DM").FirstOrDefault();
                if (telefono1 != null)
                {
                    if (!string.IsNullOrEmpty(telefono1.Telefono))
                    {
                        trama.AppendFormat("<Telefono>{0}", Environment.NewLine);
                        trama.AppendFormat("<co_tipo>{0}</co_tipo>{1}", "1", Environment.NewLine);
                        trama.AppendFormat("<de_telefono>{0}</de_telefono>{1}", EscaparXml((telefono1.Telefono != null) ? telefono1.Telefono : string.Empty), Environment.NewLine);
                        trama.AppendFormat("<co_secuencial>{0}</co_secuencial>{1}", ((telefono1.Secuencial.HasValue) ? telefono1.Secuencial.ToString() : string.Empty), Environment.NewLine);
                        trama.AppendFormat("<co_area>{0}</co_area>{1}", "506", Environment.NewLine);
                        trama.AppendFormat("</Telefono>{0}", Environment.NewLine);
                    }
                }

                // Second home phone type. It follows the same rules as the first, so an absent or
                // empty "DMF" number simply leaves no Telefono element.
                TelefonoCliente telefono2 = cliente.TelefonoCliente.Where(x => x.IdTipoTelefono.Trim() == "DMF").FirstOrDefault();
                if (telefono2 != null)
                {
                    if (!string.IsNullOrEmpty(telefono2.Telefono))
                    {
                        trama.AppendFormat("<Telefono>{0}", Environment.NewLine);
                        trama.AppendFormat("<co_tipo>{0}</co_tipo>{1}", "4", Environment.NewLine);
                        trama.AppendFormat("<de_telefono>{0}</de_telefono>{1}", EscaparXml((telefono2.Telefono != null) ? telefono2.Telefono : string.Empty), Environment.NewLine);
                        trama.AppendFormat("<co_secuencial>{0}</co_secuencial>{1}", ((telefono2.Secuencial.HasValue) ? telefono2.Secuencial.ToString() : string.Empty), Environment.NewLine);
                        trama.AppendFormat("<co_area>{0}</co_area>{1}", "506", Environment.NewLine);
                        trama.AppendFormat("</Telefono>{0}", Environment.NewLine);
                    }
                }

                // Third home phone type, sent as co_tipo 5, under the same first-match and
                // non-empty rules.
                TelefonoCliente telefono3 = cliente.TelefonoCliente.Where(x => x.IdTipoTelefono.Trim() == "DMM").FirstOrDefault();
                if (telefono3 != null)
                {
                    if (!string.IsNullOrEmpty(telefono3.Telefono))
                    {
                        trama.AppendFormat("<Telefono>{0}", Environment.NewLine);
                        trama.AppendFormat("<co_tipo>{0}</co_tipo>{1}", "5", Environment.NewLine);
                        trama.AppendFormat("<de_telefono>{0}</de_telefono>{1}", EscaparXml((telefono3.Telefono != null) ? telefono3.Telefono : string.Empty), Environment.NewLine);
                        trama.AppendFormat("<co_secuencial>{0}</co_secuencial>{1}", ((telefono3.Secuencial.HasValue) ? telefono3.Secuencial.ToString() : string.Empty), Environment.NewLine);
                        trama.AppendFormat("<co_area>{0}</co_area>{1}", "506", Environment.NewLine);
                        trama.AppendFormat("</Telefono>{0}", Environment.NewLine);
                    }
                }

                // Both the phone list and the home Direccion are closed whether or not any address
                // or phone was found.
                trama.AppendFormat("</Telefonos>{0}", Environment.NewLine);
                trama.AppendFormat("</Direccion>{0}", Environment.NewLine);

                // The work address is looked up by trimmed type "DC" here, but it is only written
                // when the employment check below passes.
                DireccionCliente dirTrabajo = cliente.DireccionCliente.Where(x => x.IdTipoDireccion.Trim() == "DC").FirstOrDefault();

                // The employment record with the lowest IdInfoLaboral is used. It controls both
                // the work Direccion and the whole FuentesIngreso section, so a client with no
                // employment record gets neither.
                InformacionLaboralCliente infoLaboral = cliente.InformacionLaboralCliente.OrderBy(x => x.IdInfoLaboral).FirstOrDefault();
                if (infoLaboral != null)
                {

                    // The work Direccion appears only when the employment record has an income
                    // source. If no "DC" address exists, that Direccion still opens and holds just
                    // its Telefonos list.
                    if (infoLaboral.IdFuenteIngreso != null)
                    {

                        trama.AppendFormat("<Direccion>{0}", Environment.NewLine);
                        if (dirTrabajo != null)
                        {
                            trama.AppendFormat("<co_direccion>{0}</co_direccion>{1}", ((dirTrabajo.Secuencial.HasValue) ? dirTrabajo.Secuencial.ToString() : string.Empty), Environment.NewLine);
                            trama.AppendFormat("<co_pais>{0}</co_pais>{1}", "41", Environment.NewLine);
                            trama.AppendFormat("<co_provincia>{0}</co_provincia>{1}", ((dirTrabajo.IdProvincia.HasValue) ? dirTrabajo.IdProvincia.ToString() : string.Empty), Environment.NewLine);
                            trama.AppendFormat("<co_canton>{0}</co_canton>{1}", ((dirTrabajo.IdCanton.HasValue) ? dirTrabajo.IdCanton.ToString() : string.Empty), Environment.NewLine);
                            trama.AppendFormat("<co_distrito>{0}</co_distrito>{1}", ((dirTrabajo.IdDistrito.HasValue) ? dirTrabajo.IdDistrito.ToString() : string.Empty), Environment.NewLine);
                            trama.AppendFormat("<co_tipo_domicilio>{0}</co_tipo_domicilio>{1}", "C", Environment.NewLine);
                            trama.AppendFormat("<de_calle>{0}</de_calle>{1}", string.Empty, Environment.NewLine);
                            trama.AppendFormat("<de_vivienda>{0}</de_vivienda>{1}", string.Empty, Environment.NewLine);
                            trama.AppendFormat("<de_edificio>{0}</de_edificio>{1}", string.Empty, Environment.NewLine);
                            trama.AppendFormat("<co_tipo_direccion>{0}</co_tipo_direccion>{1}", "DC", Environment.NewLine);
                            // Unlike the home address, the work address always sends co_alquilada
                            // as "N".
                            trama.AppendFormat("<co_alquilada>{0}</co_alquilada>{1}", "N", Environment.NewLine);
                            trama.AppendFormat("<mo_alquiler>{0}</mo_alquiler>{1}", "0.00", Environment.NewLine);
                            trama.AppendFormat("<co_verificado>{0}</co_verificado>{1}", "N", Environment.NewLine);
                            trama.AppendFormat("<de_direccion_exacta>{0}</de_direccion_exacta>{1}", EscaparXml((dirTrabajo.DirExacta != null) ? dirTrabajo.DirExacta.ToUpper() : string.Empty), Environment.NewLine);
                        }
                        //Anexamos Telefonos.
                        trama.AppendFormat("<Telefonos>{0}", Environment.NewLine);

                        // Work phones map "DC" to co_tipo 2 and "DCF" to co_tipo 7, with the same
                        // first-match, non-empty and 506 area-code rules as the home phones.
                        TelefonoCliente telefono4 = cliente.TelefonoCliente.Where(x => x.IdTipoTelefono.Trim() == "DC").FirstOrDefault();
                        if (telefono4 != null)
                        {
                            if (!string.IsNullOrEmpty(telefono4.Telefono))
                            {
                                trama.AppendFormat("<Telefono>{0}", Environment.NewLine);
                                trama.AppendFormat("<co_tipo>{0}</co_tipo>{1}", "2", Environment.NewLine);
                                trama.AppendFormat("<de_telefono>{0}</de_telefono>{1}", EscaparXml((telefono4.Telefono != null) ? telefono4.Telefono : string.Empty), Environment.NewLine);
                                trama.AppendFormat("<co_secuencial>{0}</co_secuencial>{1}", ((telefono4.Secuencial.HasValue) ? telefono4.Secuencial.ToString() : string.Empty), Environment.NewLine);
                                trama.AppendFormat("<co_area>{0}</co_area>{1}", "506", Environment.NewLine);
                                trama.AppendFormat("</Telefono>{0}", Environment.NewLine);
                            }
                        }

                        TelefonoCliente telefono5 = cliente.TelefonoCliente.Where(x => x.IdTipoTelefono.Trim() == "DCF").FirstOrDefault();
                        if (telefono5 != null)
                        {
                            if (!string.IsNullOrEmpty(telefono5.Telefono))
                            {
                                trama.AppendFormat("<Telefono>{0}", Environment.NewLine);
                                trama.AppendFormat("<co_tipo>{0}</co_tipo>{1}", "7", Environment.NewLine);
                                trama.AppendFormat("<de_telefono>{0}</de_telefono>{1}", EscaparXml((telefono5.Telefono != null) ? telefono5.Telefono : string.Empty), Environment.NewLine);
                                trama.AppendFormat("<co_secuencial>{0}</co_secuencial>{1}", ((telefono5.Secuencial.HasValue) ? telefono5.Secuencial.ToString() : string.Empty), Environment.NewLine);
                                trama.AppendFormat("<co_area>{0}</co_area>{1}", "506", Environment.NewLine);
                                trama.AppendFormat("</Telefono>{0}", Environment.NewLine);
                            }
                        }
                        // Work phones and the work Direccion close inside the income-source check,
                        // matching where they were opened.
                        trama.AppendFormat("</Telefonos>{0}", Environment.NewLine);
                        trama.AppendFormat("</Direccion>{0}", Environment.NewLine);
                    }
                }

                // Closes the list whether it holds one Direccion or two.
                trama.AppendFormat("</Direcciones>{0}", Environment.NewLine);
                #endregion

                #region JsonArmarIngresos
                //No es un true, como dice el api, si no la existencia 1, si no tiene fuente puede ser que diga 0
                if (infoLaboral != null)
                {
                    // At most one FuenteIngreso is sent, built from the employment record chosen
                    // above.
                    trama.AppendFormat("<FuentesIngreso>{0}", Environment.NewLine);

                    trama.AppendFormat("<FuenteIngreso>{0}", Environment.NewLine);
                    // co_empleo comes from the employment record's Secuencial, while co_empresa is
                    // always "0" and the company name goes into de_empresa.
                    trama.AppendFormat("<co_empleo>{0}</co_empleo>{1}", ((infoLaboral.Secuencial.HasValue) ? infoLaboral.Secuencial.ToString() : string.Empty), Environment.NewLine);
                    trama.AppendFormat("<co_empresa>{0}</co_empresa>{1}", "0", Environment.NewLine);
                    trama.AppendFormat("<de_empresa>{0}</de_empresa>{1}", EscaparXml((infoLaboral.NombreEmpresa != null) ? infoLaboral.NombreEmpresa.ToUpper() : string.Empty), Environment.NewLine);
                    trama.AppendFormat("<co_ocupacion>{0}</co_ocupacion>{1}", EscaparXml((infoLaboral.IdPuestoActual != null) ? infoLaboral.IdPuestoActual.ToString() : string.Empty), Environment.NewLine);
                    trama.AppendFormat("<fe_ingreso>{0}</fe_ingreso>{1}", ((infoLaboral.FeIngreso.HasValue) ? infoLaboral.FeIngreso.Value.ToString("MM/dd/yyyy") : string.Empty), Environment.NewLine);
                    // Starting at zero means that if the totals throw, mo_sueldo is sent as 0 and
                    // the currency comparison is 0 > 0, which is false, giving co_moneda "0".
                    decimal salarioDolares = 0, salarioColones = 0, salarioUsuario = 0;
                    try
                    {
                        salarioDolares = TotalIngresosNetosDolares(cliente.InformacionIngresosCliente);
                        salarioColones = TotalIngresosNetosColones(cliente.InformacionIngresosCliente);
                        // Compares incomes by converting dollars with tipocambio and keeps
                        // whichever side is larger, in its own currency. For example, 600000
                        // colones against 1000 dollars at 530 gives 530000, so 600000 is kept.
                        // With 1200 dollars the converted value is 636000, so 1200 is kept. A tie
                        // goes to dollars.
                        salarioUsuario = (salarioColones > (salarioDolares * tipocambio)) ? salarioColones : salarioDolares;
                    }
                    catch (Exception ex)
                    {
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "Error al calcular ingresos del cliente =>" + ex.Message);
                    }
                    // The chosen amount is not converted. It is formatted by AppendFormat using
                    // the current culture, and co_moneda below states which currency it is in.
                    trama.AppendFormat("<mo_sueldo>{0}</mo_sueldo>{1}", salarioUsuario, Environment.NewLine);
                    // TipoEmployment code comes from TipoEmpleo applied to the income source id,
                    // with an empty string passed when that id is null.
                    trama.AppendFormat("<co_tipo_empleo>{0}</co_tipo_empleo>{1}", TipoEmpleo(((infoLaboral.IdFuenteIngreso != null) ? infoLaboral.IdFuenteIngreso : string.Empty)), Environment.NewLine);
                    trama.AppendFormat("<de_ministerio>{0}</de_ministerio>{1}", "", Environment.NewLine);
                    trama.AppendFormat("<nu_planilla>{0}</nu_planilla>{1}", "", Environment.NewLine);
                    trama.AppendFormat("<nu_empleado>{0}</nu_empleado>{1}", "", Environment.NewLine);
                    trama.AppendFormat("<nu_empleado_seguro>{0}</nu_empleado_seguro>{1}", "", Environment.NewLine);
                    trama.AppendFormat("<co_verificado>{0}</co_verificado>{1}", "N", Environment.NewLine);
                    // Repeats the comparison made for salarioUsuario, so the currency code always
                    // agrees with the amount sent. Colones are sent as "20" and dollars as "0",
                    // and because only these two strings are possible, valorMoneda is always set.
                    string monedaSalario = salarioColones > (salarioDolares * tipocambio) ? "Colones" : "Dolares";
                    string valorMoneda = string.Empty;
                    switch (monedaSalario)
                    {
                        case "Colones": valorMoneda = "20"; break;
                        case "Dolares": valorMoneda = "0"; break;
                    }
                    trama.AppendFormat("<co_moneda>{0}</co_moneda>{1}", valorMoneda, Environment.NewLine);
                    trama.AppendFormat("</FuenteIngreso>{0}", Environment.NewLine);
                    trama.AppendFormat("</FuentesIngreso>{0}", Environment.NewLine);
                }
                #endregion

                #region           JsonArmarEmails
                // A single Email element is always written. When both a personal and a work
                // address exist, both sets of co_email, de_email and co_tipo_email fields sit
                // inside that same element.
                trama.AppendFormat("<Emails>{0}", Environment.NewLine);
                trama.AppendFormat("<Email>{0}", Environment.NewLine);

                // Email type 1 is sent as PERSONAL and type 2 as TRABAJO. Only the first email of
                // each type is used.
                EmailCliente email1 = cliente.EmailCliente.Where(x => x.IdTipoEmail == 1).FirstOrDefault();
                if (email1 != null)
                {
                    trama.AppendFormat("<co_email>{0}</co_email>{1}", (email1.Secuencial.HasValue) ? email1.Secuencial.ToString() : string.Empty, Environment.NewLine);
                    // The address is lower-cased before "ñ" is replaced, so an upper-case "Ñ" is
                    // also converted. For example, "PeÑa@x" becomes "pena@x".
                    trama.AppendFormat("<de_email>{0}</de_email>{1}",EscaparXml((email1.Email != null) ? email1.Email.ToLower().Replace("ñ","n") : string.Empty), Environment.NewLine);
                    trama.AppendFormat("<co_tipo_email>{0}</co_tipo_email>{1}", "PERSONAL", Environment.NewLine);
                }

                EmailCliente email2 = cliente.EmailCliente.Where(x => x.IdTipoEmail == 2).FirstOrDefault();
                if (email2 != null)
                {
                    trama.AppendFormat("<co_email>{0}</co_email>{1}", (email2.Secuencial.HasValue) ? email2.Secuencial.ToString() : string.Empty, Environment.NewLine);
                    trama.AppendFormat("<de_email>{0}</de_email>{1}", EscaparXml((email2.Email != null) ? email2.Email.ToLower().Replace("ñ","n") : string.Empty), Environment.NewLine);
                    trama.AppendFormat("<co_tipo_email>{0}</co_tipo_email>{1}", "TRABAJO", Environment.NewLine);
                }

                trama.AppendFormat("</Email>{0}", Environment.NewLine);
                trama.AppendFormat("</Emails>{0}", Environment.NewLine);
                #endregion
                // Closes the applicant section and then the COBIS root, in the reverse order of
                // opening.
                trama.AppendFormat("</DatosSolicitante>{0}", Environment.NewLine);
                trama.AppendFormat("</COBIS>{0}", Environment.NewLine);//Cerrando tag COBIS

            }
            catch (Exception ex)
            {
                // The exception and the partial XML are both logged, and the ERROR enum name is
                // returned in place of the message.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", ex);
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "armarXMLSoliciante =>" + trama.ToString());
                return global::ZENVEFEN.Zenrolix.PrestamoAutos.Json.TipoCodigoRespuesta.ERROR.ToString();
            }
            // Reached only when every section was appended without an exception.
            return trama.ToString();
        }
    }
}
