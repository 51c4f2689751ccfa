// Stand-in for the Ultimus BPM server's console, which can't be had: begins an incident so a person can open its first
// task, and lists the tasks of a store.
//   mono Ultimus.exe begin <storeFolder> <process> <step> <user>
//   mono Ultimus.exe tasks <storeFolder>
using System;

namespace Ultimus.StandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 5 && args[0] == "begin")
            {
                var task = UltimusStore.Begin(args[1], args[2], args[3], args[4]);
                Console.WriteLine("Incident: {0} (numbered when this first task is completed)", task.Incident);
                Console.WriteLine("TaskID: {0}", task.TaskId);
                Console.WriteLine("Open it with the cookies UserID={0} and TaskID={1} on Home/Index.", task.User, task.TaskId);
                return 0;
            }
            if (args.Length == 2 && args[0] == "tasks")
            {
                Console.WriteLine("TaskID\tIncident\tProcess\tStep\tUser\tStatus");
                foreach (var t in UltimusStore.Tasks(args[1]))
                    Console.WriteLine("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", t.TaskId, t.Incident, t.Process, t.Step, t.User,
                        t.Status == UltimusStore.Active ? "active" : "completed");
                return 0;
            }
            Console.Error.WriteLine("usage: Ultimus.exe begin <storeFolder> <process> <step> <user>");
            Console.Error.WriteLine("       Ultimus.exe tasks <storeFolder>");
            return 2;
        }
    }
}
