// Stand-in for the NAS offerwall plugin (Nas.Plugin): records init and open.
namespace Nas
{
	public class Plugin
	{
		public static Plugin Instance = new Plugin();

		public void init(bool flag, string text) { PluginCalls.Add("Nas.Plugin.init(" + flag + ", " + text + ")"); }

		public void open(string userId) { PluginCalls.Add("Nas.Plugin.open(" + userId + ")"); }
	}
}
