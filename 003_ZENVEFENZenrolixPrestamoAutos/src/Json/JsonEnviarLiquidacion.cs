/*
 * Reuses every field of JsonEnviarCotizacion under a separate name and adds no members.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonEnviarLiquidacion : JsonEnviarCotizacion 
	{
	}
}
