using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Prendario.Tests
{
    /// <summary>
    /// The stand-in WCF services (stubs/Servicios) in a process of their own on port 18090, where the test
    /// configuration points 003's clients, for as long as the tests of the collection run.
    /// </summary>
    public class ServiciosHost : IDisposable
    {
        public const int Port = 18090;
        private readonly Process process;

        public ServiciosHost()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string exe = Path.Combine(root, "stubs/Servicios/bin/Debug/net48/Servicios.exe");
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(exe)
            });
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(200); }
            }
            throw new InvalidOperationException("the stand-in services did not start");
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
        }
    }
}
