/*
 * Holds a user name and a password as plain strings.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class CredencialesUsuario
    {
        public string Usuario { get; set; }
        public string Contrasena { get; set; }
    }
}
