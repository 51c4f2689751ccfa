// Stand-in for Ultimus.Interfaces.UltimusManager (user and task services) of the Ultimus BPM client libraries, which can't
// be had. Users come from the stand-in's own list Data/Users.xml; tasks from its store (UltimusStore).
using System;
using System.Linq;
using System.Xml.Linq;
using Ultimus.Interfaces.UltimusRules;
using Ultimus.StandIn;

namespace Ultimus.Interfaces
{
    public class UltimusManager
    {
        /// <summary>The task <paramref name="taskId"/> of <paramref name="userId"/>, or null when there is none.</summary>
        public UltimusIncident GetTask(string userId, string taskId)
        {
            return UltimusStore.Use(UltimusStore.Folder, false, data => UltimusStore.Find(data, userId, taskId));
        }

        /// <summary>The URL of the user's signature image under <paramref name="baseUrl"/>: &lt;baseUrl&gt;/&lt;login&gt;.png.</summary>
        public string GetSignature(string user, string baseUrl)
        {
            if (string.IsNullOrEmpty(user)) return string.Empty;
            string image = DataFiles.Login(user) + ".png";
            return string.IsNullOrEmpty(baseUrl) ? image : baseUrl.TrimEnd('/') + "/" + image;
        }

        public bool IsMemberOfGroup(string user, string group)
        {
            XElement u = DataFiles.User(user);
            return u != null && ((string)u.Attribute("groups") ?? "").Split(',')
                .Any(g => DataFiles.Same(g.Trim(), group == null ? null : group.Trim()));
        }

        public bool Autenticate(string user, string password)
        {
            XElement u = DataFiles.User(user);
            return u != null && !string.IsNullOrEmpty(password) && (string)u.Attribute("password") == password;
        }
    }
}
