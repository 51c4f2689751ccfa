/*
 * Keeps an Ultimus task's identifying data: the incident number, process, step and task ID, the
 * assigned user and supervisor, and the status and version. An implicit conversion builds it from
 * the Ultimus.Interfaces type, so that object can be assigned directly.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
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
        public int Status { get; set; }
        public int Version { get; set; }

        /// <summary>
        /// The task as Ultimus returns it (UltimusManager.GetTask), so that BaseController.Tarea
        /// can take it.
        /// </summary>
        public static implicit operator UltimusIncident(Ultimus.Interfaces.UltimusRules.UltimusIncident t)
        {
            // A null source gives null rather than an empty object, so callers that rely on the
            // implicit conversion must still check for null.
            if (t == null) return null;
            // Each of the twelve properties is assigned here one by one. A property added to the
            // class but not to this initializer stays at its default value of null or 0.
            return new UltimusIncident
            {
                Incident = t.Incident,
                Process = t.Process,
                Step = t.Step,
                TaskId = t.TaskId,
                User = t.User,
                UserFullName = t.UserFullName,
                JobFunction = t.JobFunction,
                UserEmail = t.UserEmail,
                Supervisor = t.Supervisor,
                SupervisorFullName = t.SupervisorFullName,
                Status = t.Status,
                Version = t.Version
            };
        }
    }
}
