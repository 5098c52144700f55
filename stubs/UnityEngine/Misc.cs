// Stand-in for the Unity engine: small classes (Screen, SystemInfo, Input, Camera, Physics, GUI, rendering, animation, audio, colliders, attributes) and Unity Ads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, unlike Unity, which reports the current size of the
		/// screen or window in pixels.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Host.DeviceUniqueIdentifier; } }
	}

	// No touches, no buttons; the mouse only through Host.SetMouse, keys only through Host.PressKey.
	public sealed class Input
	{
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static Touch GetTouch(int index) { return new Touch(); }
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseDown; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && Host.mouseWentDown; }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && Host.mouseWentUp; }
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 1f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
		/// <summary>
		/// Returns the point unchanged here, with no projection through the camera as Unity
		/// applies; WorldToScreenPoint below does the same.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public sealed class Physics
	{
		/// <summary>
		/// Always an empty array in this stub, whatever the ray or distance, unlike Unity, which
		/// returns a hit for each collider the ray crosses.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
	}

	public sealed class GUI
	{
		public static void Label(Rect position, string text)
		{
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	// Two material slots, as a card mesh has (front, back).
	public class Renderer : Component
	{
		public Material[] materials = { new Material(), new Material() };
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public sealed class AnimationState
	{
		public string name;
		public float length = 1f;
		public float speed = 1f;
		public float time;
	}

	// A clip plays from 0 at its speed and stops when its time runs past either end.
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;

		public bool isPlaying { get { return current != null; } }

		public AnimationState this[string name]
		{
			// An unknown name creates and stores a new state of length 1 here, unlike Unity, whose
			// Animation indexer gives null for a clip it does not have.
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
				{
					s = new AnimationState();
					s.name = name;
					states[name] = s;
				}
				return s;
			}
		}

		public bool Play()
		{
			foreach (string n in states.Keys)
			{
				return Play(n);
			}
			return false;
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (current != s)
			{
				s.time = 0f;
			}
			current = s;
			return true;
		}

		public void Stop()
		{
			if (current != null)
			{
				current.time = 0f;
			}
			current = null;
		}

		void Update()
		{
			if (current != null)
			{
				current.time += Time.deltaTime * current.speed;
				if (current.time > current.length || current.time < 0f)
				{
					Stop();
				}
			}
		}
	}

	public class AudioClip : Object
	{
		internal float length = 1f;

		// a destroyed clip throws, as the engine does, so a waiting loop ends
		public bool isReadyToPlay { get { if (destroyed) throw new InvalidOperationException("The AudioClip has been destroyed"); return true; } }
	}

	// Play makes it play for the clip's length (1 s for the stand-in's clips), or until Stop when looping.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		bool playing;
		double startTime;

		public bool isPlaying { get { return playing && clip && (loop || Time.exact - startTime < clip.length); } }

		public void Play()
		{
			playing = clip;
			startTime = Time.exact;
		}

		public void Stop() { playing = false; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = Vector2.one;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent)
		{
			m_Type1 = requiredComponent2;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2)
		{
			m_Type2 = requiredComponent3;
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	// Records each call; Show answers at once with Finished.
	public static class Advertisement
	{
		public static readonly List<string> Calls = new List<string>();

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode = false)
		{
			Calls.Add("Initialize " + appId);
			isInitialized = true;
		}

		public static bool IsReady(string zoneId = null) { return isInitialized; }

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Calls.Add("Show " + zoneId);
			Debug.Log("[ads] Show " + zoneId);
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Finished);
			}
		}

		internal static void Clear()
		{
			Calls.Clear();
			isInitialized = false;
		}
	}
}
