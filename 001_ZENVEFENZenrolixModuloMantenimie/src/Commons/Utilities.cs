using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons
{
    public static class Utilities
    {
        /// <summary>
        /// Name of the method that calls this one, for the log lines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCurrentMethodName()
        {
            return new StackTrace().GetFrame(1).GetMethod().Name;
        }
    }
}
