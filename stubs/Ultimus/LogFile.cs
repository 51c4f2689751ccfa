// Stand-in for Ultimus.Utilitarios.LogFile of the Ultimus BPM client libraries, which can't be had.
// Appends one line per call to <source>.log in the folder named by the appSetting "Ultimus.LogPath"
// (absolute, or relative to the program's base folder; default: Logs under the base folder).
using System;
using System.Configuration;
using System.IO;

namespace Ultimus.Utilitarios
{
    public class LogFile
    {
        private static readonly object Sync = new object();

        public void EscribirArchivo(string source, string message)
        {
            try
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    ConfigurationManager.AppSettings["Ultimus.LogPath"] ?? "Logs");
                lock (Sync)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, source + ".log"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}", DateTime.Now, message, Environment.NewLine));
                }
            }
            catch (Exception)
            {
                // A log that can't be written must not break the caller, which logs from its own catch blocks.
            }
        }

        public void EscribirArchivo(string source, Exception ex)
        {
            EscribirArchivo(source, ex == null ? "(null exception)" : ex.ToString());
        }
    }
}
