/*
 * Rate-reset periods as pairs of a letter key and a month count: A is 12, S is 6, T is 3 and M is
 * 1.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{

    /// <summary>
    /// Pairs a string key with an int. For reset periods, the int is the length of the period in
    /// months.
    /// </summary>
    public class ItemHash
    {
        public string key { get; set; }
        public int value { get; set; }
    }

    public class EnumPeriodoReajuste
    {

        public static ItemHash ANUAL = new ItemHash { key = "A", value = 12 };
        public static ItemHash MENSUAL = new ItemHash { key = "M", value = 1 };
        public static ItemHash SEMESTRAL = new ItemHash { key = "S", value = 6 };
        public static ItemHash TRIMESTRAL = new ItemHash { key = "T", value = 3 };
        
        

    }
}
