/*
 * Checks NumLetra.Convertir, which spells numeric text as Spanish words, entirely in memory. The
 * two-argument form takes the text and a capitals flag. The four-argument form adds a currency
 * suffix and a mode: mode 0 yields words, currency and cents as NN/100, and mode 1 reads the
 * digits as a plain whole number. Text that is not a number passes through unchanged, and null
 * gives an empty string.
 */
using Xunit;
using ZENVEFEN.Zenrolix.PrestamoAutos.CoreComponents;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>The Spanish words NumLetra writes into the contracts.</summary>
    public class NumLetraTests
    {
        /// <summary>
        /// xUnit creates a new class instance for every test case, so each one gets a fresh
        /// NumLetra.
        /// </summary>
        private readonly NumLetra nl = new NumLetra();

        [Theory]
        [InlineData("0", "cero")]
        [InlineData("1", "uno")]
        [InlineData("7", "siete")]
        [InlineData("15", "quince")]
        [InlineData("16", "dieciséis")]
        [InlineData("21", "veintiuno")]
        [InlineData("22", "veintidós")]
        [InlineData("31", "treinta y uno")]
        [InlineData("60", "sesenta")]
        [InlineData("100", "cien")]
        [InlineData("101", "ciento uno")]
        [InlineData("555", "quinientos cincuenta y cinco")]
        [InlineData("999", "novecientos noventa y nueve")]
        public void UnitsTensAndHundreds(string numero, string letras)
        {
            Assert.Equal(letras, nl.Convertir(numero, false));
        }

        /// <summary>
        /// Before mil and millón the units shorten, so 21000 is veintiún mil and 101000 is ciento
        /// un mil, while a final 1 stays uno, as in mil uno.
        /// </summary>
        [Theory]
        [InlineData("1000", "mil")]
        [InlineData("1001", "mil uno")]
        [InlineData("2021", "dos mil veintiuno")]
        [InlineData("21000", "veintiún mil")]
        [InlineData("101000", "ciento un mil")]
        [InlineData("999999", "novecientos noventa y nueve mil novecientos noventa y nueve")]
        public void Thousands(string numero, string letras)
        {
            Assert.Equal(letras, nl.Convertir(numero, false));
        }

        [Theory]
        [InlineData("1000000", "un millón")]
        [InlineData("2000000", "dos millones")]
        [InlineData("1500000", "un millón quinientos mil")]
        [InlineData("21000000", "veintiún millones")]
        [InlineData("1000000000", "mil millones")]
        [InlineData("2345678901", "dos mil trescientos cuarenta y cinco millones seiscientos setenta y ocho mil novecientos uno")]
        public void Millions(string numero, string letras)
        {
            Assert.Equal(letras, nl.Convertir(numero, false));
        }

        /// <summary>
        /// Either . or , separates the decimals. Trailing zeros are dropped, so 9.50 reads cinco
        /// and 36.00 has no decimal part, but a leading zero is spoken, as in 9.05.
        /// </summary>
        [Theory]
        [InlineData("9.50", "nueve punto cinco")]
        [InlineData("9,50", "nueve punto cinco")]
        [InlineData("12.25", "doce punto veinticinco")]
        [InlineData("9.05", "nueve punto cero cinco")]
        [InlineData("36.00", "treinta y seis")]
        [InlineData("0.5", "cero punto cinco")]
        public void DecimalsOfPlainNumbers(string numero, string letras)
        {
            Assert.Equal(letras, nl.Convertir(numero, false));
        }

        /// <summary>
        /// Cents are rounded and padded to two digits: ,5 gives 50/100, and 99.999 rounds to
        /// 100.00, read as cien colones con 00/100.
        /// </summary>
        [Theory]
        [InlineData("1500000.00", " colones", "un millón quinientos mil colones con 00/100")]
        [InlineData("1500000,5", " colones", "un millón quinientos mil colones con 50/100")]
        [InlineData("21.07", " dólares", "veintiún dólares con 07/100")]
        [InlineData("99.999", " colones", "cien colones con 00/100")]
        public void AmountsWithCurrencyAndCents(string numero, string moneda, string letras)
        {
            Assert.Equal(letras, nl.Convertir(numero, false, moneda, 0));
        }

        /// <summary>
        /// Mode 1 ignores leading zeros, so 0025 reads veinticinco.
        /// </summary>
        [Theory]
        [InlineData("200", "doscientos")]
        [InlineData("0025", "veinticinco")]
        [InlineData("1", "uno")]
        public void PlainDigitsForm(string numero, string letras)
        {
            Assert.Equal(letras, nl.Convertir(numero, false, "", 1));
        }

        /// <summary>
        /// Capitals keep the accents, turning é and ó into É and Ó.
        /// </summary>
        [Fact]
        public void CapitalsWhenAsked()
        {
            Assert.Equal("DOS MIL DIECISÉIS", nl.Convertir("2016", true));
            Assert.Equal("UN MILLÓN QUINIENTOS MIL COLONES CON 00/100", nl.Convertir("1500000.00", true, " colones", 0));
        }

        [Theory]
        [InlineData("")]
        [InlineData("N/A")]
        public void TextThatIsNoNumberComesBackAsItIs(string numero)
        {
            Assert.Equal(numero, nl.Convertir(numero, false));
            Assert.Equal(numero, nl.Convertir(numero, false, " colones", 0));
        }

        [Fact]
        public void NullGivesEmptyText()
        {
            Assert.Equal(string.Empty, nl.Convertir(null, false));
        }
    }
}
