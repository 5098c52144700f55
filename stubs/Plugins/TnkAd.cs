// Stand-in for the Tnk offerwall plugin (TnkAd.Plugin, TnkAd.EventHandler): records the calls and answers the publish-state query on the handler object the caller names.
using UnityEngine;

namespace TnkAd
{
	public class Plugin
	{
		public static Plugin Instance = new Plugin();
		/// <summary>The publish state the query answers (a setting for the host and tests).</summary>
		public static int PublishState = 0;

		/// <summary>Answers at once: GameObject.Find(handlerName).SendMessage("onReturnQueryPublishState", PublishState).</summary>
		public void queryPublishState(string handlerName)
		{
			PluginCalls.Add("TnkAd.Plugin.queryPublishState(" + handlerName + ")");
			GameObject handler = GameObject.Find(handlerName);
			if (handler != null) handler.SendMessage("onReturnQueryPublishState", PublishState);
			else Debug.Log("TnkAd: no handler object " + handlerName);
		}

		public void setUserName(string name) { PluginCalls.Add("TnkAd.Plugin.setUserName(" + name + ")"); }
	}

	/// <summary>Base of the app's handler component; the plugin's answers arrive on these methods.</summary>
	public class EventHandler : MonoBehaviour
	{
		public virtual void onReturnQueryPublishState(int state) { }
	}
}
