/*
 * Generates a PDF of an application form for one loan application. It loads the application, its
 * type-1 applicant, the client with profession, nationality and marital status, and the newest
 * email, address and phones for the client. It also loads the guarantee and the quote. These
 * become named template fields that are sent to a WCF document service. Every outcome comes back
 * in a JsonDocumentoResponse: ADVERTENCIA with a message when a required record is missing,
 * EXITOSO with the URL and physical path on success, or ERROR with the exception message after
 * logging.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Ultimus.Utilitarios;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos;
using System.ServiceModel;
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class DocumentosAPIController : ApiController
    {
		/// <summary>
		/// GET endpoint. Exceptions raised while building or generating the document are caught
		/// below and reported through CodigoRespuesta rather than as HTTP errors.
		/// </summary>
		[HttpGet]
        public JsonDocumentoResponse ImprimirSolicitudINS(int IdSolicitud)
        {

            // This one response object is returned on every path. Each early return fills only
            // CodigoRespuesta and DescripcionRespuesta, leaving url and path unset.
            JsonDocumentoResponse jsonDocumentoResponse = new JsonDocumentoResponse();

            try
            {
                // One context serves every query. Related entities are pulled in with Include so
                // their Descripcion values are already loaded when the fields are built.
                using (PrendarioContext prendarioContext = new PrendarioContext())
                {
                    Solicitud sol = (from q in prendarioContext.Solicitud 
                                   where q.IdSolicitud==IdSolicitud
                                   select q).FirstOrDefault<Solicitud>();
                    if(sol==null){
                        jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumentoResponse.DescripcionRespuesta = "IdSolicitud no existe";
                        return jsonDocumentoResponse;
                    }
                    // Only applicant rows with IdTipoSolicitante 1 qualify. With several matches,
                    // FirstOrDefault takes whichever the database returns first, since there is no
                    // ordering.
                    Solicitante solic = (from q in prendarioContext.Solicitante 
                                     where q.IdSolicitud==sol.IdSolicitud && q.IdTipoSolicitante==1
                                     select q).FirstOrDefault<Solicitante>();
                     if(solic==null){
                        jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumentoResponse.DescripcionRespuesta = "Solicitante no existe";
                        return jsonDocumentoResponse;
                    }
                    // The three Include calls load Profesion, Nacionalidad and EstadoCivil in the
                    // same query, which the siOcupacion, siNacionalidad and siEsOtroDesc fields
                    // read later.
                    Cliente cli = (from q in prendarioContext.Cliente.Include("Profesion").Include("Nacionalidad").Include("EstadoCivil")
                                     where q.IdCliente==solic.IdCliente 
                                     select q).FirstOrDefault<Cliente>();
                     if(cli==null){
                        jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumentoResponse.DescripcionRespuesta = "Cliente no existe";
                        return jsonDocumentoResponse;
                    }
                    // Sorting by IdEmail descending picks the newest type-1 email. For example,
                    // ids 3 and 7 yield 7.
                    EmailCliente email=(from t in prendarioContext.EmailCliente
                                        where t.IdCliente==cli.IdCliente && t.IdTipoEmail==1
                                        orderby t.IdEmail descending
                                        select t).FirstOrDefault<EmailCliente>();
                    if(email==null){
                        jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumentoResponse.DescripcionRespuesta = "EmailCliente no existe";
                        return jsonDocumentoResponse;
                    }
                    // Takes the "DM" address with the highest IdDireccion, eagerly loading
                    // Provincia and Distrito. The canton is fetched by its own query next.
                    DireccionCliente residencia=(from t in prendarioContext.DireccionCliente.Include("Provincia").Include("Distrito")
                                                where t.IdCliente==cli.IdCliente && t.IdTipoDireccion=="DM"
                                                orderby t.IdDireccion descending
                                                select t).FirstOrDefault<DireccionCliente>();
                    if(residencia==null){
                        jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();
                        jsonDocumentoResponse.DescripcionRespuesta = "DireccionCliente no existe";
                        return jsonDocumentoResponse;
                    }
                    // This can be null, in which case siCanton is left empty instead of failing.
                    Canton canton=(from t in prendarioContext.Canton
                                                where t.IdCanton==residencia.IdCanton
                                                select t).FirstOrDefault<Canton>();
                    // This and the three queries below each take the newest phone of one type
                    // code. Any of them may be null, which produces an empty field.
                    TelefonoCliente domicilio=(from t in prendarioContext.TelefonoCliente
                                                where t.IdCliente==cli.IdCliente && t.IdTipoTelefono=="DM"
                                                orderby t.IdTelefono descending
                                                select t).FirstOrDefault<TelefonoCliente>();
                    TelefonoCliente movil=(from t in prendarioContext.TelefonoCliente
                                                where t.IdCliente==cli.IdCliente && t.IdTipoTelefono=="DMM"
                                                orderby t.IdTelefono descending
                                                select t).FirstOrDefault<TelefonoCliente>();                     
                    TelefonoCliente fax=(from t in prendarioContext.TelefonoCliente
                                                where t.IdCliente==cli.IdCliente && t.IdTipoTelefono=="DMF"
                                                orderby t.IdTelefono descending
                                                select t).FirstOrDefault<TelefonoCliente>();
                    TelefonoCliente trabajo=(from t in prendarioContext.TelefonoCliente
                                                where t.IdCliente==cli.IdCliente && t.IdTipoTelefono=="DC"
                                                orderby t.IdTelefono descending
                                                select t).FirstOrDefault<TelefonoCliente>();
                    // The guarantee is the first row for the application. Placa, Color, Capacidad
                    // and Cilindrada are read from it directly.
                    Garantia garantia=(from t in prendarioContext.Garantia
                                       where t.IdSolicitud==IdSolicitud
                                       select t).FirstOrDefault<Garantia>();
                    // First throws InvalidOperationException when no row matches, and the catch
                    // turns that into an ERROR response. The quote's year, make and style are
                    // loaded for the vehicle fields.
                    Cotizacion COT = prendarioContext.Solicitud.Include("Cotizacion").Include("Cotizacion.AnnoVehiculo").Include("Cotizacion.MarcaVehiculo").Include("Cotizacion.EstiloVehiculo")
                        .Where(t => t.IdSolicitud == IdSolicitud).First().Cotizacion;
                    // The WCF client is disposed when the block ends, after the single
                    // GenerarDocumento call.
                    using (WCFDocumentosClient client=new WCFDocumentosClient())
                    {
                        // The request asks for PDF output. The connection string, Fuente and
                        // Filtro are null, so the values this method supplies travel only in
                        // CamposAdicionales.
                        Entrada entrada=new Entrada();
                        entrada.TipoDb=TipoDB.SQLServer;
                        entrada.Formato=FormatoSalida.pdf;
                        entrada.ConnectionString=null;
                        DocumentoDB doc=new DocumentoDB();
                        // The template path joins the folder returned by
                        // getRutaPlantillasDocumentos with a fixed file name, using a backslash
                        // separator.
                        doc.Ruta=this.getRutaPlantillasDocumentos()+"\\SolicitudIns.dot";
                        doc.NumeroCopias=1;
                        doc.Fuente=null;
                        doc.Filtro=null;
                        doc.CamposAdicionales=new List<Campo>();
						doc.CamposAdicionales.Add(new Campo(){Nombre="siPrimerApellido",Valor=cli.PrimerApellido});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siSegundoApellido",Valor=cli.SegundoApellido});
						// Each non-empty given name is prefixed with a space, so the value starts
						// with one. For example, "Ana" and "María" give " Ana María", and two
						// empty names give "".
						doc.CamposAdicionales.Add(new Campo(){Nombre="siNombre",Valor=(String.IsNullOrEmpty(cli.PrimerNombre) ? "" : (" " + cli.PrimerNombre)) + (String.IsNullOrEmpty(cli.SegundoNombre) ? "" : (" " + cli.SegundoNombre))});
						// Same rule with the surnames appended. For example, "Ana", "", "Mora",
						// "Solís" gives " Ana Mora Solís".
						doc.CamposAdicionales.Add(new Campo(){Nombre="siRazonSocial",Valor=(String.IsNullOrEmpty(cli.PrimerNombre) ? "" : (" " + cli.PrimerNombre)) + (String.IsNullOrEmpty(cli.SegundoNombre) ? "" : (" " + cli.SegundoNombre)) + (String.IsNullOrEmpty(cli.PrimerApellido) ? "" : (" " + cli.PrimerApellido)) + (String.IsNullOrEmpty(cli.SegundoApellido) ? "" : (" " + cli.SegundoApellido))});
						// The identification checkboxes are each "X" when IdTipoIdentificacion
						// falls in that box's set. Type 3 marks only siIdResid, and a null type
						// marks none. siIdPermiso, siIdInstit and siIdGobierno are always blank.
						doc.CamposAdicionales.Add(new Campo(){Nombre="siIdPermiso", Valor = ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siIdPasaporte", Valor = cli.IdTipoIdentificacion == 8 ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siIdInstit", Valor = ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siIdFisica", Valor = cli.IdTipoIdentificacion == 1 ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siIdJurid", Valor = new int?[]{ 9, 10 }.Contains(cli.IdTipoIdentificacion) ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siIdResid", Valor = new int?[]{ 2, 3, 4, 5, 6, 7, 11 }.Contains(cli.IdTipoIdentificacion) ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siIdGobierno", Valor = ""});
						// Codes S, C, D and V each mark one box. siEsSepar and siEsCelibe are
						// always blank.
						doc.CamposAdicionales.Add(new Campo(){Nombre="siEsSoltero", Valor = cli.IdEstadoCivil == "S" ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siEsCasado", Valor = cli.IdEstadoCivil == "C" ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siEsDivorc", Valor = cli.IdEstadoCivil == "D" ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siEsSepar", Valor = ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siEsViudo", Valor = cli.IdEstadoCivil == "V" ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siEsCelibe", Valor = ""});
						// Any other code, including null, marks SiEsOtro. For example, code "U"
						// gives SiEsOtro "X" and siEsOtroDesc set to the loaded EstadoCivil
						// description, or "" when none was loaded.
						doc.CamposAdicionales.Add(new Campo(){Nombre="SiEsOtro", Valor = !new string[]{ "S", "C", "D", "V" }.Contains(cli.IdEstadoCivil) ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siEsOtroDesc", Valor = new string[]{ "S", "C", "D", "V" }.Contains(cli.IdEstadoCivil) || cli.EstadoCivil == null ? "" : cli.EstadoCivil.Descripcion});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siNumId", Valor = cli.Identificacion});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siOcupacion", Valor = cli.Profesion == null ? "" : cli.Profesion.Descripcion});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siNacionalidad", Valor = cli.Nacionalidad == null ? "" : cli.Nacionalidad.Descripcion});
						// Only "F" and "M" mark a box. Any other gender code leaves both blank.
						doc.CamposAdicionales.Add(new Campo(){Nombre="siSexFem", Valor = cli.IdGenero == "F" ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="SiSexMasc", Valor = cli.IdGenero == "M" ? "X" : ""});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siEmail", Valor = (email == null ? "" : email.Email)});
						// The province, district, exact address and postal box all come from the
						// same residence row chosen above.
						doc.CamposAdicionales.Add(new Campo(){Nombre="siProvincia", Valor = (residencia == null || residencia.Provincia == null ? "" : residencia.Provincia.Descripcion)});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siCanton", Valor = (canton == null ? "" : canton.Descripcion)});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siDistrito", Valor = (residencia == null || residencia.Distrito == null ? "" : residencia.Distrito.Descripcion)});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siDireccion", Valor = (residencia == null ? "" : residencia.DirExacta)});				    
						doc.CamposAdicionales.Add(new Campo(){Nombre="siFax", Valor = (fax == null ? "" : fax.Telefono)});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siApartado", Valor = (residencia == null ? "" : residencia.ApartadoPostal)});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siTelOficina", Valor = (trabajo == null ? "" : trabajo.Telefono)});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siTelDomicilio", Valor = (domicilio == null ? "" : domicilio.Telefono)});
						doc.CamposAdicionales.Add(new Campo(){Nombre="siTelCelular", Valor = (movil  == null ? "" : movil.Telefono)});
						// This field is always "X", independent of any data.
						doc.CamposAdicionales.Add(new Campo(){Nombre="siElMismo", Valor ="X"});
						doc.CamposAdicionales.Add(new Campo(){ Nombre = "siPlaca", Valor = garantia.Placa });
						doc.CamposAdicionales.Add(new Campo(){ Nombre = "siAnioAuto", Valor = COT.AnnoVehiculo == null ? "" : COT.AnnoVehiculo.Descripcion });
						doc.CamposAdicionales.Add(new Campo(){ Nombre = "siMarca", Valor = COT.MarcaVehiculo == null ? "" : COT.MarcaVehiculo.Descripcion });
						doc.CamposAdicionales.Add(new Campo(){ Nombre = "siModelo", Valor = COT.EstiloVehiculo == null ? "" : COT.EstiloVehiculo.Descripcion });
						doc.CamposAdicionales.Add(new Campo(){ Nombre = "siColor", Valor = garantia.Color });
						// Capacidad and Cilindrada are nullable. Each is empty when unset,
						// otherwise its ToString output.
						doc.CamposAdicionales.Add(new Campo(){ Nombre = "siCapacidad", Valor = (garantia.Capacidad.HasValue ? garantia.Capacidad.ToString() : "") });
						doc.CamposAdicionales.Add(new Campo(){ Nombre = "siCilindros", Valor = (garantia.Cilindrada.HasValue ? garantia.Cilindrada.ToString() : "") });
						// No signatures, images or tables are sent. TablasAdicionales is an empty
						// list rather than null.
						doc.Firmas=null;
                        doc.Imagenes=null;
                        doc.Tablas=null;
                        doc.TablasAdicionales=new List<Tabla>();
                        // Exactly one template is added, so the service is asked for one document.
                        entrada.Plantillas=new List<DocumentoDB>();
                        entrada.Plantillas.Add(doc);
                        ResultadoGeneracion salida=client.GenerarDocumento(entrada);
                        // On success, RutaVirtual becomes the client-facing url and RutaFisica the
                        // server path.
                        if(salida.Resultado){
                            jsonDocumentoResponse.url=salida.RutaVirtual;
                            jsonDocumentoResponse.path=salida.RutaFisica;
                            jsonDocumentoResponse.CodigoRespuesta=TipoCodigoRespuesta.EXITOSO.ToString();
                        }else{
                            // A service-reported failure is rethrown so the catch below records
                            // salida.Error as DescripcionRespuesta with code ERROR.
                            throw new Exception(salida.Error);
                        }                  
                    }
               }


            } catch (Exception e) {
                // The response carries only the outermost exception's message. The inner
                // exceptions appear only in the log.
                jsonDocumentoResponse.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                jsonDocumentoResponse.DescripcionRespuesta = e.Message;
                // Logs each inner exception from outermost to innermost, then the outer stack
                // trace, then the outer exception itself, all under one source name.
                for (Exception ex = e.InnerException; ex != null; ex = ex.InnerException) {
                    log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", ex);
                }
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", e.StackTrace);
                log.EscribirArchivo("PrestamoAutos.DocumentosAPIController", e);
            }
            // Reached after success or after the catch. The early ADVERTENCIA returns exit before
            // this point.
            return jsonDocumentoResponse;

        }
    }
}
