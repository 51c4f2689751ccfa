using System;
using System.Globalization;
using System.Text;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.CoreComponents
{
    /// <summary>
    /// Writes numbers in Spanish words for the contracts: "1500000.00" is "un millón quinientos mil
    /// colones con 00/100" as an amount, "9.50" is "nueve punto cinco", "2021" is "dos mil veintiuno".
    /// The number is a Convert.ToString of a decimal or an int, with '.' or ',' as decimal separator.
    /// A text that is not a number comes back as it is.
    /// </summary>
    public class NumLetra
    {
        private static readonly string[] Unidades =
        {
            "cero", "uno", "dos", "tres", "cuatro", "cinco", "seis", "siete", "ocho", "nueve",
            "diez", "once", "doce", "trece", "catorce", "quince", "dieciséis", "diecisiete", "dieciocho", "diecinueve",
            "veinte", "veintiuno", "veintidós", "veintitrés", "veinticuatro", "veinticinco", "veintiséis", "veintisiete", "veintiocho", "veintinueve"
        };

        private static readonly string[] Decenas =
        {
            "", "", "", "treinta", "cuarenta", "cincuenta", "sesenta", "setenta", "ochenta", "noventa"
        };

        private static readonly string[] Centenas =
        {
            "", "ciento", "doscientos", "trescientos", "cuatrocientos", "quinientos", "seiscientos", "setecientos", "ochocientos", "novecientos"
        };

        /// <summary>
        /// The number in words; a fractional part follows after "punto", without its trailing zeros
        /// ("9.50" is "nueve punto cinco", "9.05" is "nueve punto cero cinco").
        /// </summary>
        /// <param name="mayusculas">true gives the words in capitals.</param>
        public string Convertir(string numero, bool mayusculas)
        {
            string entero, fraccion;
            bool negativo;
            if (!Partir(numero, out negativo, out entero, out fraccion))
                return numero ?? string.Empty;

            StringBuilder texto = new StringBuilder();
            if (negativo) texto.Append("menos ");
            texto.Append(Letras(entero, false));
            fraccion = fraccion.TrimEnd('0');
            if (fraccion.Length > 0)
            {
                texto.Append(" punto");
                // Leading zeros of the fraction are said one by one, then the rest as one number.
                int i = 0;
                while (i < fraccion.Length - 1 && fraccion[i] == '0')
                {
                    texto.Append(" cero");
                    i++;
                }
                texto.Append(' ').Append(Letras(fraccion.Substring(i), false));
            }
            return mayusculas ? texto.ToString().ToUpper() : texto.ToString();
        }

        /// <summary>
        /// modo 0, an amount: the whole part in words, the currency word, and the cents as "con NN/100"
        /// ("1500000.5" with " colones" is "un millón quinientos mil colones con 50/100"). Before the
        /// currency "uno" is said "un" ("veintiún dólares").
        /// Any other modo, a plain number: the whole part in words followed by <paramref name="moneda"/>.
        /// </summary>
        public string Convertir(string numero, bool mayusculas, string moneda, int modo)
        {
            string entero, fraccion;
            bool negativo;
            if (!Partir(numero, out negativo, out entero, out fraccion))
                return numero ?? string.Empty;

            StringBuilder texto = new StringBuilder();
            if (negativo) texto.Append("menos ");
            if (modo == 0)
            {
                // The cents are rounded to two places; a carry adds one to the whole part.
                decimal centavos = Math.Round(decimal.Parse("0." + (fraccion.Length > 0 ? fraccion : "0"), CultureInfo.InvariantCulture) * 100m, MidpointRounding.AwayFromZero);
                if (centavos == 100m)
                {
                    entero = (decimal.Parse(entero, CultureInfo.InvariantCulture) + 1m).ToString(CultureInfo.InvariantCulture);
                    centavos = 0m;
                }
                texto.Append(Letras(entero, true)).Append(moneda ?? string.Empty);
                texto.Append(" con ").Append(((int)centavos).ToString("00", CultureInfo.InvariantCulture)).Append("/100");
            }
            else
            {
                texto.Append(Letras(entero, false)).Append(moneda ?? string.Empty);
            }
            return mayusculas ? texto.ToString().ToUpper() : texto.ToString();
        }

        /// <summary>
        /// Splits the text into sign, whole digits and fraction digits. The last '.' or ',' is the
        /// decimal separator when it is the only one of its kind; repeated ones group thousands.
        /// </summary>
        private static bool Partir(string numero, out bool negativo, out string entero, out string fraccion)
        {
            negativo = false;
            entero = fraccion = string.Empty;
            if (string.IsNullOrWhiteSpace(numero)) return false;

            string s = numero.Trim().Replace(" ", string.Empty);
            if (s.StartsWith("-"))
            {
                negativo = true;
                s = s.Substring(1);
            }
            else if (s.StartsWith("+"))
            {
                s = s.Substring(1);
            }

            int separador = s.LastIndexOfAny(new[] { '.', ',' });
            if (separador >= 0 && s.IndexOf(s[separador]) == separador)
            {
                fraccion = s.Substring(separador + 1);
                s = s.Substring(0, separador);
            }
            entero = s.Replace(".", string.Empty).Replace(",", string.Empty);
            if (entero.Length == 0) entero = "0";

            foreach (char c in entero + fraccion)
                if (c < '0' || c > '9') return false;
            entero = entero.TrimStart('0');
            if (entero.Length == 0) entero = "0";
            // Up to 999 999 999 999 999 (cientos de billones).
            return entero.Length <= 15;
        }

        private static string Letras(string digitos, bool apocope)
        {
            return Letras(long.Parse(digitos, CultureInfo.InvariantCulture), apocope);
        }

        /// <summary>
        /// A whole number in words. With <paramref name="apocope"/> a final "uno" becomes "un", as
        /// before a noun; "uno" before "mil", "millones" and "billones" always does.
        /// </summary>
        private static string Letras(long n, bool apocope)
        {
            if (n == 0) return Unidades[0];

            StringBuilder texto = new StringBuilder();
            long billones = n / 1000000000000L;
            long millones = (n / 1000000L) % 1000000L;
            long resto = n % 1000000L;

            if (billones > 0)
                texto.Append(billones == 1 ? "un billón" : Miles(billones, true) + " billones");
            if (millones > 0)
            {
                if (texto.Length > 0) texto.Append(' ');
                texto.Append(millones == 1 ? "un millón" : Miles(millones, true) + " millones");
            }
            if (resto > 0)
            {
                if (texto.Length > 0) texto.Append(' ');
                texto.Append(Miles(resto, apocope));
            }
            return texto.ToString();
        }

        /// <summary>0 &lt; n &lt; 1 000 000.</summary>
        private static string Miles(long n, bool apocope)
        {
            long miles = n / 1000;
            long unidades = n % 1000;
            StringBuilder texto = new StringBuilder();
            if (miles == 1)
                texto.Append("mil");
            else if (miles > 1)
                texto.Append(Cientos(miles, true)).Append(" mil");
            if (unidades > 0)
            {
                if (texto.Length > 0) texto.Append(' ');
                texto.Append(Cientos(unidades, apocope));
            }
            return texto.ToString();
        }

        /// <summary>0 &lt; n &lt; 1000.</summary>
        private static string Cientos(long n, bool apocope)
        {
            if (n == 100) return "cien";
            long c = n / 100;
            long r = n % 100;
            string texto = Centenas[c];
            if (r > 0)
                texto = (texto.Length > 0 ? texto + " " : string.Empty) + Decenas100(r, apocope);
            return texto;
        }

        /// <summary>0 &lt; n &lt; 100.</summary>
        private static string Decenas100(long n, bool apocope)
        {
            if (n < 30)
            {
                if (apocope && n == 1) return "un";
                if (apocope && n == 21) return "veintiún";
                return Unidades[n];
            }
            long d = n / 10;
            long u = n % 10;
            if (u == 0) return Decenas[d];
            return Decenas[d] + " y " + (apocope && u == 1 ? "un" : Unidades[u]);
        }
    }
}
