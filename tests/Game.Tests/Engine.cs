// Test helpers: a clean engine for each test, frames, and the objects a test builds by name.
using System;
using System.IO;
using System.Reflection;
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

	// A popup as the scene has it: the component, its "bg" child and the widgets (labels and sprites) it reads.
	protected static GameObject Popup<T>(string name, params string[] widgets) where T : Component
	{
		GameObject popup = Scenes.Make(name, typeof(T));
		Child(popup, "bg");
		foreach (string w in widgets)
			At(popup, w, typeof(UILabel), typeof(UISprite));
		return popup;
	}

	// An object at a path under root, made as needed; the last one gets the components it lacks.
	protected static GameObject At(GameObject root, string path, params Type[] types)
	{
		GameObject g = root;
		foreach (string part in path.Split('/'))
		{
			Transform t = g.transform.FindChild(part);
			g = (t != null) ? t.gameObject : Child(g, part);
		}
		foreach (Type ty in types)
			if (g.GetComponent(ty) == null)
				g.AddComponent(ty);
		return g;
	}

	// A click on the button at a path under root (a popup button where the scene has none).
	protected static void Click(GameObject root, string path)
	{
		At(root, path, typeof(csBtPopup)).SendMessage("OnClick");
	}

	protected static string Label(GameObject root, string path)
	{
		return root.transform.FindChild(path).GetComponent<UILabel>().text;
	}

	// The player's dealers as a new app has them, and the language table loaded.
	protected static void ResetStatics()
	{
		typeof(csMyInvenData).GetField("m_MyDealerInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new csMyInvenData.csMyDealerInfo());
		csLanguageMng.LoadFile();
	}

	// Bundles of the server's as the patch scene leaves them: written to the data dir and registered.
	protected static void Bundle(GameServer.Server server, PATCHINFO_KIND kind, params string[] names)
	{
		foreach (string name in names)
		{
			string file = GameServer.Server.PatchDir + name + ".unity3d";
			st_PatchInfo info = default(st_PatchInfo);
			info.SetInfo(name, 1, server.Url + file, ".unity3d", kind);
			if (csUpdateInfo.IsContainAssetBundle_Info(name))
				csUpdateInfo.ReplaceAssetBundle_Info(info);
			else
				csUpdateInfo.SetAssetBundle_Info(info);
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, kind.ToString().ToLowerInvariant() + "_" + name + ".unity3d"), server.Files[file]);
		}
	}
}
