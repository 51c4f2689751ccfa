// Stand-in for Ultimus.Interfaces.UltimusForm.StepFormsList of the Ultimus BPM client libraries, which can't be had.
namespace Ultimus.Interfaces.UltimusForm
{
    /// <summary>One form (menu tab) of a process step.</summary>
    public class StepFormsList
    {
        /// <summary>The label the step menu shows.</summary>
        public string FormName { get; set; }

        /// <summary>The page of the form, application-relative ("~/Controller/Action").</summary>
        public string FormPath { get; set; }
    }
}
