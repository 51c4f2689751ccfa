// Stand-in for Ultimus.Interfaces.MenuManager (forms of a step, control settings, comments log) of the Ultimus BPM
// client libraries, which can't be had. Forms come from the stand-in's own Data/Forms.xml; comments from its store.
using System;
using System.Collections.Generic;
using System.Linq;
using Ultimus.Interfaces.UltimusForm;
using Ultimus.StandIn;

namespace Ultimus.Interfaces
{
    public class MenuManager
    {
        /// <summary>The forms of a process step, in menu order (the first is the step's own page); empty if none.</summary>
        public List<StepFormsList> ObtenerFormularios(string process, string step)
        {
            return DataFiles.Load("Forms.xml").Elements("step")
                .Where(s => DataFiles.Same((string)s.Attribute("process"), process) && DataFiles.Same((string)s.Attribute("name"), step))
                .SelectMany(s => s.Elements("form"))
                .Select(f => new StepFormsList { FormName = (string)f.Attribute("name"), FormPath = (string)f.Attribute("path") })
                .ToList();
        }

        /// <summary>The stand-in keeps no control settings: every form gets an empty set ("{}"), so its controls keep their defaults.</summary>
        public FormSettingsJSON GetControlsSetting(string keyformulario, string keyfiltro)
        {
            return new FormSettingsJSON { KeyFormulario = keyformulario, KeyFiltro = keyfiltro, Settings = "{}" };
        }

        /// <summary>The comments of the incident (and process, when given) of <paramref name="filtro"/>, oldest first.</summary>
        public List<BitacoraComentarios> ObtenerComentariosProceso(BitacoraComentarios filtro)
        {
            if (filtro == null) return new List<BitacoraComentarios>();
            return UltimusStore.Use(UltimusStore.Folder, false, data => data.Comments
                .Where(c => c.Incidente == filtro.Incidente && (string.IsNullOrEmpty(filtro.Proceso) || DataFiles.Same(c.Proceso, filtro.Proceso)))
                .OrderBy(c => c.Fecha)
                .ToList());
        }

        /// <summary>Saves the comment, dated now; "EXITOSO", or "ERROR" when there is no comment text.</summary>
        public string GuardarComentarioProceso(BitacoraComentarios comentario)
        {
            if (comentario == null || string.IsNullOrWhiteSpace(comentario.Comentario)) return "ERROR";
            comentario.Fecha = DateTime.Now;
            return UltimusStore.Use(UltimusStore.Folder, true, data =>
            {
                data.Comments.Add(comentario);
                return "EXITOSO";
            });
        }
    }
}
