// Stand-in for the Unity engine: Object, GameObject and the live scene (activation, messages, destroy, instantiate, find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = string.Empty;
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objName; }
		internal virtual void SetName(string value) { objName = value; }
		internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		internal Object CloneRaw() { return (Object)MemberwiseClone(); }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = !Alive(a);
			bool bn = !Alive(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o)
		{
			if (o != null && !(o is Object))
			{
				return false;
			}
			return this == (Object)o;
		}

		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (Alive(obj))
			{
				Scene.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.exact + t));
			}
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Scene.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).go : null);
			if ((object)go != null)
			{
				go.keep = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Scene.Live(type))
			{
				return o;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type) { return new List<Object>(Scene.Live(type)).ToArray(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Scene.Live(typeof(T)))
			{
				list.Add((T)o);
			}
			return list.ToArray();
		}

		public static Object Instantiate(Object original) { return Scene.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Scene.Instantiate(original, true, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal readonly Transform tr;
		internal bool inScene;
		internal bool keep;
		internal bool selfActive = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool live)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			inScene = live;
			if (live)
			{
				Scene.objects.Add(this);
			}
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && ((object)tr.up == null || tr.up.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == selfActive || destroyed)
			{
				return;
			}
			bool was = activeInHierarchy;
			selfActive = value;
			Scene.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent: cannot add '" + type + "' to " + name);
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (t != null && GetComponent(t) == null)
					{
						AddComponent(t);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (inScene && activeInHierarchy)
			{
				Scene.Wake(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
			{
				return null;
			}
			Component c = GetComponent(type);
			if ((object)c != null)
			{
				return c;
			}
			foreach (Transform child in tr.kids)
			{
				c = child.go.GetComponentInChildren(type);
				if ((object)c != null)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = tr; (object)t != null; t = t.up)
			{
				if (t.go.activeInHierarchy)
				{
					Component c = t.go.GetComponent(type);
					if ((object)c != null)
					{
						return c;
					}
				}
			}
			return null;
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public void SendMessage(string methodName) { Scene.Send(this, methodName, null); }
		public void SendMessage(string methodName, object value) { Scene.Send(this, methodName, value); }

		public static GameObject Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			bool rootOnly = name.StartsWith("/");
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (go.destroyed || go.name != first || !go.activeInHierarchy || (rootOnly && (object)go.tr.up != null))
				{
					continue;
				}
				Transform t = slash < 0 ? go.tr : go.tr.Find(path.Substring(slash + 1));
				if ((object)t != null && t.go.activeInHierarchy)
				{
					return t.go;
				}
			}
			return null;
		}
	}

	// The live scene: every GameObject created with new or Instantiate, until destroyed.
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string), MethodInfo> msgCache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static IEnumerable<Object> Live(Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					yield return go;
				}
				foreach (Component c in go.comps)
				{
					if (type.IsInstanceOfType(c))
					{
						yield return c;
					}
				}
			}
		}

		// The parameterless method of that name, most derived first, whatever its access.
		internal static MethodInfo Message(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo found;
			if (msgCache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(All))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == 0)
					{
						found = m;
						break;
					}
				}
			}
			msgCache[key] = found;
			return found;
		}

		internal static void Call(Component c, string name)
		{
			MethodInfo m = Message(c.GetType(), name);
			if (m != null)
			{
				Invoke(c, m, null);
			}
		}

		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			object result;
			try
			{
				result = m.Invoke(c, args);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogError(ex.InnerException ?? ex);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && c is MonoBehaviour)
			{
				((MonoBehaviour)c).StartCoroutine(routine);
			}
		}

		internal static void Send(GameObject go, string name, object value)
		{
			bool received = false;
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.comps.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed)
					{
						received |= SendTo(c, name, value);
					}
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		static bool SendTo(Component c, string name, object value)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo none = null;
				MethodInfo one = null;
				bool any = false;
				foreach (MethodInfo m in t.GetMethods(All))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0)
					{
						none = m;
						any = true;
					}
					else if (ps.Length == 1)
					{
						any = true;
						Type pt = ps[0].ParameterType;
						if (value != null ? pt.IsInstanceOfType(value) : !pt.IsValueType)
						{
							one = m;
						}
					}
				}
				if (!any)
				{
					continue;
				}
				if (one != null && (value != null || none == null))
				{
					Invoke(c, one, new[] { value });
				}
				else if (none != null)
				{
					Invoke(c, none, null);
				}
				else
				{
					Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + " with argument " + (value ?? "null"));
				}
				return true;
			}
			return false;
		}

		internal static void Wake(Component c)
		{
			if (c.destroyed || !c.go.activeInHierarchy)
			{
				return;
			}
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.en && !b.enableCalled && !c.destroyed && c.go.activeInHierarchy)
			{
				b.enableCalled = true;
				Call(c, "OnEnable");
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (b.enableCalled)
			{
				b.enableCalled = false;
				Call(b, "OnDisable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (!go.inScene)
			{
				return;
			}
			bool now = go.activeInHierarchy;
			if (now && !was)
			{
				Activate(go);
			}
			else if (was && !now)
			{
				Deactivate(go);
			}
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.comps.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					return;
				}
				Wake(c);
			}
			foreach (Transform child in go.tr.kids.ToArray())
			{
				if (child.go.selfActive && go.activeInHierarchy)
				{
					Activate(child.go);
				}
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.comps.ToArray())
			{
				if (c is Behaviour)
				{
					Disable((Behaviour)c);
				}
				if (c is MonoBehaviour)
				{
					Coroutines.StopAll((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.tr.kids.ToArray())
			{
				if (child.go.selfActive)
				{
					Deactivate(child.go);
				}
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o))
			{
				return;
			}
			GameObject go = o as GameObject;
			Component c = o as Component;
			if ((object)go != null)
			{
				if (go.inScene && go.activeInHierarchy)
				{
					Deactivate(go);
				}
				Transform up = go.tr.up;
				if ((object)up != null)
				{
					up.kids.Remove(go.tr);
					go.tr.up = null;
				}
				Kill(go);
			}
			else if ((object)c != null && (object)c.go != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
					return;
				}
				if (c is Behaviour)
				{
					Disable((Behaviour)c);
				}
				if (c is MonoBehaviour)
				{
					Coroutines.StopAll((MonoBehaviour)c);
				}
				if (c.awoken)
				{
					Call(c, "OnDestroy");
				}
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else
			{
				o.destroyed = true;
			}
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.comps.ToArray())
			{
				if (c.awoken)
				{
					Call(c, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.tr.kids.ToArray())
			{
				Kill(child.go);
			}
		}

		internal static void EndOfFrameDestroys()
		{
			for (int i = 0; i < destroyQueue.Count; i++)
			{
				KeyValuePair<Object, double> e = destroyQueue[i];
				if (e.Value <= Time.exact + 1e-6)
				{
					destroyQueue.RemoveAt(i--);
					DestroyNow(e.Key);
				}
			}
		}

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!Object.Alive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
			if ((object)src == null)
			{
				Object copy = original.CloneRaw();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Value is Component && !(pair.Value is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			root.tr.localPosition = place ? position : src.tr.position;
			root.tr.localRotation = place ? rotation : src.tr.rotation;
			MakeLive(root);
			if (root.activeInHierarchy)
			{
				Activate(root);
			}
			return (original is Component) ? map[original] : root;
		}

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name, false);
			g.selfActive = src.selfActive;
			map[src] = g;
			map[src.tr] = g.tr;
			g.tr.localPosition = src.tr.localPosition;
			g.tr.localRotation = src.tr.localRotation;
			g.tr.localScale = src.tr.localScale;
			if ((object)parent != null)
			{
				g.tr.up = parent.tr;
				parent.tr.kids.Add(g.tr);
			}
			foreach (Component c in src.comps)
			{
				if (c is Transform)
				{
					continue;
				}
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				if (c is Behaviour)
				{
					((Behaviour)n).en = ((Behaviour)c).en;
				}
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.tr.kids)
			{
				CloneTree(child.go, g, map);
			}
			return g;
		}

		// Copies what a prefab would carry: public fields; containers are
		// copied, and references into the cloned tree point at the clones.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(All))
				{
					// Unity's Instantiate also copies non-public fields marked SerializeField;
					// this check leaves those fields at the values the new component's constructor
					// gives.
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic)
					{
						continue;
					}
					object v = f.GetValue(from);
					if (v is IDictionary)
					{
						continue;
					}
					if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							a.SetValue(Remap(a.GetValue(i), map), i);
						}
						v = a;
					}
					else if (v is IList && v.GetType().IsGenericType)
					{
						IList l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v)
						{
							l.Add(Remap(e, map));
						}
						v = l;
					}
					// A field holding an instance of an ordinary class gets the same reference
					// here, so the clone and the original share that object; Unity deep-copies
					// instances of Serializable classes for the clone.
					f.SetValue(to, Remap(v, map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object n;
			return (object)o != null && map.TryGetValue(o, out n) ? n : v;
		}

		static void MakeLive(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			foreach (Transform child in go.tr.kids)
			{
				MakeLive(child.go);
			}
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if ((object)go.tr.up == null)
				{
					DestroyNow(go);
				}
			}
			foreach (GameObject go in objects.ToArray())
			{
				DestroyNow(go);
			}
			objects.Clear();
			destroyQueue.Clear();
		}
	}
}
