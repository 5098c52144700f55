// Stand-in for the Unity engine: WWW, WWWForm, AssetBundle (a zip archive), Resources, TextAsset and the plain prefab form.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];

		public TextAsset()
		{
		}

		internal TextAsset(string name, byte[] data)
		{
			this.name = name;
			this.data = data;
		}

		public string text { get { return Decode(data); } }
		public byte[] bytes { get { return data; } }

		internal static string Decode(byte[] b)
		{
			string s = Encoding.UTF8.GetString(b);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}
	}

	// Asset rules shared by Resources and AssetBundle. Untyped loads go by extension: text
	// (.txt .xml .csv .bytes .json) -> TextAsset, .prefab -> GameObject, image -> Texture,
	// .mat -> Material, anything else (sounds, no extension) -> AudioClip; a missing untyped
	// asset -> blank GameObject template. Other asked types get a blank placeholder.
	internal static class Assets
	{
		static readonly string[] textExt = { ".txt", ".xml", ".csv", ".bytes", ".json" };
		static readonly string[] imageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static bool IsText(string ext) { return Array.IndexOf(textExt, ext.ToLowerInvariant()) >= 0; }

		internal static Object Make(string name, string ext, byte[] data, Type type)
		{
			ext = ext.ToLowerInvariant();
			if (type == null || type == typeof(Object))
			{
				type = IsText(ext) ? typeof(TextAsset)
					: ext == ".prefab" || data == null ? typeof(GameObject)
					: Array.IndexOf(imageExt, ext) >= 0 ? typeof(Texture)
					: ext == ".mat" ? typeof(Material)
					: typeof(AudioClip);
			}
			if (type == typeof(TextAsset))
			{
				return data == null ? null : new TextAsset(name, data);
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject g = ext == ".prefab" && data != null ? Prefab(name, TextAsset.Decode(data)) : new GameObject(name, false);
				return type == typeof(GameObject) ? (Object)g : (g.GetComponent(type) ?? g.AddComponent(type));
			}
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
			{
				return null;
			}
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		// The plain prefab form: one line per object, "path/of/object: Component, Component",
		// the root written as "."; blank lines and lines starting with # are skipped.
		internal static GameObject Prefab(string name, string text)
		{
			GameObject root = new GameObject(name, false);
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				int colon = line.IndexOf(':');
				string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				GameObject g = root;
				if (path != ".")
				{
					foreach (string part in path.Split('/'))
					{
						Transform t = g.tr.Find(part);
						if ((object)t == null)
						{
							GameObject n = new GameObject(part, false);
							n.tr.up = g.tr;
							g.tr.kids.Add(n.tr);
							t = n.tr;
						}
						g = t.go;
					}
				}
				foreach (string tn in (colon < 0 ? string.Empty : line.Substring(colon + 1)).Split(','))
				{
					string typeName = tn.Trim();
					if (typeName.Length == 0)
					{
						continue;
					}
					Type ct = ComponentType(typeName);
					if (ct == null)
					{
						Debug.LogError("prefab " + name + ": no component type " + typeName);
					}
					else if (g.GetComponent(ct) == null || g.GetComponent(ct).GetType() != ct)
					{
						g.AddComponent(ct);
					}
				}
			}
			return root;
		}

		static Type ComponentType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found))
			{
				return found;
			}
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try
				{
					all = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					all = ex.Types;
				}
				foreach (Type t in all)
				{
					if (t != null && (t.FullName == name || (found == null && t.Name == name)) && typeof(Component).IsAssignableFrom(t))
					{
						found = t;
					}
				}
			}
			if (found != null)
			{
				types[name] = found;
			}
			return found;
		}
	}

	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path.ToLowerInvariant() + "|" + systemTypeInstance;
			Object o;
			if (cache.TryGetValue(key, out o) && o)
			{
				return o;
			}
			string file = FindFile(path, systemTypeInstance);
			// A path with no file still yields an object here. Untyped, GameObject and component
			// loads give a new blank GameObject, or a component added to one, and other concrete
			// Object types give a blank instance. Unity's Resources.Load returns null for a
			// missing asset.
			o = Assets.Make(Path.GetFileName(path), file == null ? string.Empty : Path.GetExtension(file), file == null ? null : File.ReadAllBytes(file), systemTypeInstance);
			if ((object)o != null)
			{
				cache[key] = o;
			}
			return o;
		}

		static string FindFile(string path, Type type)
		{
			string dir = Host.ResourcesPath;
			string[] parts = path.Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				dir = Match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i]);
				if (dir == null)
				{
					return null;
				}
			}
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string[] files = Directory.GetFiles(dir);
			string want = parts[parts.Length - 1];
			string best = null;
			foreach (string f in files)
			{
				if (!string.Equals(Path.GetFileNameWithoutExtension(f), want, StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				string ext = Path.GetExtension(f).ToLowerInvariant();
				bool fits = type == typeof(TextAsset) ? Assets.IsText(ext) : (type == typeof(GameObject) || (type != null && typeof(Component).IsAssignableFrom(type))) ? ext == ".prefab" : !ext.EndsWith(".meta");
				if (fits && (best == null || Path.GetFileNameWithoutExtension(f) == want))
				{
					best = f;
				}
			}
			return best;
		}

		static string Match(string[] candidates, string name)
		{
			string loose = null;
			foreach (string c in candidates)
			{
				string n = Path.GetFileName(c);
				if (n == name)
				{
					return c;
				}
				if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
				{
					loose = c;
				}
			}
			return loose;
		}
	}

	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal AssetBundle()
		{
		}

		/// <summary>
		/// Reads the bytes as a zip archive, with one asset per file entry keyed by its full path.
		/// Unity's asset bundles use Unity's own bundle format, which this stub does not read. Data
		/// that is not a zip archive gives null.
		/// </summary>
		internal static AssetBundle FromBytes(byte[] data)
		{
			try
			{
				AssetBundle b = new AssetBundle();
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
				{
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/"))
						{
							continue;
						}
						using (Stream s = e.Open())
						using (MemoryStream ms = new MemoryStream())
						{
							s.CopyTo(ms);
							b.entries[e.FullName] = ms.ToArray();
						}
					}
				}
				return b;
			}
			catch (InvalidDataException)
			{
				return null;
			}
		}

		public Object Load(string name) { return Load(name, null); }

		public Object Load(string name, Type type)
		{
			string entry = null;
			foreach (string key in entries.Keys)
			{
				if (key == name)
				{
					entry = key;
					break;
				}
				if (entry == null && (string.Equals(Path.GetFileNameWithoutExtension(key), name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileName(key), name, StringComparison.OrdinalIgnoreCase)))
				{
					entry = key;
				}
			}
			if (entry == null)
			{
				return null;
			}
			string cacheKey = entry + "|" + type;
			Object o;
			if (loaded.TryGetValue(cacheKey, out o) && o)
			{
				return o;
			}
			o = Assets.Make(name, Path.GetExtension(entry), entries[entry], type);
			if ((object)o != null)
			{
				loaded[cacheKey] = o;
			}
			return o;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (Object o in loaded.Values)
				{
					Scene.DestroyNow(o);
				}
			}
			loaded.Clear();
			entries.Clear();
			destroyed = true;
		}
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in fields)
				{
					sb.Append(sb.Length > 0 ? "&" : string.Empty).Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
		internal static int pending;
		readonly CancellationTokenSource cts;
		volatile bool done;
		volatile bool disposed;
		readonly int frame = Time.frame;
		string err;
		byte[] data = new byte[0];
		AssetBundle bundle;
		bool bundleRead;

		public WWW(string url) : this(url, (byte[])null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				ReadFile(url.Substring(7));
				return;
			}
			Interlocked.Increment(ref pending);
			cts = new CancellationTokenSource(TimeSpan.FromSeconds(Host.WWWTimeoutSeconds));
			Task.Run(() => Fetch(postData, headers, cts.Token));
		}

		public string url { get; private set; }
		// the network answers between frames: never in the frame the request was made
		public bool isDone { get { return done && Time.frame > frame; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return isDone ? TextAsset.Decode(data) : string.Empty; } }
		/// <summary>
		/// Only 0 or 1 here, with no value in between while a download runs, unlike Unity, which
		/// reports the fraction received so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (!isDone || err != null)
				{
					return null;
				}
				if (!bundleRead)
				{
					bundleRead = true;
					bundle = AssetBundle.FromBytes(data);
					if ((object)bundle == null)
					{
						Debug.LogError("The asset bundle '" + url + "' can't be loaded: not a bundle archive.");
					}
				}
				return bundle;
			}
		}

		public void Dispose()
		{
			disposed = true;
			if (!done && cts != null)
			{
				cts.Cancel();
			}
		}

		void ReadFile(string path)
		{
			path = Uri.UnescapeDataString(path).TrimStart('/');
			if (Path.DirectorySeparatorChar == '/')
			{
				path = "/" + path;
			}
			try
			{
				data = File.ReadAllBytes(path);
			}
			catch (Exception)
			{
				err = "Couldn't open file " + path;
			}
			done = true;
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers, CancellationToken ct)
		{
			string e = null;
			byte[] body = new byte[0];
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						{
							req.Content.Headers.Remove(h.Key);
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
						else
						{
							req.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
				using (HttpResponseMessage resp = await client.SendAsync(req, ct))
				{
					body = await resp.Content.ReadAsByteArrayAsync(ct);
					if (!resp.IsSuccessStatusCode)
					{
						e = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
			}
			catch (OperationCanceledException)
			{
				e = disposed ? "Aborted" : "Request timeout";
			}
			catch (Exception ex)
			{
				e = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
			}
			if (e != null && e.Trim().Length == 0)
			{
				e = "Request failed";
			}
			err = e;
			data = body;
			done = true;
			Interlocked.Decrement(ref pending);
		}
	}
}
