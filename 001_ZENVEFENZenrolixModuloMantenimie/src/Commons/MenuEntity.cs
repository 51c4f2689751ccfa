/*
 * Carries two strings and an integer Orden, with no behavior or JSON attributes of its own.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons
{
    public class MenuEntity
    {
        public string Formulario { get; set; }
        public string Etiqueta { get; set; }
        public int Orden { get; set; }
    }
}
