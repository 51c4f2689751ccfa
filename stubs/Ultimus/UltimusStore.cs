// Stand-in for the Ultimus BPM server's own records (incidents, tasks, comments), which can't be had: one small XML file
// (store.xml) in the folder named by the appSetting "Ultimus.Store" (absolute, or relative to the program's base folder;
// default App_Data/Ultimus), and the stand-in's own data files embedded from Data/ (Users.xml, Forms.xml, Rules.xml).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ultimus.Interfaces.UltimusForm;
using Ultimus.Interfaces.UltimusRules;

namespace Ultimus.StandIn
{
    /// <summary>What store.xml holds.</summary>
    public class StoreData
    {
        public int LastIncident { get; set; }
        public List<UltimusIncident> Tasks { get; set; } = new List<UltimusIncident>();
        public List<BitacoraComentarios> Comments { get; set; } = new List<BitacoraComentarios>();
    }

    public static class UltimusStore
    {
        public const int Active = 1;
        public const int Completed = 2;
        /// <summary>The stage that ends an incident: completing a task towards it (or towards no stage) opens no task.</summary>
        public const string EndStage = "FIN";

        private static readonly object Sync = new object();
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(StoreData));

        /// <summary>The store folder of the running program (appSetting "Ultimus.Store").</summary>
        public static string Folder
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    ConfigurationManager.AppSettings["Ultimus.Store"] ?? Path.Combine("App_Data", "Ultimus"));
            }
        }

        /// <summary>Runs <paramref name="work"/> on the store's data, under the lock, and writes it back when <paramref name="save"/>.</summary>
        public static T Use<T>(string folder, bool save, Func<StoreData, T> work)
        {
            lock (Sync)
            {
                Directory.CreateDirectory(folder);
                using (FileStream file = OpenExclusive(Path.Combine(folder, "store.xml")))
                {
                    StoreData data = file.Length == 0 ? new StoreData() : (StoreData)Serializer.Deserialize(file);
                    T result = work(data);
                    if (save)
                    {
                        file.SetLength(0);
                        Serializer.Serialize(file, data);
                    }
                    return result;
                }
            }
        }

        // The lock guards this program; the exclusive open guards against another program using the same folder.
        private static FileStream OpenExclusive(string path)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException) when (attempt < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Begins an incident of <paramref name="process"/>: opens its first task, at <paramref name="step"/>, for <paramref name="user"/>.
        /// As with a BPM begin step, the incident is numbered (from 0) when that first task is completed.
        /// </summary>
        public static UltimusIncident Begin(string folder, string process, string step, string user)
        {
            if (DataFiles.User(user) == null)
                throw new ArgumentException("Unknown user: " + user + " (see Data/Users.xml)");
            return Use(folder, true, data => NewTask(data, 0, process, step, user));
        }

        /// <summary>All tasks of the store, oldest first.</summary>
        public static List<UltimusIncident> Tasks(string folder)
        {
            return Use(folder, false, data => data.Tasks);
        }

        /// <summary>The task <paramref name="taskId"/> of <paramref name="user"/>, or null.</summary>
        public static UltimusIncident Find(StoreData data, string user, string taskId)
        {
            return data.Tasks.FirstOrDefault(t => t.TaskId == taskId && DataFiles.SameUser(t.User, user));
        }

        /// <summary>Adds an active task, with the user's details from Data/Users.xml.</summary>
        public static UltimusIncident NewTask(StoreData data, int incident, string process, string step, string user)
        {
            XElement u = DataFiles.User(user);
            XElement supervisor = u == null ? null : DataFiles.User((string)u.Attribute("supervisor"));
            var task = new UltimusIncident
            {
                TaskId = Guid.NewGuid().ToString("N"),
                Incident = incident,
                Process = process,
                Step = step,
                User = u == null ? user : (string)u.Attribute("id"),
                UserFullName = u == null ? user : (string)u.Attribute("name"),
                JobFunction = u == null ? "" : (string)u.Attribute("jobFunction"),
                UserEmail = u == null ? "" : (string)u.Attribute("email"),
                Supervisor = supervisor == null ? "" : (string)supervisor.Attribute("id"),
                SupervisorFullName = supervisor == null ? "" : (string)supervisor.Attribute("name"),
                Status = Active,
                Version = 1
            };
            data.Tasks.Add(task);
            return task;
        }
    }

    /// <summary>The stand-in's own data files, embedded from Data/.</summary>
    public static class DataFiles
    {
        private static readonly Dictionary<string, XElement> Loaded = new Dictionary<string, XElement>();

        public static XElement Load(string name)
        {
            lock (Loaded)
            {
                XElement root;
                if (!Loaded.TryGetValue(name, out root))
                    using (Stream s = typeof(DataFiles).Assembly.GetManifestResourceStream(name))
                        Loaded[name] = root = XDocument.Load(s).Root;
                return root;
            }
        }

        public static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Same user: "DOMAIN/login", "DOMAIN\login" and "login" name the same one.</summary>
        public static bool SameUser(string a, string b)
        {
            return !string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b) && (Same(a, b) || Same(Login(a), Login(b)));
        }

        public static string Login(string user)
        {
            return user == null ? null : user.Substring(user.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }

        /// <summary>The user's entry of Users.xml, or null.</summary>
        public static XElement User(string user)
        {
            return Load("Users.xml").Elements("user").FirstOrDefault(u => SameUser((string)u.Attribute("id"), user));
        }
    }
}
