// Test helpers: a clean engine for each test, frames, and the objects a test builds by name.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		Host.Reset();
		Host.Log = s => { };
		Scenes.Register();
	}

	public virtual void Dispose()
	{
		Host.Reset();
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; ++i)
			Host.Frame();
	}

	protected static bool RunUntil(Func<bool> cond, int maxFrames = 3000)
	{
		return Host.RunUntil(cond, maxFrames);
	}

	// An object under parent, with the given components.
	protected static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject obj = Scenes.Make(name, components);
		if (parent != null)
			obj.transform.parent = parent.transform;
		return obj;
	}

	// A popup as the scene has it: the component and its "bg" child.
	protected static GameObject Popup<T>(string name) where T : Component
	{
		GameObject popup = Scenes.Make(name, typeof(T));
		Child(popup, "bg");
		return popup;
	}

	// An object at a path under root, made as needed; the last one gets the components.
	protected static GameObject At(GameObject root, string path, params Type[] types)
	{
		GameObject g = root;
		string[] parts = path.Split('/');
		for (int i = 0; i < parts.Length; ++i)
		{
			Transform t = g.transform.FindChild(parts[i]);
			g = (t != null) ? t.gameObject : Child(g, parts[i], (i == parts.Length - 1) ? types : new Type[0]);
		}
		return g;
	}

	protected static string Label(GameObject root, string path)
	{
		return root.transform.FindChild(path).GetComponent<UILabel>().text;
	}
}
