/*
 * Holds client details returned with a response code and description: names and identification,
 * birth and ID expiry dates kept as strings, and model objects for nationality, gender, marital
 * status, province, canton and district.
 */
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonInformacionCliente
	{
		public string CodigoRespuesta { get; set; }
		public string DescripcionRespuesta { get; set; }
		public string Identificacion { get; set; }
		public string PrimerNombre { get; set; }
		public string SegundoNombre { get; set; }
		public string PrimerApellido { get; set; }
		public string SegundoApellido { get; set; }
        public string telefonoCelular;
        public string telefonoResidencial;
		public string LugarNacimiento { get; set; }
		public string FechaNacimiento { get; set; }
		public string FechaExpiracionCedula { get; set; }
        public string Genero { get; set; }
        public string Nacionalidad { get; set; }
		public string Dependientes { get; set; }
		public string EstadoCivil { get; set; }
		public int? NumerosVecesEstadoCivil { get; set; }
        public string direccion;
        /// <summary>
        /// lugarNacimiento differs from LugarNacimiento only in case and holds a Nacionalidad
        /// object rather than a string; nacionalidad, genero and estadoCivil pair with their
        /// capitalised strings the same way.
        /// </summary>
        public Nacionalidad lugarNacimiento { get; set; }
		public Nacionalidad nacionalidad { get; set; }
		public Genero genero { get; set; }
		public EstadoCivil estadoCivil { get; set; }
		public Provincia provincia { get; set; }
		public Canton canton { get; set; }
		public Distrito distrito { get; set; }
    }
}
