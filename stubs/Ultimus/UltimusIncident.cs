// Stand-in for Ultimus's own UltimusIncident (a task of an incident) of the Ultimus BPM client libraries, which can't be had.
// It lives in Ultimus.Interfaces.UltimusRules: any namespace 003's BaseController imports would clash with
// the project's Commons.UltimusIncident (CS0104).
namespace Ultimus.Interfaces.UltimusRules
{
    public class UltimusIncident
    {
        public int Incident { get; set; }
        public string Process { get; set; }
        public string Step { get; set; }
        public string TaskId { get; set; }
        public string User { get; set; }
        public string UserFullName { get; set; }
        public string JobFunction { get; set; }
        public string UserEmail { get; set; }
        public string Supervisor { get; set; }
        public string SupervisorFullName { get; set; }
        /// <summary>1 active, 2 completed.</summary>
        public int Status { get; set; }
        public int Version { get; set; }
    }
}
