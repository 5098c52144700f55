// Stand-in for the Google Analytics v3 plugin: a component that records the session, user and screen calls.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession() { PluginCalls.Add("GoogleAnalyticsV3.StartSession"); }

	public void StopSession() { PluginCalls.Add("GoogleAnalyticsV3.StopSession"); }

	public void SetUserIDOverride(string userId) { PluginCalls.Add("GoogleAnalyticsV3.SetUserIDOverride(" + userId + ")"); }

	public void LogScreen(string title) { PluginCalls.Add("GoogleAnalyticsV3.LogScreen(" + title + ")"); }
}
