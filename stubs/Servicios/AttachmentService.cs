// Stand-in for the BPM attachment service (WCFAttachmentService.IAttachmentService), which can't be had: it keeps each
// incident's files as <Adjuntos.Ruta>/<processName>/<incident>/<fileName> (App.config). An incident may name a
// sub-folder ("15/PrendaFirmada"); "." and ".." parts are dropped, so nothing is written outside the folder.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFAttachmentService;

namespace Servicios
{
    public class AttachmentService : IAttachmentService
    {
        public bool UploadFile(string processName, string incident, string fileName, byte[] fileData)
        {
            string nombre = NombreArchivo(fileName);
            if (nombre == null || fileData == null)
                return false;
            try
            {
                string carpeta = Carpeta(processName, incident);
                Directory.CreateDirectory(carpeta);
                File.WriteAllBytes(Path.Combine(carpeta, nombre), fileData);
                return true;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("AttachmentService.UploadFile: " + ex.Message);
                return false;
            }
        }

        /// <summary>The incident's file names (not its sub-folders), in order; empty when it has none.</summary>
        public List<string> GetFileList(string processName, string incident)
        {
            string carpeta = Carpeta(processName, incident);
            if (!Directory.Exists(carpeta))
                return new List<string>();
            return Directory.GetFiles(carpeta).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToList();
        }

        /// <summary>The file's bytes, or null when there is no such file.</summary>
        public byte[] GetFile(string processName, string incident, string fileName)
        {
            string nombre = NombreArchivo(fileName);
            string ruta = nombre == null ? null : Path.Combine(Carpeta(processName, incident), nombre);
            return ruta != null && File.Exists(ruta) ? File.ReadAllBytes(ruta) : null;
        }

        public bool DeleteFile(string processName, string incident, string fileName)
        {
            string nombre = NombreArchivo(fileName);
            string ruta = nombre == null ? null : Path.Combine(Carpeta(processName, incident), nombre);
            if (ruta == null || !File.Exists(ruta))
                return false;
            File.Delete(ruta);
            return true;
        }

        /// <summary>Moves every file of one incident to another (a file of the same name there is replaced).</summary>
        public bool MoveFiles(string processName, string sourceIncident, string targetIncident)
        {
            string origen = Carpeta(processName, sourceIncident);
            string destino = Carpeta(processName, targetIncident);
            if (!Directory.Exists(origen))
                return false;
            Directory.CreateDirectory(destino);
            foreach (string archivo in Directory.GetFiles(origen))
            {
                string nuevo = Path.Combine(destino, Path.GetFileName(archivo));
                if (File.Exists(nuevo))
                    File.Delete(nuevo);
                File.Move(archivo, nuevo);
            }
            return true;
        }

        public Task<bool> UploadFileAsync(string processName, string incident, string fileName, byte[] fileData) { return Task.FromResult(UploadFile(processName, incident, fileName, fileData)); }
        public Task<List<string>> GetFileListAsync(string processName, string incident) { return Task.FromResult(GetFileList(processName, incident)); }
        public Task<byte[]> GetFileAsync(string processName, string incident, string fileName) { return Task.FromResult(GetFile(processName, incident, fileName)); }
        public Task<bool> DeleteFileAsync(string processName, string incident, string fileName) { return Task.FromResult(DeleteFile(processName, incident, fileName)); }
        public Task<bool> MoveFilesAsync(string processName, string sourceIncident, string targetIncident) { return Task.FromResult(MoveFiles(processName, sourceIncident, targetIncident)); }

        private static string Carpeta(string processName, string incident)
        {
            string raiz = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["Adjuntos.Ruta"] ?? "Adjuntos");
            var partes = new List<string> { Path.GetFullPath(raiz) };
            foreach (string valor in new[] { processName, incident })
                partes.AddRange((valor ?? "").Split('/', '\\').Where(p => p.Length > 0 && p != "." && p != ".."));
            return Path.Combine(partes.ToArray());
        }

        private static string NombreArchivo(string fileName)
        {
            string nombre = (fileName ?? "").Replace('\\', '/');
            nombre = nombre.Substring(nombre.LastIndexOf('/') + 1);
            return nombre.Length == 0 || nombre == "." || nombre == ".." ? null : nombre;
        }
    }
}
