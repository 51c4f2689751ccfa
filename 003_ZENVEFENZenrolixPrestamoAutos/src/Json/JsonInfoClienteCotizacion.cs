namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	/// <summary>
	/// Basic identity and contact data of the client shown on a quote.
	/// </summary>
	public class JsonInfoClienteCotizacion : BaseJsonMetadata
	{
		public int?    TipoIdentificacion { get; set; } //TIPO DE IDENTIFICACIÓN DEL CLIENTE
		public string  Identificacion { get; set; } //NO. DE IDENTIFICACIÓN DEL CLIENTE
		public string  PrimerNombre { get; set; } //PRIMER NOMBRE DEL CLIENTE
		public string  SegundoNombre { get; set; } //SEGUNDO NOMBRE DEL CLIENTE
		public string  PrimerApellido { get; set; } //PRIMER APELLIDO DEL CLIENTE
		public string  SegundoApellido { get; set; }//SEGUNDO APELLIDO DEL CLIENTE
		public string  Email { get; set; } //EMAIL DEL CLIENTE
	}
}
