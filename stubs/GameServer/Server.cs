// Stand-in for the game's web servers: a tiny HTTP server on 127.0.0.1 (URL manager, center server, game server, patch files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Usable in-process: <c>var s = new Server(); s.Start(0); ... s.Url ... s.State ...; s.Stop();</c>
	/// Paths (case-insensitive):
	///   GET / or any path ending in urlmgr / urlmgr.php      URL manager JSON
	///   GET center/{findReserve|logReward}.php?json={...}   center server JSON
	///   POST/GET {endpoint}.asp / .php                         game server (GameState.Handle)
	///   GET game_patch/{any folder}/update_version.zip         bundle holding TextAsset update_version
	///   GET game_patch/files/{bundle}.unity3d, {movie}.mp4      (the URLs update_version and gallery_mvlist give)
	/// Anything else: 404.
	/// </summary>
	public class Server : IDisposable
	{
		public const string PatchDir = "game_patch/files/";
		/// <summary>Served at game_patch/{any folder}/update_version.zip (the folder the client asks for).</summary>
		public const string UpdateVersionFile = "update_version.zip";
		public const string CenterDir = "center/";
		public const string CenterExt = ".php";

		/// <summary>Bundles of kind ingame (the dealers also mainmenu) and what the code loads from each.
		/// Names ending .txt/.xml are text assets, .prefab the engine stand-in's plain prefab form; the others are blank placeholders.</summary>
		public static readonly Dictionary<string, string[]> BundleAssets = new Dictionary<string, string[]>();
		public static readonly string[] MainMenuBundles = { "linkapp", "gallery_mvlist", "gallery_dealers" };
		/// <summary>Movies the code plays from persistentDataPath, listed in update_version (kind ingame, ext .mp4).</summary>
		public static readonly string[] Movies;
		/// <summary>Gallery clips, listed only in gallery_mvlist (downloaded on demand).</summary>
		public static readonly string[] GalleryMovies;

		public GameState State { get; private set; }
		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }
		/// <summary>Every file served under PatchDir, by path (built at Start).</summary>
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		/// <summary>One line a request; set to null to keep quiet.</summary>
		public Action<string> Log = Console.WriteLine;

		readonly int m_nSeed;
		TcpListener m_Listener;
		Thread m_Thread;
		volatile bool m_bRunning;

		static Server()
		{
			var eff = new List<string> { "EFF_company_logo", "EFF_bt_click", "EFF_post_item", "EFF_card_recovery", "EFF_card_distribute",
				"EFF_rfc_work", "EFF_rfc_success", "EFF_rfc_fail", "EFF_rfc_work_talk", "EFF_rfc_success_talk", "EFF_rfc_fail_talk",
				"EFF_fever_full", "EFF_fever_text", "EFF_rolling", "EFF_rolling_select", "EFF_mg_box_mix", "EFF_mg_clear", "EFF_mg_box_open",
				"EFF_mg_balloon", "EFF_mg_inkballoon", "EFF_mg_bigballoon", "EFF_mg_cheer", "EFF_event_txt", "EFF_mg_fail" };
			var ment = new List<string> { "MNT_bat", "MNT_start", "MNT_player_more_card", "MNT_banker_more_card", "MNT_player", "MNT_banker",
				"MNT_player_win_s", "MNT_player_win_f", "MNT_banker_win_s", "MNT_banker_win_f", "MNT_tie_win_s", "MNT_tie_win_f", "MNT_congratulation" };
			var card = new List<string> { "ngui_atl_cards", "ngui_atl_cards_hide", "back" };
			var mv = new List<string> { "mv_charm_rfc_try", "mv_charm_rfc_success", "mv_charm_rfc_fail" };
			var gal = new List<string>();
			for (int i = 0; i <= 9; ++i)
			{
				ment.Add("MNT_" + i);
				ment.Add("MNT_player_" + i);
				ment.Add("MNT_banker_" + i);
				if (i > 0)
				{
					ment.Add("MNT_act_" + i);
				}
			}
			for (int n = 1; n <= 13; ++n)
			{
				foreach (string suit in new[] { "c_", "d_", "h_", "s_" })
				{
					card.Add(suit + n);
				}
			}
			foreach (char d in "abcdef")
			{
				eff.Add("EFF_dealer_sel_" + d);
				mv.Add("mv_" + d + "_sel");
				mv.Add("mv_" + d + "_seliddle");
				BundleAssets["dealer_" + d] = new[] { "ani_ch_dealer", "ngui_atl_mg_dealer_imsi", "ngui_atl_mg_dealer_s", "ngui_atl_lb_dealer_" + d };
			}
			foreach (char d in "abcd")
			{
				foreach (string kind in new[] { "bikini", "racing", "training" })
				{
					for (int i = 1; i <= 3; ++i)
					{
						gal.Add("mv_gal_" + d + "_" + kind + "_" + i);
					}
				}
				BundleAssets["snd_ment_" + d] = ment.ToArray();
			}
			BundleAssets["r_data"] = new[] { "r_data.txt" };
			BundleAssets["snd_effect"] = eff.ToArray();
			BundleAssets["snd_bgm"] = new[] { "BGM_lobby", "BGM_play", "BGM_bonusclip", "BGM_fever", "BGM_minigame" };
			BundleAssets["card"] = card.ToArray();
			BundleAssets["linkapp"] = new[] { "ngui_atl_linkapp", "pf_BtLinkApp.prefab" };
			BundleAssets["gallery_mvlist"] = new[] { "gallery_mvlist.xml" };
			BundleAssets["gallery_dealers"] = new[] { "ngui_atl_gal_dealers", "ngui_atl_gal_dealers_s" };
			Movies = mv.ToArray();
			GalleryMovies = gal.ToArray();
		}

		/// <summary>rDataPath: the deal table (default r_data.txt beside the program); seed: the server's random picks.</summary>
		public Server(string rDataPath = null, int seed = 1)
		{
			m_nSeed = seed;
			State = new GameState(seed);
			string path = rDataPath ?? Path.Combine(AppContext.BaseDirectory, "r_data.txt");
			if (!File.Exists(path))
			{
				path = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location) ?? ".", "r_data.txt");
			}
			State.LoadDeals(File.ReadAllLines(path));
		}

		/// <summary>Starts listening on 127.0.0.1:port (0 = any free port; Port tells which) and builds the patch files.</summary>
		public void Start(int port)
		{
			m_Listener = new TcpListener(IPAddress.Loopback, port);
			m_Listener.Start();
			Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
			State.BaseUrl = Url;
			BuildFiles();
			m_bRunning = true;
			m_Thread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer" };
			m_Thread.Start();
		}

		/// <summary>A new state, as a new server starts with (members, settings, random picks), on the same deals, port and patch files.</summary>
		public void Reset()
		{
			GameState state = new GameState(m_nSeed);
			state.Deals.AddRange(State.Deals);
			state.BaseUrl = State.BaseUrl;
			State = state;
		}

		public void Stop()
		{
			m_bRunning = false;
			if (m_Listener != null)
			{
				m_Listener.Stop();
				m_Listener = null;
			}
			if (m_Thread != null)
			{
				m_Thread.Join(2000);
				m_Thread = null;
			}
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>The URL manager reply (PRIDERIA): the game server root, the center server and its extension.</summary>
		public string UrlManagerJson()
		{
			return "{\"webServerURL_G001\":\"" + Url + "\",\"webServerURL_KAH\":\"" + Url + CenterDir + "\",\"webServerExt_KAH\":\"" + CenterExt
				+ "\",\"gcmServerURL_KAH\":\"" + Url + "gcm/\"}";
		}

		// ---------------------------------------------------------------------------------------
		// Patch files
		// ---------------------------------------------------------------------------------------
		void BuildFiles()
		{
			Files.Clear();
			var xml = new StringBuilder("<update>\n\t<total>" + State.EdgeVersion + "</total>\n\t<file name=\"bundle\">\n");
			foreach (var b in BundleAssets)
			{
				string url = "-ROOT_URL-" + PatchDir + b.Key + ".unity3d";
				bool ingame = !MainMenuBundles.Contains(b.Key), mainmenu = !ingame || b.Key.StartsWith("dealer_", StringComparison.Ordinal);
				xml.Append(Code(b.Key, ".unity3d", ingame ? url : string.Empty, mainmenu ? url : string.Empty));
				Files[PatchDir + b.Key + ".unity3d"] = Zip(b.Value.Select(a => new KeyValuePair<string, string>(a, AssetText(a))));
			}
			xml.Append("\t</file>\n\t<file name=\"movie\">\n");
			foreach (string mv in Movies)
			{
				xml.Append(Code(mv, ".mp4", "-ROOT_URL-" + PatchDir + mv + ".mp4", string.Empty));
			}
			xml.Append("\t</file>\n</update>\n");
			foreach (string mv in Movies.Concat(GalleryMovies))
			{
				// A movie is a blank placeholder too; it is a (one blank entry) zip so that reading it as a bundle never fails.
				Files[PatchDir + mv + ".mp4"] = Zip(new[] { new KeyValuePair<string, string>(mv, string.Empty) });
			}
			Files[UpdateVersionFile] = Zip(new[] { new KeyValuePair<string, string>("update_version.xml", xml.ToString()) });
		}

		string AssetText(string asset)
		{
			if (asset == "r_data.txt")
			{
				return string.Join("\n", State.Deals.Select(d => d.Line)) + "\n";
			}
			if (asset == "gallery_mvlist.xml")
			{
				// The gallery reads these URLs as they are (no -ROOT_URL- substitution).
				var xml = new StringBuilder("<update>\n\t<file name=\"gallery\">\n");
				foreach (string mv in GalleryMovies)
				{
					xml.Append(Code(mv, ".mp4", Url + PatchDir + mv + ".mp4", string.Empty));
				}
				return xml.Append("\t</file>\n</update>\n").ToString();
			}
			if (asset == "pf_BtLinkApp.prefab")
			{
				// The link-app button: the sprites csLobbyManager.CreateLinkApp and csBtLinkApp read.
				return "bg: UISprite\nbg/ico: UISprite\nbg/ico/effect: UISprite\n";
			}
			return string.Empty;
		}

		static string Code(string name, string ext, string ingame, string mainmenu)
		{
			Func<string, string, string> kind = (k, url) => "\t\t\t<" + k + "><ext name=\"" + ext + "\"/><url><android>" + url + "</android></url></" + k + ">\n";
			return "\t\t<code name=\"" + name + "\">\n\t\t\t<ver>1</ver>\n" + kind("ingame", ingame) + kind("store", string.Empty) + kind("mainmenu", mainmenu) + "\t\t</code>\n";
		}

		/// <summary>A stand-in asset bundle: a zip archive, one entry an asset.</summary>
		public static byte[] Zip(IEnumerable<KeyValuePair<string, string>> entries)
		{
			using (var ms = new MemoryStream())
			{
				using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
				{
					foreach (var e in entries)
					{
						using (var w = new StreamWriter(zip.CreateEntry(e.Key).Open(), new UTF8Encoding(false)))
						{
							w.Write(e.Value);
						}
					}
				}
				return ms.ToArray();
			}
		}

		// ---------------------------------------------------------------------------------------
		// HTTP
		// ---------------------------------------------------------------------------------------
		void AcceptLoop()
		{
			while (m_bRunning)
			{
				TcpClient client;
				try
				{
					client = m_Listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					break;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = 10000;
					client.SendTimeout = 10000;
					NetworkStream ns = client.GetStream();
					var rd = new Reader(ns);
					string[] line = (rd.Line() ?? string.Empty).Split(' ');
					if (line.Length < 2)
					{
						return;
					}
					var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					for (string h = rd.Line(); !string.IsNullOrEmpty(h); h = rd.Line())
					{
						int c = h.IndexOf(':');
						if (c > 0)
						{
							headers[h.Substring(0, c).Trim()] = h.Substring(c + 1).Trim();
						}
					}
					string v;
					if (headers.TryGetValue("Expect", out v) && v.StartsWith("100", StringComparison.Ordinal))
					{
						Write(ns, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
					}
					byte[] body = new byte[0];
					if (headers.TryGetValue("Transfer-Encoding", out v) && v.ToLowerInvariant().Contains("chunked"))
					{
						body = rd.Chunked();
					}
					else if (headers.TryGetValue("Content-Length", out v))
					{
						body = rd.Bytes(int.Parse(v, CultureInfo.InvariantCulture));
					}

					string target = line[1], path = target, query = string.Empty;
					int q = target.IndexOf('?');
					if (q >= 0)
					{
						path = target.Substring(0, q);
						query = target.Substring(q + 1);
					}
					if (path.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
					{
						int s = path.IndexOf('/', 7);
						path = s >= 0 ? path.Substring(s) : "/";
					}
					path = WebUtility.UrlDecode(path).TrimStart('/');
					var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					ParseForm(query, form);
					string type;
					headers.TryGetValue("Content-Type", out type);
					if (type != null && type.ToLowerInvariant().Contains("multipart/form-data"))
					{
						ParseMultipart(body, type, form);
					}
					else
					{
						ParseForm(Encoding.UTF8.GetString(body), form);
					}

					int status = 200;
					string ctype = "text/plain; charset=utf-8";
					byte[] reply;
					string shown;
					try
					{
						Answer(line[0], path, query, form, ref status, ref ctype, out reply, out shown);
					}
					catch (Exception e)
					{
						status = 500;
						ctype = "text/plain; charset=utf-8";
						shown = "error: " + e.Message;
						reply = Encoding.UTF8.GetBytes(shown);
					}
					// logged before the answer goes out: whoever has the answer finds its line
					if (Log != null)
					{
						string fields = string.Join(" ", form.Select(kv => kv.Key + "=" + Cut(kv.Value, 40)));
						Log("[server] " + line[0] + " /" + path + (fields.Length > 0 ? " " + fields : string.Empty) + " -> " + status + " " + Cut(shown, 160));
					}
					string reason = (status == 200) ? " OK" : (status == 404) ? " Not Found" : " Internal Server Error";
					Write(ns, Encoding.ASCII.GetBytes("HTTP/1.1 " + status + reason + "\r\nContent-Type: " + ctype
						+ "\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n"));
					Write(ns, reply);
				}
				catch (Exception e)
				{
					if (Log != null)
					{
						Log("[server] connection error: " + e.Message);
					}
				}
			}
		}

		void Answer(string method, string path, string query, Dictionary<string, string> form, ref int status, ref string ctype, out byte[] reply, out string shown)
		{
			string lower = path.ToLowerInvariant(), text = null;
			byte[] file;
			if (lower.Length == 0 || lower.EndsWith("urlmgr", StringComparison.Ordinal) || lower.EndsWith("urlmgr.php", StringComparison.Ordinal))
			{
				text = UrlManagerJson();
				ctype = "application/json";
			}
			else if (lower.StartsWith(CenterDir, StringComparison.Ordinal) && lower.EndsWith(CenterExt, StringComparison.Ordinal))
			{
				string json;
				form.TryGetValue("json", out json);
				lock (State)
				{
					text = State.Center(path.Substring(CenterDir.Length, path.Length - CenterDir.Length - CenterExt.Length), json ?? string.Empty);
				}
				ctype = "application/json";
			}
			else if (Files.TryGetValue(path, out file) || (lower.StartsWith("game_patch/", StringComparison.Ordinal)
				&& lower.EndsWith("/" + UpdateVersionFile, StringComparison.Ordinal) && Files.TryGetValue(UpdateVersionFile, out file)))
			{
				reply = file;
				shown = "(" + file.Length + " bytes)";
				ctype = "application/octet-stream";
				return;
			}
			else if (lower.EndsWith(".asp", StringComparison.Ordinal) || lower.EndsWith(".php", StringComparison.Ordinal))
			{
				lock (State)
				{
					text = State.Handle(path, form);
				}
			}
			if (text == null)
			{
				status = 404;
				text = "not found";
				ctype = "text/plain; charset=utf-8";
			}
			reply = Encoding.UTF8.GetBytes(text);
			shown = text;
		}

		static void ParseForm(string s, Dictionary<string, string> form)
		{
			foreach (string pair in s.Split('&'))
			{
				if (pair.Length == 0)
				{
					continue;
				}
				int e = pair.IndexOf('=');
				string k = WebUtility.UrlDecode(e < 0 ? pair : pair.Substring(0, e));
				form[k] = e < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(e + 1));
			}
		}

		static void ParseMultipart(byte[] body, string type, Dictionary<string, string> form)
		{
			int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (b < 0)
			{
				return;
			}
			string boundary = "--" + type.Substring(b + 9).Split(';')[0].Trim().Trim('"');
			string all = Encoding.Latin1.GetString(body);
			foreach (string part in all.Split(new[] { boundary }, StringSplitOptions.None))
			{
				int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (split < 0)
				{
					continue;
				}
				string head = part.Substring(0, split);
				int n = head.IndexOf("name=\"", StringComparison.OrdinalIgnoreCase);
				if (n < 0)
				{
					continue;
				}
				string name = head.Substring(n + 6, head.IndexOf('"', n + 6) - n - 6);
				string val = part.Substring(split + 4);
				if (val.EndsWith("\r\n", StringComparison.Ordinal))
				{
					val = val.Substring(0, val.Length - 2);
				}
				form[name] = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(val));
			}
		}

		static void Write(Stream s, byte[] data)
		{
			s.Write(data, 0, data.Length);
			s.Flush();
		}

		static string Cut(string s, int max)
		{
			s = (s ?? string.Empty).Replace("\r", " ").Replace("\n", " ");
			return s.Length <= max ? s : s.Substring(0, max) + "...";
		}

		/// <summary>Reads lines, exact byte counts and chunked bodies off the connection.</summary>
		sealed class Reader
		{
			readonly Stream m_Stream;
			readonly byte[] m_Buf = new byte[8192];
			int m_nPos, m_nLen;

			public Reader(Stream s)
			{
				m_Stream = s;
			}

			int Next()
			{
				if (m_nPos == m_nLen)
				{
					m_nLen = m_Stream.Read(m_Buf, 0, m_Buf.Length);
					m_nPos = 0;
					if (m_nLen <= 0)
					{
						m_nLen = 0;
						return -1;
					}
				}
				return m_Buf[m_nPos++];
			}

			public string Line()
			{
				var bytes = new List<byte>();
				int c;
				while ((c = Next()) >= 0 && c != '\n')
				{
					if (c != '\r')
					{
						bytes.Add((byte)c);
					}
					if (bytes.Count > 65536)
					{
						throw new IOException("line too long");
					}
				}
				return (c < 0 && bytes.Count == 0) ? null : Encoding.UTF8.GetString(bytes.ToArray());
			}

			public byte[] Bytes(int n)
			{
				byte[] r = new byte[n];
				for (int i = 0; i < n; ++i)
				{
					int c = Next();
					if (c < 0)
					{
						throw new IOException("body cut short");
					}
					r[i] = (byte)c;
				}
				return r;
			}

			public byte[] Chunked()
			{
				var ms = new MemoryStream();
				while (true)
				{
					string size = (Line() ?? "0").Split(';')[0].Trim();
					int n = int.Parse(size.Length > 0 ? size : "0", NumberStyles.HexNumber, CultureInfo.InvariantCulture);
					if (n == 0)
					{
						while (!string.IsNullOrEmpty(Line()))
						{
						}
						return ms.ToArray();
					}
					byte[] part = Bytes(n);
					ms.Write(part, 0, part.Length);
					Line();
				}
			}
		}
	}
}
