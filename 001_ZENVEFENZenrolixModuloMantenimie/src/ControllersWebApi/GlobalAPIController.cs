/*
 * Exposes two endpoints that delegate to helper managers. One returns the control settings for a
 * form and filter key. The other checks a user's credentials and, when they pass, fetches the
 * user's signature path. Authentication exceptions are caught and returned inside the result
 * object.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons;
using Ultimus.Interfaces;
using Ultimus.Interfaces.UltimusForm;
namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.ControllersWebApi
{
	public class GlobalAPIController : ApiController
    {  

        [HttpGet]
        public FormSettingsJSON GetControlsSettings(String keyfiltro, String keyformulario)
        {
             // The manager takes keyformulario first and keyfiltro second, the reverse of this
             // action's parameter order.
             return new MenuManager().GetControlsSetting(keyformulario, keyfiltro);
        }


        [HttpPost]
        public AutenticacionUltimus UserAutenticate([FromBody] CredencialesUsuario request)
        {

            AutenticacionUltimus resultado = new AutenticacionUltimus();
            try
            {
                String rutaFirma = String.Empty;
                resultado.Autenticado = new UltimusManager().Autenticate(request.Usuario, request.Contrasena);
                // GetSignature runs only after a successful authentication and is passed an empty
                // string. Otherwise RutaFirma keeps its default.
                if (resultado.Autenticado)
                    resultado.RutaFirma = new UltimusManager().GetSignature(request.Usuario, rutaFirma);

            }
            catch (Exception e)
            {
                resultado.ResultadoTransaccion.Resultado = false;
                // e.ToString() includes the exception type, message and stack trace, and it
                // travels back in the response.
                resultado.ResultadoTransaccion.Error = e.ToString();
            }
            return resultado;
        }
 
	}
}
