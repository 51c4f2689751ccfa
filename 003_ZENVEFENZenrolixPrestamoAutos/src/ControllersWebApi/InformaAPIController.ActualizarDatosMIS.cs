/*
 * Registers or refreshes one applicant of a loan application in the MIS customer service and
 * copies the codes that service assigns back into the local client record. ActualizarDatosMIS
 * loads the application through Consulta and picks the applicant whose type matches TipoCliente.
 * If that applicant already has an Ente code, it returns success without calling the service.
 * Otherwise it builds a request XML, sends it through ActualizaClienteClient and reads the
 * Resultado node of the reply. The customer code and the sequence numbers of addresses, phones,
 * employment and emails are then written to the matching local objects and saved with the
 * Actualiza* helpers.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using ZENVEFEN.Zenrolix.PrestamoAutos;
using Ultimus.Utilitarios;
using Ultimus.Interfaces;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente;
using System.Xml;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;


namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class InformaAPIController : ApiController
    {
        public BaseJsonMetadata ActualizarDatosMIS(int NoSolicitud, int TipoCliente, decimal TipoCambio, int Incident,
            string UserID)
        {
            XmlDocument XMLSolicitud = null;
            XmlDocument xmlNewDocument = null;
            XmlNode nodoRes = null;
            String DescErrorXML = null;

            // Starts with no code or description set; each exit path below fills it as success,
            // warning or error before returning.
            BaseJsonMetadata result = new BaseJsonMetadata();
            String requestXML = string.Empty;
            String password = "<password>";
            ActualizaDatosMISResponse actualizaDatosMISResponse = null;

            try
            {
                 // Numbered trace markers follow the method's progress, with TipoCliente appended
                 // to the step number, so TipoCliente 2 writes "12" here and "52" after the
                 // applicant loop.
                 log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "1"+ TipoCliente.ToString());
                XMLSolicitud = new XmlDocument();
                xmlNewDocument = new XmlDocument();
                // Consulta returns the full application with all its applicants; any exception
                // from it is caught below and reported as ERROR.
                JsonCrearOperacion consulta = Consulta(NoSolicitud, TipoCliente);

                // Stays an empty Cliente when no applicant matches TipoCliente, so TipoCliente is
                // null on it and the early return below is skipped.
                Cliente cliente = new Cliente();
                 log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "2"+ TipoCliente.ToString());
                // Every applicant is checked with no break, so if two share the requested type,
                // the last one is the one used.
                foreach (var solicitante in consulta.Solicitud.Solicitante)
                {
                     log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "3"+ TipoCliente.ToString());
                    if (solicitante.IdTipoSolicitante == TipoCliente)
                    {
                        cliente = solicitante.Cliente;
                         log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "4"+ TipoCliente.ToString());
                    }
                }
                 log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "5"+ TipoCliente.ToString());

                // An applicant that already carries a non-blank Ente is taken to already exist in
                // MIS, so the service is not called and EXITOSO is returned as is.
                if (!string.IsNullOrEmpty(cliente.TipoCliente))
                {
                     log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "6"+ TipoCliente.ToString());

                    if (!string.IsNullOrWhiteSpace(cliente.Ente))
                    {
                        result.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();
                        return result;
                    }
                }
                 log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "7"+ TipoCliente.ToString());
                // The request is built from the same consulta that was loaded above, so the
                // service sees the application data as it was read at the start of this call.
                requestXML = armarXMLSoliciante(NoSolicitud, TipoCliente, TipoCambio, Incident, consulta);
                   // Step 8 writes the whole request XML to the log instead of the client type.
                   log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "8"+ requestXML);
                // Parsing the built string here makes a malformed request fail before the remote
                // call, with the parse exception going to the catch block.
                XMLSolicitud.LoadXml(requestXML);
                // The using block disposes the service client on every exit path, including the
                // early returns inside it.
                using (var service = new ActualizaClienteClient())
                {
                    // The user ID from the caller and the fixed password are passed as
                    // credentials, together with the request serialized back to a string.
                    actualizaDatosMISResponse = service.ActualizarDatosMIS(UserID, password, XMLSolicitud.OuterXml);
                    if (actualizaDatosMISResponse.resultado != null)
                    {                                         
                        // errCode is only read when resultado is present; "99" is turned into an
                        // exception, so its errMessage comes back through the catch block as an
                        // ERROR description.
                        if (actualizaDatosMISResponse.errCode == "99") //Error Técnico
                        {
                             throw new Exception(actualizaDatosMISResponse.errMessage);
                        }

                        xmlNewDocument.LoadXml(actualizaDatosMISResponse.resultado);
                        // The leading // makes this match the first Resultado element at any depth
                        // in the reply, not only a direct child of the root.
                        nodoRes = xmlNewDocument.DocumentElement.SelectSingleNode("//Resultado");

                        // An Error child inside Resultado is a business rejection: its text
                        // becomes the description and nothing local is updated.
                        if (nodoRes.SelectSingleNode("Error") != null)
                        {
                            DescErrorXML = nodoRes.SelectSingleNode("Error").InnerText;
                            result.DescripcionRespuesta = DescErrorXML;
                            result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                            return result;
                        }

                       

                        //Actualiza Código Ente
                        var coEnte = nodoRes.SelectSingleNode("Solicitante/co_ente").InnerText;
                        // Only the presence of cliente_existe is tested, not its content, so even
                        // an empty element marks the client as already existing.
                        int esClienteExistente = 0;
                        if (nodoRes.SelectSingleNode("Solicitante/cliente_existe") != null)
                            esClienteExistente = 1;

                        // The warning applies only to a local "Nuevo" client with an exactly empty
                        // Ente that MIS did not report as existing; a null Ente does not match "".
                        // The SUGEF roster texts are joined with ". ", giving for example "A. B".
                        // The final status below is still set to EXITOSO, but this description
                        // stays on the result.
                        if (cliente.TipoCliente == "Nuevo" && cliente.Ente == "" && esClienteExistente == 0)
                        {
                            String padronSugef = nodoRes.SelectSingleNode("Solicitante/ExistePadronSUGEF").InnerText;
                            string coincide = nodoRes.SelectSingleNode("Solicitante/NombreCoincidePadronSUGEF").InnerText;
                            result.DescripcionRespuesta = padronSugef + ". " + coincide;
                            result.CodigoRespuesta = TipoCodigoRespuesta.ADVERTENCIA.ToString();

                        }
                        // The Ente is assigned only after the check above, because that check
                        // depends on the Ente the client had before the call.
                        cliente.Ente = coEnte;
                        ActualizarDatosCliente(cliente);

                        //Actualiza Dirección
                        var nodoDirec = nodoRes.SelectSingleNode("Solicitante/Direcciones");
                        if (nodoDirec != null)
                        {
                            // Each child of Direcciones must contain co_direccion and
                            // co_tipo_direccion; if either is missing, reading InnerText throws
                            // and the whole call ends as ERROR.
                            for (int i = 0; i < nodoDirec.ChildNodes.Count; i++)
                            {
                                XmlNode itDirec = nodoDirec.ChildNodes.Item(i);
                                var coSecuencialDireccion = itDirec.SelectSingleNode("co_direccion").InnerText;
                                var coTipoDireccion = itDirec.SelectSingleNode("co_tipo_direccion").InnerText;

                                // A DM address from MIS updates the first local address whose
                                // trimmed type is "DM"; address types other than DM and DC are
                                // ignored.
                                if (coTipoDireccion == "DM")
                                {
                                    DireccionCliente direccionCliente = cliente.DireccionCliente.Where(x=>x.IdTipoDireccion.Trim()=="DM").FirstOrDefault();
                                    if (direccionCliente != null)
                                    {
                                        // An empty code is stored as 0 and "15" becomes 15; text
                                        // that is not a number throws a FormatException that ends
                                        // in the catch block.
                                        direccionCliente.Secuencial = Convert.ToInt32(coSecuencialDireccion != "" ? coSecuencialDireccion : "0");
                                        ActualizaDireccion(direccionCliente);
                                    }
                                    //Actualiza Telefono
                                    var nodoTelefono = itDirec.SelectSingleNode("Telefonos");
                                    if (nodoTelefono != null)
                                    {
                                        // Under a DM address, phone type 1 updates the local "DM"
                                        // phone, 5 the "DMF" phone and 4 the "DMM" phone; other
                                        // types are skipped. Repeated entries of one type update
                                        // the same local phone again, so the last sequence number
                                        // wins.
                                        for (int j = 0; j < nodoTelefono.ChildNodes.Count; j++)
                                        {
                                            XmlNode itTelefono = nodoTelefono.ChildNodes.Item(j);
                                            var coTipo = itTelefono.SelectSingleNode("co_tipo").InnerText;
                                            var coSecuencialTelefono = itTelefono.SelectSingleNode("co_secuencial").InnerText;
                                            if (coTipo == "1")
                                            {
                                                TelefonoCliente telefonoCliente = cliente.TelefonoCliente.Where(x=>x.IdTipoTelefono.Trim()=="DM").FirstOrDefault();
                                                if (telefonoCliente != null)
                                                {
                                                    telefonoCliente.Secuencial = Convert.ToInt32(coSecuencialTelefono != "" ? coSecuencialTelefono : "0");
                                                    AtualizarTelefonos(telefonoCliente);
                                                }
                                            }
                                            if (coTipo == "5")
                                            {
                                                TelefonoCliente telefonoCliente = cliente.TelefonoCliente.Where(x => x.IdTipoTelefono.Trim() == "DMF").FirstOrDefault();
                                                if (telefonoCliente != null)
                                                {
                                                    telefonoCliente.Secuencial = Convert.ToInt32(coSecuencialTelefono != "" ? coSecuencialTelefono : "0");
                                                    AtualizarTelefonos(telefonoCliente);
                                                }
                                            }
                                            if (coTipo == "4")
                                            {
                                                TelefonoCliente telefonoCliente = cliente.TelefonoCliente.Where(x => x.IdTipoTelefono.Trim() == "DMM").FirstOrDefault();
                                                if (telefonoCliente != null)
                                                {
                                                    telefonoCliente.Secuencial = Convert.ToInt32(coSecuencialTelefono != "" ? coSecuencialTelefono : "0");
                                                    AtualizarTelefonos(telefonoCliente);
                                                }
                                            }
                                        }
                                    }
                                }

                                // A DC address follows the same steps as DM, matching the first
                                // local address whose trimmed type is "DC".
                                if (coTipoDireccion == "DC")
                                {
                                    DireccionCliente direccionCliente =cliente.DireccionCliente.Where(x=>x.IdTipoDireccion.Trim()=="DC").FirstOrDefault();
                                    if (direccionCliente != null)
                                    {
                                        direccionCliente.Secuencial =Convert.ToInt32( coSecuencialDireccion != "" ? coSecuencialDireccion : "0" );
                                        ActualizaDireccion(direccionCliente);
                                    }

                                    var nodoTelefono = itDirec.SelectSingleNode("Telefonos");
                                    if (nodoTelefono != null)
                                    {
                                        for (int j = 0; j < nodoTelefono.ChildNodes.Count; j++)
                                        {
                                            XmlNode itTelefono = nodoTelefono.ChildNodes.Item(j);
                                            var coTipo = itTelefono.SelectSingleNode("co_tipo").InnerText;
                                            var coSecuencialTelefono = itTelefono.SelectSingleNode("co_secuencial").InnerText;

                                            // Under a DC address, phone type 2 maps to the local
                                            // "DC" phone and 7 to "DCF"; all other type codes are
                                            // left unchanged.
                                            if (coTipo == "2")
                                            {
                                                TelefonoCliente telefonoCliente = cliente.TelefonoCliente.Where(x => x.IdTipoTelefono.Trim() == "DC").FirstOrDefault();
                                                if (telefonoCliente != null)
                                                {
                                                    telefonoCliente.Secuencial = Convert.ToInt32(coSecuencialTelefono != "" ? coSecuencialTelefono : "0"); 
                                                    AtualizarTelefonos(telefonoCliente);
                                                }
                                            }
                                            else if (coTipo == "7")
                                            {
                                                TelefonoCliente telefonoCliente = cliente.TelefonoCliente.Where(x => x.IdTipoTelefono.Trim() == "DCF").FirstOrDefault();
                                                if (telefonoCliente != null)
                                                {
                                                    telefonoCliente.Secuencial = Convert.ToInt32(coSecuencialTelefono != "" ? coSecuencialTelefono : "0"); 
                                                    AtualizarTelefonos(telefonoCliente);
                                                }
                                            }

                                        }
                                    }

                                }
                            }
                        }

                        //Actualiza Infolaboral
                        var nodoInfolaboral = nodoRes.SelectSingleNode("Solicitante/FuentesIngreso");
                        if (nodoInfolaboral != null)
                        {
                            // Each FuentesIngreso entry is written to the same local record, the
                            // one with the lowest IdInfoLaboral, so with several entries the
                            // record keeps the co_empleo of the last one.
                            for (int i = 0; i < nodoInfolaboral.ChildNodes.Count; i++)
                            {
                                XmlNode itInfolaboral = nodoInfolaboral.ChildNodes.Item(i);
                                var coEmpleo = itInfolaboral.SelectSingleNode("co_empleo").InnerText;

                                // Sorting by IdInfoLaboral makes the chosen record the same on
                                // every run, regardless of list order; an empty list means no
                                // employment update.
                                InformacionLaboralCliente informacionLaboralCliente = cliente.InformacionLaboralCliente.OrderBy(x => x.IdInfoLaboral).FirstOrDefault();
                                if (informacionLaboralCliente != null)
                                {
                                    informacionLaboralCliente.Secuencial = Convert.ToInt32(coEmpleo != "" ? coEmpleo : "0");
                                    ActualizaInfolaboral(informacionLaboralCliente);
                                }
                            }
                        }

                        //Actualiza Email
                        var nodoEmail = nodoRes.SelectSingleNode("Solicitante/Emails");
                        if (nodoEmail != null)
                        {
                            for (int i = 0; i < nodoEmail.ChildNodes.Count; i++)
                            {
                                XmlNode itEmail = nodoEmail.ChildNodes.Item(i);
                                var coEmail = itEmail.SelectSingleNode("co_email").InnerText;
                                var coTipoEmail = itEmail.SelectSingleNode("co_tipo_email").InnerText;
                                // PERSONAL maps to local email type 1 and TRABAJO to type 2, each
                                // to the first matching email; any other tipo_email value is
                                // ignored.
                                if (coTipoEmail == "PERSONAL")
                                {
                                    EmailCliente emailCliente =cliente.EmailCliente.Where(x=> x.IdTipoEmail == 1).FirstOrDefault();
                                    if(emailCliente != null)
                                    {
                                        emailCliente.Secuencial = Convert.ToInt32(coEmail != "" ? coEmail : "0");
                                        ActualizarEmail(emailCliente);
                                    }
                                }
                                if (coTipoEmail == "TRABAJO")
                                {
                                    EmailCliente emailCliente = cliente.EmailCliente.Where(x => x.IdTipoEmail == 2).FirstOrDefault();
                                    if (emailCliente != null)
                                    {
                                        emailCliente.Secuencial = Convert.ToInt32(coEmail != "" ? coEmail : "0");
                                        ActualizarEmail(emailCliente);
                                    }
                                }
                            }
                        }

                        // Set only after every update above has finished; a failure in any of them
                        // leaves earlier saves in place and returns ERROR from the catch block.
                        result.CodigoRespuesta = TipoCodigoRespuesta.EXITOSO.ToString();

                    }
                    else
                    {

                        // A null resultado means the service answered without a usable result; the
                        // same message goes to the log and to the caller.
                        log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", "No fue posible obtener la respuesta del servicio de creación de cliente en MIS");
                        result.DescripcionRespuesta = "No fue posible obtener la respuesta del servicio de creación de cliente en MIS";
                        result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                        return result;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, whether from loading the application, parsing the XML, the
                // service call, missing nodes or the save helpers, is logged in full and reported
                // with only its message.
                log.EscribirArchivo("ZENVEFEN.Zenrolix.PrestamoAutos", e);
                result.CodigoRespuesta = TipoCodigoRespuesta.ERROR.ToString();
                result.DescripcionRespuesta = e.Message;
                return result;
            }
            finally
            {
                // Runs on every return path, including the early ones; it clears local references
                // only and leaves the returned result unchanged.
                XMLSolicitud = null;
                nodoRes = null;
                DescErrorXML = null;
            }
            // Only reached after the successful MIS path, with CodigoRespuesta EXITOSO and
            // possibly the SUGEF warning text as its description.
            return result;
        }
    }
}
