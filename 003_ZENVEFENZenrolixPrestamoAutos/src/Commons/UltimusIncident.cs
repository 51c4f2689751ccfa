namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    /// <summary>
    /// Identifies one workflow task by incident number, process, step and user.
    /// </summary>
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
