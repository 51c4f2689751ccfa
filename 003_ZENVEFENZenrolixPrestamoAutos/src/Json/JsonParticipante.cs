/*
 * Holds one participant of an application. It has a response code, a description and an alert
 * list, then personal data, address, phone and email, housing condition, bank standing and company
 * fields. Address, phones and email each carry a nullable sequence number beside their value.
 */
using System;
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
  public class JsonParticipante
  {
    public JsonParticipante()
    {
      // Creating the list here lets code add alerts without checking for null.
      Alertas = new List<string>();
    }

    public string CodigoRespuesta { get; set; }

    public string DescripcionRespuesta { get; set; }

    public List<string> Alertas { get; set; }
    
    //Datos participante
    public int idSolicitud { get; set; }
    /// <summary>
    /// idSolicitud and idCliente are plain ints, so a missing value reads as 0 rather than null.
    /// </summary>
    public int idCliente { get; set; }
    public int TipoParticipante { get; set; }
    public int TipoPersona { get; set; } //personaFisica - 1; personaJuridica - 2;
    public string primerNombre { get; set; }
    public string segundoNombre { get; set; }
    public string primerApellido { get; set; }
    public string segundoApellido { get; set; }
    public string identificacion { get; set; }
    public int? idTipoIdentificacion { get; set; }
    public DateTime? fechaNacimiento { get; set; }
    /// <summary>
    /// Catalog values come as an id plus display text; idSexo, idEstadoCivil and idProfesion are
    /// strings, while idPaisNacimiento, idNacionalidad and idNivelEducacion are nullable ints.
    /// </summary>
    public int? idPaisNacimiento { get; set; }
    public string paisNacimiento { get; set; }
    public int? idNacionalidad { get; set; }
    public string nacionalidad { get; set; }
    public string idSexo { get; set; }
    public string sexo { get; set; }
    public string idEstadoCivil { get; set; }
    public string estadoCivil { get; set; }
    public string idProfesion { get; set; }
    public string profesion { get; set; }
    public Int16? dependientes { get; set; }
    /// <summary>
    /// Nullable booleans such as residente, tieneAuto and esListaNegra keep three states: true,
    /// false and not given.
    /// </summary>
    public bool? residente { get; set; }
    public int? idNivelEducacion { get; set; }
    public string nivelEducacion { get; set; }
    public DateTime? fechaVencimientoCedula { get; set; }
    public bool? tieneAuto { get; set; }
    public string numeroPlaca { get; set; }

    //Direccion
    public int? secuencialDireccion { get; set; }
    public int? idProvincia { get; set; }
    public string provincia { get; set; }
    public int? idCanton{ get; set; }
    public string canton{ get; set; }
    public int? idDistrito{ get; set; }
    public string distrito{ get; set; }
    public string apartadoPostal{ get; set; }
    public string codigoPostal{ get; set; }
    public string direccionExacta{ get; set; }
    public string numeroCasaApto{ get; set; }
    public string zonaPostal{ get; set; }

    //Correo
    public string telefonoCelular { get; set; }
    /// <summary>
    /// Each contact value pairs with its own sequence number, for example telefonoCelular with
    /// secuencialTelefonoCelular and correoElectronico with secuencialCorreoElectronico.
    /// </summary>
    public int?   secuencialTelefonoCelular { get; set; }
    public string correoElectronico { get; set; }
    public int? secuencialCorreoElectronico { get; set; }

    //Telefono
    public string telefonoResidencial { get; set; }
    public int? secuencialTelefonoResidencial { get; set; }
    public string telefonoFax { get; set; }
    public int? secuencialTelefonoFax { get; set; }

      //Condicion vivienda
    public int? idCondicionVivienda { get; set; }
    public string CondicionVivienda { get; set; }

    //En diseño
    public string ente { get; set; }
    public string estadoConBanco { get; set; }
    public string tipoCliente { get; set; }
    public string calificacion { get; set; }
    public bool? esListaNegra { get; set; }
    public string idDistritoAreaMetro { get; set; }
    public double? totalAcumuladoCompromisosConBanco { get; set; }

    //Persona Juridica
    public string NombreEmpresa { get; set; }
    public decimal? CapitalSocial { get; set; }
    public string ActividadEmpresa { get; set; }
    public DateTime? FechaVencimiento { get; set; }
    public string NombreRepresentanteLegal { get; set; }
    /// <summary>
    /// Here ResultadoEvaluacionCIC is a nullable int, while JsonObtenerDeudasClienteResponse
    /// declares a member of the same name as a string.
    /// </summary>
    public int? ResultadoEvaluacionCIC { get; set; }
      
      //Extras en front
      public bool? EsValidado { get; set; }
      public int? NumerosVecesEstadoCivil { get; set; }

  }
}
