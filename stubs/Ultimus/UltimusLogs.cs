// Stand-in for Ultimus.Utilitarios.UltimusLogs of the Ultimus BPM client libraries, which can't be had: NLog underneath.
using NLog;

namespace Ultimus.Utilitarios
{
    public class UltimusLogs
    {
        /// <summary>The library's shared logger (callers use logger.Error with a string or an exception).</summary>
        public static readonly Logger logger = LogManager.GetLogger("Ultimus");

        private readonly Logger log;

        public UltimusLogs(string name)
        {
            log = LogManager.GetLogger(name);
        }

        public void Error(string message)
        {
            log.Error(message);
        }
    }
}
