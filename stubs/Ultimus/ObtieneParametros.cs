// Stand-in for Ultimus.Utilitarios.ObtieneParametros of the Ultimus BPM client libraries, which can't be had.
// The real one reads the Windows registry; this one reads the running program's own appSettings.
using System.Configuration;

namespace Ultimus.Utilitarios
{
    public class ObtieneParametros
    {
        /// <summary>The named value of the program's configuration, decrypted with <see cref="Crypt"/> when asked.</summary>
        public string GetValueKeyRegedit(string key, bool decrypt)
        {
            string value = ConfigurationManager.AppSettings[key];
            return decrypt && value != null ? new Crypt().DecryptString(value) : value;
        }
    }
}
