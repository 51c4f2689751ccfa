namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    /// <summary>
    /// Gestiona el acceso de los perfiles a los menus solicitados desde Security Access
    /// </summary>
    public class MenuEntity
    {
        public string Formulario { get; set; }
        public string Etiqueta { get; set; }
        /// <summary>
        /// Integer position of the entry alongside its form and label.
        /// </summary>
        public int Orden { get; set; }
    }
}
