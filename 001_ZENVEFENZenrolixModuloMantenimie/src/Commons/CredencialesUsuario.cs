/*
 * Carries Usuario and Contrasena strings, both null until assigned.
 */
namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons

{
    public class CredencialesUsuario
    {
        public string Usuario { get; set; } = null;
        public string Contrasena { get; set; } = null;
    }

}
