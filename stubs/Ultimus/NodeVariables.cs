// Stand-in for Ultimus.Interfaces.UltimusIntegration.NodeVariables of the Ultimus BPM client libraries, which can't be had.
using System.Collections.Generic;

namespace Ultimus.Interfaces.UltimusIntegration
{
    /// <summary>A task-data variable given when a task is completed: one value, or a list of them.</summary>
    public class NodeVariables
    {
        public string NodeName { get; set; }
        public string NodeValue { get; set; }
        public List<object> NodeValues { get; set; }
    }
}
