// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization, not served here): BundleTable,
// BundleCollection, Bundle/ScriptBundle with Include, and Scripts.Render, which writes one <script> tag per
// file of the bundle (the files are served as they are, neither joined nor minified).
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System.Web.Optimization
{
    public static class BundleTable
    {
        private static readonly BundleCollection bundles = new BundleCollection();

        public static BundleCollection Bundles
        {
            get { return bundles; }
        }
    }

    public class BundleCollection : List<Bundle>
    {
        public new void Add(Bundle bundle)
        {
            RemoveAll(b => string.Equals(b.Path, bundle.Path, StringComparison.OrdinalIgnoreCase));
            base.Add(bundle);
        }

        public Bundle GetBundleFor(string bundleVirtualPath)
        {
            return this.FirstOrDefault(b => string.Equals(b.Path, bundleVirtualPath, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class Bundle
    {
        private readonly List<string> files = new List<string>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; private set; }

        public IList<string> Files
        {
            get { return files; }
        }

        public virtual Bundle Include(params string[] virtualPaths)
        {
            files.AddRange(virtualPaths);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath)
        {
        }
    }

    public static class Scripts
    {
        /// <summary>A &lt;script&gt; tag for each file of each named bundle; a path that names no bundle is written as a file.</summary>
        public static IHtmlString Render(params string[] paths)
        {
            var html = new StringBuilder();
            foreach (string path in paths)
            {
                Bundle bundle = BundleTable.Bundles.GetBundleFor(path);
                foreach (string file in bundle != null ? bundle.Files : (IEnumerable<string>)new[] { path })
                    html.AppendFormat("<script src=\"{0}\"></script>\r\n", HttpUtility.HtmlAttributeEncode(Url(file)));
            }
            return new HtmlString(html.ToString());
        }

        private static string Url(string virtualPath)
        {
            return virtualPath.StartsWith("~/") && HttpRuntime.AppDomainAppVirtualPath != null
                ? VirtualPathUtility.ToAbsolute(virtualPath)
                : virtualPath;
        }
    }
}
