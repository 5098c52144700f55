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
}
