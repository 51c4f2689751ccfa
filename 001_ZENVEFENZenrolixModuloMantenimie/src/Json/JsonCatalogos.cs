namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Json
{
    /// <summary>
    /// A catalogue entry as a code and description pair, as the combos of the credit-programme pages read it.
    /// </summary>
    public class JsonCatalogos
    {
        public string codigo { get; set; }
        public string descripcion { get; set; }
    }
}
