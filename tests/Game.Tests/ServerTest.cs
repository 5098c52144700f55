// Test helpers: the server stand-in on a free loopback port, the game pointed at it, and a logged-in member.
using System.IO;
using UnityEngine;

public abstract class ServerTest : EngineTest
{
	protected readonly GameServer.Server Server;
	protected readonly string DataDir;

	protected ServerTest()
	{
		Server = new GameServer.Server();
		Server.Log = null;
		Server.Start(0);
		csFlagDef.PRIDERIA_URL = Server.Url;
		csFlagDef.ROOT_URL = Server.Url;
		csFlagDef.CENTER_SERV_ROOT_URL = Server.Url + GameServer.Server.CenterDir;
		csFlagDef.CENTER_SERV_ROOT_URL_EXTENSION = GameServer.Server.CenterExt;
		DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
		Application.persistentDataPath = DataDir;
	}

	public override void Dispose()
	{
		base.Dispose();
		Server.Dispose();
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
