// Stand-in for the Unity engine: the player loop (Host), Time, coroutines, Application and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> SceneLoader;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static Action<string> Log = Console.WriteLine;
		public static float WWWTimeoutSeconds = 15f;
		public static string DeviceUniqueIdentifier = "00000000-0000-0000-0000-000000000001";
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		internal static Vector3 mousePosition;
		internal static bool mouseDown;
		static bool mouseWasDown;
		internal static bool mouseWentDown, mouseWentUp;

		public static bool QuitRequested { get; internal set; }

		// Input.GetKeyDown(key) is true during the next frame only.
		public static void PressKey(KeyCode key) { keysPressed.Add(key); }

		// Input.mousePosition and Input.GetMouseButton(0) give these until the next call; Fire1 goes down or up on the next frame.
		public static void SetMouse(Vector3 position, bool pressed) { mousePosition = position; mouseDown = pressed; }

		public static void LoadScene(string name) { Application.LoadLevel(name); }

		public static void Frame(float deltaTime = 1f / 30f)
		{
			Time.frame++;
			Time.dt = deltaTime * Time.timeScale;
			Time.exact += Time.dt;
			keysDown.Clear();
			keysDown.UnionWith(keysPressed);
			keysPressed.Clear();
			mouseWentDown = mouseDown && !mouseWasDown;
			mouseWentUp = !mouseDown && mouseWasDown;
			mouseWasDown = mouseDown;
			RunStarts();
			Each("Update");
			Coroutines.RunFrame();
			Each("LateUpdate");
			Scene.EndOfFrameDestroys();
			Application.EndOfFrame();
			keysDown.Clear();
		}

		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (GameObject go in Scene.objects.ToArray())
				{
					foreach (Component c in go.comps.ToArray())
					{
						Behaviour b = c as Behaviour;
						if (b != null && !b.started && b.awoken && b.en && b.enableCalled && !b.destroyed && go.activeInHierarchy)
						{
							b.started = true;
							any = true;
							Scene.Call(b, "Start");
						}
					}
				}
			}
		}

		static void Each(string message)
		{
			foreach (GameObject go in Scene.objects.ToArray())
			{
				foreach (Component c in go.comps.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.started && b.en && !b.destroyed && go.activeInHierarchy)
					{
						Scene.Call(b, message);
					}
				}
			}
		}

		public static bool RunUntil(Func<bool> cond, int maxFrames, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (cond())
				{
					return true;
				}
				Frame(deltaTime);
				// the network answers between frames: a request in flight is waited for, up to the WWW timeout
				AwaitNetwork();
			}
			return cond();
		}

		static void AwaitNetwork()
		{
			DateTime start = DateTime.UtcNow;
			while (WWW.pending > 0 && (DateTime.UtcNow - start).TotalSeconds < WWWTimeoutSeconds)
			{
				Thread.Sleep(1);
			}
		}

		public static void Reset()
		{
			// no answer to a request made before the reset comes after it
			AwaitNetwork();
			Coroutines.list.Clear();
			Scene.Clear();
			Coroutines.list.Clear();
			Application.pending = null;
			Application.level = string.Empty;
			Time.exact = 0;
			Time.frame = 0;
			Time.dt = 0f;
			Time.timeScale = 1f;
			QuitRequested = false;
			keysDown.Clear();
			keysPressed.Clear();
			mousePosition = Vector3.zero;
			mouseDown = mouseWasDown = mouseWentDown = mouseWentUp = false;
			Random.rng = new System.Random(1);
			Resources.cache.Clear();
			UnityEngine.Advertisements.Advertisement.Clear();
			Device.ClearPurchase();
		}
	}

	public sealed class Time
	{
		internal static double exact;
		internal static int frame;
		internal static float dt;

		public static float time { get { return (float)exact; } }
		public static float deltaTime { get { return dt; } }
		public static float timeScale { get; set; } = 1f;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal object wait;
		internal int yieldFrame;
		internal double until;

		internal Coroutine()
		{
		}
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> list = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (owner.destroyed || (object)owner.go == null || !owner.go.inScene || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.method = method;
			list.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception ex)
			{
				Debug.LogError(ex);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				return;
			}
			co.wait = co.routine.Current;
			co.yieldFrame = Time.frame;
			WaitForSeconds w = co.wait as WaitForSeconds;
			if (w != null)
			{
				co.until = Time.exact + w.seconds;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (Time.frame <= co.yieldFrame)
			{
				return false;
			}
			object w = co.wait;
			if (w is WaitForSeconds)
			{
				return Time.exact + 1e-5 >= co.until;
			}
			if (w is WWW)
			{
				return ((WWW)w).isDone;
			}
			if (w is Coroutine)
			{
				return ((Coroutine)w).done;
			}
			return true;
		}

		internal static void RunFrame()
		{
			foreach (Coroutine co in list.ToArray())
			{
				if (co.done)
				{
					continue;
				}
				if (co.owner.destroyed || co.owner.go.destroyed || !co.owner.go.activeInHierarchy)
				{
					co.done = true;
				}
				else if (Ready(co))
				{
					Step(co);
				}
			}
			list.RemoveAll(c => c.done);
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in list)
			{
				if (ReferenceEquals(co.owner, owner) && match(co))
				{
					co.done = true;
				}
			}
		}

		internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }
	}

	public sealed class Application
	{
		internal static string level = string.Empty;
		internal static string pending;

		public static string loadedLevelName { get { return level; } }
		public static bool isLoadingLevel { get { return pending != null; } }

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Host.PersistentDataPath);
				return Host.PersistentDataPath;
			}
			// Unity's Application.persistentDataPath has no setter, but this stub lets it be set.
			set { Host.PersistentDataPath = value; }
		}

		public static void LoadLevel(string name) { pending = name; }
		/// <summary>
		/// Only logs the address, where Unity opens it with the device's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Host.Log("[url] " + url); }

		/// <summary>
		/// Only logs and raises Host.QuitRequested, and nothing stops, where Unity closes the
		/// player.
		/// </summary>
		public static void Quit()
		{
			Host.Log("[quit]");
			Host.QuitRequested = true;
		}

		internal static void EndOfFrame()
		{
			if (pending == null)
			{
				return;
			}
			string name = pending;
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if ((object)go.tr.up == null && !go.keep)
				{
					Scene.DestroyNow(go);
				}
			}
			pending = null;
			level = name;
			Host.Log("[scene] " + name);
			if (Host.SceneLoader != null)
			{
				try
				{
					Host.SceneLoader(name);
				}
				catch (Exception ex)
				{
					Debug.LogError(ex);
				}
			}
		}
	}

	public sealed class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Host.Log?.Invoke(Text(message)); }
		/// <summary>
		/// Here and in the LogError overload below, the context object is ignored, where Unity uses
		/// it to point at that object in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Host.Log?.Invoke("ERROR: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
	}
}
