// Stand-in for Ultimus.Interfaces.UltimusForm.BitacoraComentarios of the Ultimus BPM client libraries, which can't be had.
using System;

namespace Ultimus.Interfaces.UltimusForm
{
    /// <summary>One comment of an incident's comments log.</summary>
    public class BitacoraComentarios
    {
        public int Incidente { get; set; }
        public string Proceso { get; set; }
        public string Etapa { get; set; }
        public string Usuario { get; set; }
        public string Comentario { get; set; }
        public DateTime Fecha { get; set; }
    }
}
