/*
 * Builds an HTML control for views by reading a template from disk on every call and replacing
 * placeholder text in it with the caller's values.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class CustomHelper
    {
        public static MvcHtmlString Identification(string id, string etiqueta, bool Highlight, string size)
        {
			string StringResult = File.ReadAllText(HttpContext.Current.Server.MapPath(@"~\HtmlControls\identification.html"));
			StringResult = StringResult.Replace("[id]", id);
			StringResult = StringResult.Replace("etiquetalbl", etiqueta);
			// These are plain substring replacements. "size" changes every occurrence of that text
			// in the template, and "labelhighlight" is removed only when Highlight is false.
			if (!Highlight)
				StringResult = StringResult.Replace("labelhighlight", string.Empty);

			StringResult = StringResult.Replace("size", size);
			return new MvcHtmlString(StringResult);
        }
    }
} 
