/*
 * Builds the Spanish text that describes a credit program's rate conditions, period by period,
 * over a loan term. The public method first folds together adjacent periods that carry identical
 * rate data, then walks the periods in order. Each period's length is shown in months, or in whole
 * years through the private helper. Fixed rates are described as reference plus spread, and
 * variable rates by their reference index, spread, reset frequency and floor. The last period is
 * sized from what the term leaves after the others, so merging must adjust that remainder before
 * the text is built.
 */
using System;
using System.Web.Http;
using System.Collections.Generic;
using ZENVEFEN.Zenrolix.PrendarioModel;
using ZENVEFEN.Zenrolix.PrestamoAutos.Json;
using NLog;
using Ultimus.Utilitarios;
using System.Text;
using System.Linq;
using Newtonsoft.Json;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.ControllersWebApi
{
    public partial class CotizacionAPIController : ApiController
    {
        #region Funciones Privadas

        /// <summary>
        /// The merge step removes entries from the caller's list, so request is changed on return.
        /// Any exception is logged and the text built up to that point is returned.
        /// </summary>
        public string GetEnunciadoCondiciones(List<JsonProgramaCrediticioCondicionesTasa> request, int Plazo)
        {
            StringBuilder Enunciado = null;
            List<JsonCatalogos> lsttPeriodoReajuste = null;
            int minPeriodo = 0;
            int maxPeriodo = 0;
            int PlazoAcumulado = 0;
            int PlazoRestante = 0;
            try
            {
                Enunciado = new StringBuilder();
                // The reset-period catalogue turns IdPeriodoReajuste codes into descriptions,
                // matched ignoring case and surrounding spaces.
                lsttPeriodoReajuste = ObtenerPeriodoReajuste(null, null);
                minPeriodo = request.Min(e => e.Periodo).Value;
                maxPeriodo = request.Max(e => e.Periodo).Value;
                // For example, with periods 1, 2 and 3 of 12, 24 and any months and Plazo 60, the
                // accumulated total is 36 and the remainder is 24. The last period's own
                // PlazoMeses is ignored.
                PlazoAcumulado = request.Where(e => e.Periodo != maxPeriodo).Sum(e => e.PlazoMeses).Value;
                PlazoRestante = Plazo - PlazoAcumulado;

                // Groups on every rate field except Periodo and keeps only groups with at least
                // two members.
                var duplicates = request.GroupBy(y => new
                {
                    y.IdPeriodoReajuste,
                    y.IdProgramaCrediticioCondiciones,
                    y.IdTipoTasa,
                    y.IdTipoTasaReferencia,
                    y.PlazoMeses,
                    y.Spread,
                    y.TasaInteresFinal,
                    y.TasaMinima,
                    y.TasaReferencia
                    }).
                Where(y => y.Skip(1).Any()).ToList();

                if (duplicates != null && duplicates.Count > 0)
                {
                    foreach (var Grupo in duplicates)
                    {
                        // Anonymous types with the same property names, order and types compare by
                        // value, so Equals picks out this group's members, here ordered by
                        // Periodo.
                        var ListaNuevaDuplicados = request.Where(y =>
                                Grupo.Key.Equals(new
                                {
                                    y.IdPeriodoReajuste,
                                    y.IdProgramaCrediticioCondiciones,
                                    y.IdTipoTasa,
                                    y.IdTipoTasaReferencia,
                                    y.PlazoMeses,
                                    y.Spread,
                                    y.TasaInteresFinal,
                                    y.TasaMinima,
                                    y.TasaReferencia
                                })).OrderBy(y => y.Periodo).ToList();

                        if (ListaNuevaDuplicados != null && ListaNuevaDuplicados.Count > 0)
                        {
                            var objFirst = ListaNuevaDuplicados.First();
                            ListaNuevaDuplicados.Remove(objFirst);

                            foreach (var item in ListaNuevaDuplicados)
                            {
                                // objFirst.Periodo does not change inside this loop, so only the
                                // entry in the very next period is merged into the first. For
                                // example, periods 2, 3 and 5 with equal data merge 3 into 2 and
                                // leave 5.
                                var cns = objFirst.Periodo + 1;
                                if (cns == item.Periodo)
                                {
                                    // Merging in the last period makes the first the last one: it then
                                    // runs for the rest of the term, its own declared months included.
                                    if (item.Periodo == maxPeriodo)
                                    {
                                        // The first entry's months were counted in PlazoAcumulado,
                                        // so adding them back makes the remainder cover both
                                        // periods. With periods of 12, 24 and any months, merging
                                        // 3 into 2 gives 24 + 24 = 48, which is 60 − 12.
                                        PlazoRestante += objFirst.PlazoMeses.Value;
                                        maxPeriodo = objFirst.Periodo.Value;
                                    }
                                    objFirst.PlazoMeses = objFirst.PlazoMeses + item.PlazoMeses;
                                    // Removing from request here does not disturb the loop, which
                                    // iterates the separate ListaNuevaDuplicados list.
                                    request.Remove(item);
                                }
                            }
                        }
                    }
                }

                // The explicit element type in foreach casts each entry, and ordering by Periodo
                // emits the text in term order.
                foreach (PrendarioModel.Prendario.ProgramaCrediticioCondicionesTasa oProgCredCondicionesTasa in request.OrderBy(e => e.Periodo)) 
                {
                    string strPlazoMes = "";
                    int NumberMonths = 0;
                    int NumberYears = 0;
                    bool flag = false;

                    //  Si el plazo del préstamo es 60 meses y las tasas nos devuelven un plazo 
                    //  declarado de 55 debemos decirle al usuario que el plazo restante es de 5 meses. 
                    //  PLAZO REST = PLAZO PRESTAMO - ANTERIOR PLAZO DECLARADO
                    if (oProgCredCondicionesTasa.Periodo == maxPeriodo)
                    {
                        NumberMonths = PlazoRestante;
                    }
                    else
                    {
                        NumberMonths = oProgCredCondicionesTasa.PlazoMeses.Value;
                    }

                    // For example, 24 months gives "2 años", 12 gives "1 año" and 18 stays "18
                    // meses".
                    flag = GetNumberMonthsToYears(NumberMonths, out NumberYears);

                    strPlazoMes = flag ? string.Format("{0}{1}", NumberYears, " año" + (NumberYears > 1 ? "s" : "")) : string.Format("{0}{1}", NumberMonths, " meses");

                    string strTasaValor = string.Empty;
                    string strTipoTasa = oProgCredCondicionesTasa.TipoTasa.Descripcion.ToUpper();
                    string strTipoTasaReferencia = oProgCredCondicionesTasa.TipoTasaReferencia.Descripcion.ToUpper();
                    // The floor shown comes from TasaMinima. "#.00" prints two decimals but no
                    // leading zero, so 7 gives "7.00" and 0.5 gives ".50".
                    string strTasaMaxima = ((double)oProgCredCondicionesTasa.TasaMinima.Value).ToString("#.00");
                    string strPeriodoReajuste = lsttPeriodoReajuste.Where(x => x.codigo.Trim().ToLower() == oProgCredCondicionesTasa.IdPeriodoReajuste.Trim().ToLower()).Select(e => e.descripcion).FirstOrDefault();

                    // The first period gets no prefix, middle periods get "Despues" and the last
                    // gets "Resto del plazo". A single period is both min and max and takes the
                    // last prefix.
                    if (oProgCredCondicionesTasa.Periodo > minPeriodo && oProgCredCondicionesTasa.Periodo < maxPeriodo)
                        Enunciado.Append("Despues ");
                    else if (oProgCredCondicionesTasa.Periodo == maxPeriodo)
                        Enunciado.Append("Resto del plazo ");

                    // Rate types other than FIJA and VARIABLE add only the prefix.
                    if (strTipoTasa == "FIJA")
                    {
                        // A fixed rate is shown as reference plus spread, so 5.25 and 2 give
                        // "7.25".
                        strTasaValor = ((double)(oProgCredCondicionesTasa.TasaReferencia + oProgCredCondicionesTasa.Spread).Value).ToString("#.00");
                        Enunciado.Append("Tasa fija de " + strTasaValor + "% por " + strPlazoMes + ". ");
                    }

                    else if (strTipoTasa == "VARIABLE")
                    {
                        strTasaValor = ((double)oProgCredCondicionesTasa.Spread.Value).ToString("#.00");

                        // Reference types other than TBP and LIBOR add no rate phrase, but the
                        // reset and floor sentence still follows.
                        switch (strTipoTasaReferencia)
                        {
                            case "TBP":
                                Enunciado.Append("Tasa Básica Pasiva +" + strTasaValor + "% por " + strPlazoMes + "; ");
                                break;

                            case "LIBOR":
                                Enunciado.Append("Tasa Libor 3 meses +" + strTasaValor + "% por " + strPlazoMes + "; ");
                                break;
                            default:
                                break;

                        }

                        // The reset description is lowercased and "mente" is appended, so
                        // "mensual" becomes "mensualmente". If no catalogue code matched,
                        // strPeriodoReajuste is null, Trim throws, and the catch returns the
                        // partial text.
                        Enunciado.Append("tasa variable revisable y ajustable " + strPeriodoReajuste.Trim().ToLower() + "mente. Tasa mínima del " + strTasaMaxima + "%. ");

                    }
                }
            }
            catch (Exception ex)
            {
                log.EscribirArchivo(@"ZENVEFEN.Zenrolix.PrestamoAutos", ex);
            }
            return Enunciado.ToString();
        }

        /// <summary>
        /// Returns true only for a positive multiple of 12, setting NumberYears to the quotient.
        /// Zero, negative and other values return false with NumberYears left at 0.
        /// </summary>
        private bool GetNumberMonthsToYears(int NumberMonths, out int NumberYears)
        {
            bool response = false;
            NumberYears = 0;
            try
            {
                if (NumberMonths > 0)
                    if (NumberMonths % 12 == 0)
                    {
                        response = true;
                        NumberYears = NumberMonths / 12;
                    }

            }
            catch (Exception)
            {
                response = false;
            }
            return response;
        }
               

        #endregion



    }
}
