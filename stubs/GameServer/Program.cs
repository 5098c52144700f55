// Stand-in for the game's web servers: the console start, `dotnet run --project stubs/GameServer -- --port 8080`.
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8080, seed = 1;
			string rdata = null, version = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
				case "--port": port = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
				case "--seed": seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
				case "--rdata": rdata = args[i + 1]; break;
				case "--version": version = args[i + 1]; break;
				default:
					Console.Error.WriteLine("usage: GameServer [--port N] [--seed N] [--rdata FILE] [--version x.y.z.w]");
					return 2;
				}
			}

			var server = new Server(rdata, seed);
			if (version != null)
			{
				server.State.EdgeVersion = version;
			}
			server.Start(port);
			Console.WriteLine("[server] listening on " + server.Url + " (URL manager: " + server.Url + " or " + server.Url + "urlmgr.php, "
				+ server.State.Deals.Count + " deals, edge version " + server.State.EdgeVersion + ")");

			var quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) =>
			{
				e.Cancel = true;
				quit.Set();
			};
			AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
			quit.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
