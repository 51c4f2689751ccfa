using NLog;

namespace ZENVEFEN.Zenrolix.PrestamoAutos
{
    /// <summary>
    /// The application's NLog logger (written where the site's NLog configuration sends it).
    /// </summary>
    public static class Logger
    {
        public static readonly NLog.Logger Log = LogManager.GetLogger("ZENVEFEN.Zenrolix.PrestamoAutos");
    }
}
