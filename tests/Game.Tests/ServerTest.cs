// Test helpers: the server stand-in on a free loopback port, one for the run with a new state for each test, the game pointed at it, and a logged-in member.
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

public abstract class ServerTest : EngineTest
{
	static readonly GameServer.Server Shared = StartShared();
	protected readonly GameServer.Server Server;
	protected readonly string DataDir;

	// csUpdateInfo.URL_UPDATE_VERSION_XML reads ROOT_URL once, at the type's first use: this server's, from the start.
	static GameServer.Server StartShared()
	{
		GameServer.Server server = new GameServer.Server();
		server.Start(0);
		csFlagDef.ROOT_URL = server.Url;
		RuntimeHelpers.RunClassConstructor(typeof(csUpdateInfo).TypeHandle);
		return server;
	}

	protected ServerTest()
	{
		Server = Shared;
		Server.Log = null;
		Server.Reset();
		csFlagDef.PRIDERIA_URL = Server.Url;
		csFlagDef.ROOT_URL = Server.Url;
		csFlagDef.CENTER_SERV_ROOT_URL = Server.Url + GameServer.Server.CenterDir;
		csFlagDef.CENTER_SERV_ROOT_URL_EXTENSION = GameServer.Server.CenterExt;
		DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
		Application.persistentDataPath = DataDir;
	}

	// The bundles a test loaded are let go with it: the next test starts as a new app does.
	public override void Dispose()
	{
		base.Dispose();
		csUpdateInfo.GetHashTablePatchRes().Clear();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}

	// A member on the server, logged in on the client as Member_LogIn_Check_B leaves it.
	protected GameServer.Member LogIn(string email = "player@example.com", string nick = "Player1")
	{
		GameServer.Member m;
		lock (Server.State)
			m = Server.State.AddMember(email, nick, Device.DeviceId);
		csMyInvenData.MYINFO.SetInfo(nick, m.EmailId, string.Empty, Device.DeviceId, Device.PhoneNo, m.UserToken);
		return m;
	}
}
