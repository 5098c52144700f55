// Stand-in support for the outside plugins: the record of every call made to the plugin stand-ins (analytics, offerwalls, web view, movie player).
using System.Collections.Generic;
using UnityEngine;

public static class PluginCalls
{
	/// <summary>Every plugin call in order, as "Type.member(args)"; tests read and clear it.</summary>
	public static readonly List<string> Log = new List<string>();

	internal static void Add(string call)
	{
		Log.Add(call);
		Debug.Log("[plugin] " + call);
	}
}
