namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
   public enum EnumTipoRubroSeguro
    {
        /// <summary>
        /// Each value is explicit and starts at 1, so 0 matches no member.
        /// </summary>
        Vida = 1,
        Desempleo = 2,
        Auto = 3
    }
}
