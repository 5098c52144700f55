// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and the Transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return (object)go == null ? null : go.tr; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		internal override string GetName() { return (object)go == null ? base.GetName() : go.name; }

		internal override void SetName(string value)
		{
			if ((object)go == null)
			{
				base.SetName(value);
			}
			else
			{
				go.name = value;
			}
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type) { return go.GetComponentInParent(type); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool en = true;
		internal bool enableCalled;

		public bool enabled
		{
			get { return en; }
			set
			{
				if (en == value)
				{
					return;
				}
				en = value;
				if ((object)go == null || !go.inScene || !go.activeInHierarchy || !awoken)
				{
					return;
				}
				if (value)
				{
					Scene.Wake(this);
				}
				else
				{
					Scene.Disable(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public MonoBehaviour()
		{
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = null;
			for (Type k = GetType(); k != null && m == null && k != typeof(MonoBehaviour); k = k.BaseType)
			{
				foreach (MethodInfo cand in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (cand.Name == methodName && typeof(IEnumerator).IsAssignableFrom(cand.ReturnType) && cand.GetParameters().Length == (value == null ? 0 : 1))
					{
						m = cand;
						break;
					}
				}
			}
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogError(ex.InnerException ?? ex);
				return null;
			}
			return Coroutines.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.method == methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.routine == routine); }
		public void StopAllCoroutines() { Coroutines.StopAll(this); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform up;
		internal readonly List<Transform> kids = new List<Transform>();
		Vector3 lpos;
		Quaternion lrot = Quaternion.identity;
		Vector3 lscale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return up; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (ReferenceEquals(p, up))
			{
				return;
			}
			for (Transform t = p; (object)t != null; t = t.up)
			{
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Cannot make " + name + " a child of itself.");
					return;
				}
			}
			bool was = go.activeInHierarchy;
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			if ((object)up != null)
			{
				up.kids.Remove(this);
			}
			up = p;
			if ((object)p != null)
			{
				p.kids.Add(this);
			}
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				lscale = (object)p == null ? ws : Div(ws, p.lossyScale);
			}
			Scene.ActiveChanged(go, was);
		}

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? a.x : a.x / b.x, b.y == 0f ? a.y : a.y / b.y, b.z == 0f ? a.z : a.z / b.z);
		}

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform k in t.kids)
				{
					if (k.name == part)
					{
						next = k;
						break;
					}
				}
				if ((object)next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return (object)up == null ? lscale : Vector3.Scale(up.lossyScale, lscale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return (object)up == null ? lpos : up.position + up.rotation * Vector3.Scale(up.lossyScale, lpos); }
			set { lpos = (object)up == null ? value : Div(Quaternion.Inverse(up.rotation) * (value - up.position), up.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return (object)up == null ? lrot : up.rotation * lrot; }
			set { lrot = (object)up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public void Rotate(Vector3 eulerAngles) { lrot = lrot * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	}
}
