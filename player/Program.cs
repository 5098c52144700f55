// The start: points the game at a server, sets the data folder, loads the first scene and runs frames.
using System;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string server = null, account = null, data = null, scene = "Scene_Logo";
		int frames = 3000;
		// Options are read as name/value pairs. A final name with no value is skipped without
		// error, so "--server U --frames" runs with the default 3000 frames.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
			case "--server": server = args[i + 1]; break;
			case "--account": account = args[i + 1]; break;
			case "--data": data = args[i + 1]; break;
			// int.Parse throws on a non-numeric count, so the program ends with an exception
			// rather than returning 2.
			case "--frames": frames = int.Parse(args[i + 1]); break;
			case "--scene": scene = args[i + 1]; break;
			default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		// Only the result-table tool scene may start without a server URL.
		if (server == null && scene != Scenes.TOOL_RESULT_TABLE)
		{
			Console.Error.WriteLine("usage: player --server URL [--account EMAIL] [--data DIR] [--frames N] [--scene NAME]");
			return 2;
		}

		if (server != null)
			csFlagDef.PRIDERIA_URL = server;
		if (account != null)
			Device.Account = account;
		// When --data is not given, this defaults to game-data under the system temp folder.
		// GetFullPath makes a relative --data absolute before it becomes persistentDataPath.
		data = Path.GetFullPath(data ?? Path.Combine(Path.GetTempPath(), "game-data"));
		Directory.CreateDirectory(data);
		Application.persistentDataPath = data;

		// Register runs before the first LoadScene so that Host.SceneLoader already points at
		// Scenes.Load.
		Scenes.Register();
		Host.LoadScene(scene);

		int n = 0;
		while (n < frames && !Host.QuitRequested)
		{
			// Every frame advances a fixed 1/30 s whatever the real time taken; the 2 ms sleep
			// only keeps the loop from spinning flat out.
			Host.Frame(1f / 30f);
			Thread.Sleep(2);
			n++;
		}
		Console.WriteLine(Host.QuitRequested ? "[player] quit after " + n + " frames" : "[player] stopped after " + n + " frames in " + Application.loadedLevelName);
		return 0;
	}
}
