namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
   public enum EnumTipoRubroSeguro
    {
        /// <summary>
        /// Each value is explicit and starts at 1, so 0 matches no member.
        /// </summary>
        Vida = 1,
        Desempleo = 2,
        Auto = 3,
        // Names used by DocumentosAPIController.PolizaINS (the INS life and unemployment forms).
        SEGUROSAPROBADOS = Vida,
        SEGUROSOPCIONALES = Desempleo,
        // Names used by GlobalAPIController.Registrar (insurance registered in the core system: D for
        // damage, V for life; the remaining line, unemployment, is not registered there).
        DANIOS = Auto,
        VIDA_DEUDOR = Vida,
        VIDA_ACREENDOR = Desempleo
    }
}
