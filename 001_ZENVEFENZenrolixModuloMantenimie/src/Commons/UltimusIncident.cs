namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons
{
    public class UltimusIncident
    {
        public int Incident { get; set; }
        public string Process { get; set; }
        public string Step { get; set; }
        public string TaskId { get; set; }
        public string User { get; set; }
        public string UserFullName { get; set; }
    }
}
