// Stand-in for Ultimus.Interfaces.UltimusIntegration.UltimusIntegrationClient (the WCF proxy of the Ultimus Integration
// Layer) of the Ultimus BPM client libraries, which can't be had. It is a ClientBase so callers can build it from a
// binding and an address and dispose it, but its two operations do not go over the wire: they work on the stand-in's
// own store (UltimusStore).
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ultimus.Interfaces.UltimusRules;
using Ultimus.StandIn;

namespace Ultimus.Interfaces.UltimusIntegration
{
    [ServiceContract]
    public interface IUltimusIntegration
    {
        [OperationContract]
        bool GetTask(string userId, string taskId, ref UltimusIncident incident, ref string error);

        [OperationContract]
        bool CompleteTaskWithVariables(string userId, string taskId, string memo, string summary, List<NodeVariables> variables, ref int incident, ref string error);
    }

    public class UltimusIntegrationClient : ClientBase<IUltimusIntegration>
    {
        // The binding given is not used: nothing goes over the wire, and under Mono closing a client built on a
        // WSHttpBinding (as GlobalAPI.Enviar builds it) leaves an ambient System.Transactions transaction on the thread,
        // which the caller's later database writes would enlist in and lose.
        public UltimusIntegrationClient(Binding binding, EndpointAddress remoteAddress)
            : base(new BasicHttpBinding(), remoteAddress)
        {
        }

        /// <summary>The active task <paramref name="taskId"/> of <paramref name="userId"/>; false, with the reason in <paramref name="error"/>, if there is none.</summary>
        public bool GetTask(string userId, string taskId, ref UltimusIncident incident, ref string error)
        {
            UltimusIncident task = UltimusStore.Use(UltimusStore.Folder, false, data => UltimusStore.Find(data, userId, taskId));
            if (task == null || task.Status != UltimusStore.Active)
            {
                error = string.Format("Task {0} of {1} is not an active task", taskId, userId);
                return false;
            }
            incident = task;
            return true;
        }

        /// <summary>
        /// Completes the active task <paramref name="taskId"/>. A task of incident 0 (the first of an incident) gets the
        /// incident a number. The next stage is the value of the variable "TaskData.Global.Etapa": unless it is empty or
        /// the end stage ("FIN"), a new active task of the same incident and user is opened there.
        /// The incident's number comes back in <paramref name="incident"/>.
        /// </summary>
        public bool CompleteTaskWithVariables(string userId, string taskId, string memo, string summary, List<NodeVariables> variables, ref int incident, ref string error)
        {
            NodeVariables stage = (variables ?? new List<NodeVariables>()).FirstOrDefault(v => v.NodeName == "TaskData.Global.Etapa");
            string next = stage == null ? null : stage.NodeValue;

            int number = UltimusStore.Use(UltimusStore.Folder, true, data =>
            {
                UltimusIncident task = UltimusStore.Find(data, userId, taskId);
                if (task == null || task.Status != UltimusStore.Active) return -1;
                if (task.Incident == 0) task.Incident = ++data.LastIncident;
                task.Status = UltimusStore.Completed;
                if (!string.IsNullOrEmpty(next) && !DataFiles.Same(next, UltimusStore.EndStage))
                    UltimusStore.NewTask(data, task.Incident, task.Process, next, task.User);
                return task.Incident;
            });
            if (number < 0)
            {
                error = string.Format("Task {0} of {1} is not an active task", taskId, userId);
                return false;
            }
            incident = number;
            return true;
        }
    }
}
