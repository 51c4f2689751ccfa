using System;
using System.Web;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public static class Utilities
    {
        /// <summary>
        /// The client's IP address for the audit fields: the first address of X-Forwarded-For when a
        /// proxy put one there, otherwise the address the request came from; empty outside a request.
        /// </summary>
        public static string GetIpAdress()
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return string.Empty;
            string forwarded = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrWhiteSpace(forwarded))
                return forwarded.Split(',')[0].Trim();
            return context.Request.UserHostAddress ?? string.Empty;
        }

        /// <summary>
        /// Age in whole years today: one year less until the birthday of this year has come.
        /// </summary>
        public static int GetEdad(DateTime fechaNacimiento)
        {
            DateTime hoy = DateTime.Today;
            int edad = hoy.Year - fechaNacimiento.Year;
            if (hoy.Month < fechaNacimiento.Month || (hoy.Month == fechaNacimiento.Month && hoy.Day < fechaNacimiento.Day))
                edad--;
            return edad;
        }
    }
}
