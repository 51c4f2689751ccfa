/*
 * A string name and value pair for an Ultimus variable.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class UltimusVariable
    {
        public string Nombre { get; set; }
        public string Valor { get; set; }
    }
}
