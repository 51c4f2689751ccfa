/*
 * Registers a script bundle at the virtual path ~/bundles/moneymask that serves the jQuery money
 * mask script.
 */
using System.Web.Optimization;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.App_Start
{
	public class MoneyMaskBundleConfig
	{
		public static void RegisterBundles()
		{
			BundleTable.Bundles.Add(new ScriptBundle("~/bundles/moneymask").Include(
						"~/Scripts/jquery.moneymask.js"));
		}
	}
}
