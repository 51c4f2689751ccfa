// Stand-in for Ultimus.Interfaces.UltimusForm.FormSettingsJSON of the Ultimus BPM client libraries, which can't be had.
namespace Ultimus.Interfaces.UltimusForm
{
    /// <summary>The control settings of a form, as JSON text for the page's script.</summary>
    public class FormSettingsJSON
    {
        public string KeyFormulario { get; set; }
        public string KeyFiltro { get; set; }
        public string Settings { get; set; }
    }
}
