// Missions, profile and career, other-device reset and password, the result-table tool,
// the frame-rate display and analytics sessions; with the rules they rest on.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test clears statics, logs in against the test server, and then drives lobby buttons. Server
/// data is changed and read back under lock(Server.State).
/// </summary>
public class MissionAndMyInfoTests : ServerTest
{
	/// <summary>
	/// The logged-in member's record on the server. The tests change and read its fields only
	/// inside lock(Server.State).
	/// </summary>
	GameServer.Member m_Member;

	// The lobby as far as these buttons use it: its manager and main camera.
	void OpenLobby()
	{
		ResetStatics();
		m_Member = LogIn();
		Scenes.Make("LobbyMng", typeof(csLobbyManager));
		Scenes.Make("0_Cam_Main", typeof(Camera));
	}

	// The mission table login builds (csLoginManager.NetworkData_Mission).
	static void LoginMissionTable()
	{
		// GetUninitializedObject runs no constructor or field initializer. The private
		// NetworkData_Mission then runs by reflection on a bare instance, so it builds the shared
		// mission table without a login scene.
		object login = RuntimeHelpers.GetUninitializedObject(typeof(csLoginManager));
		typeof(csLoginManager).GetMethod("NetworkData_Mission", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, null);
	}

	// A mission row "Item_n" in a list group, with the sprites and label csMSRewardState styles.
	internal static GameObject MissionRow(GameObject offset, int n)
	{
		// The n in "Item_n" is a mission index. Row 1 shows daily mission 1, and row 40 in the
		// rule tests shows mission 40.
		GameObject item = Child(offset, "Item_" + n);
		foreach (string s in new[] { "bg", "ico", "reward_ico" })
			Child(item, s, typeof(UISprite));
		// lb_reward and ico_clear are children of state, which is why the tests reach them as
		// "state/lb_reward" and "state/ico_clear".
		GameObject state = Child(item, "state", typeof(UISprite), typeof(csMSRewardState));
		Child(state, "lb_reward", typeof(UILabel));
		Child(state, "ico_clear", typeof(UISprite));
		return item;
	}

	static string Sprite(GameObject item, string path)
	{
		return At(item, path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void MissionButtonLoadsProgressAndTheTabsShowDailyAndCumulative()
	{
		OpenLobby();
		LoginMissionTable();
		// NONE means no tab was chosen earlier, so the scene opens on its default tab. The
		// assertions below show that this is the daily tab.
		csMissionManager.SELECTED_TAP = csFlagDef.en_MISSION_TAP.NONE;
		lock (Server.State)
		{
			m_Member.Daily[1] = 20;
			m_Member.Daily[3] = 1;
			// The server's 600000000 arrives as progress 600000 on cumulative mission 8, a factor
			// of 1000. That is past mission 7's 500000 but short of mission 8's 1000000.
			m_Member.TotalWon = 600000000m;
		}
		GameObject bt = Scenes.Make("bt_mission", typeof(csBtMission));
		Frames(1);
		bt.SendMessage("OnClick");
		// The click goes through the server before the scene changes, so frames are run until
		// Scene_Mission is loaded.
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Mission"));

		GameObject day = Scenes.Make("Group_Items_Day", typeof(csMissionItemGroup));
		GameObject dayOffset = Child(day, "Offset");
		GameObject d1 = MissionRow(dayOffset, 1), d3 = MissionRow(dayOffset, 3);
		GameObject cum = Scenes.Make("Group_Items_Cumulative", typeof(csMissionItemGroup));
		GameObject cumOffset = Child(cum, "Offset");
		GameObject c7 = MissionRow(cumOffset, 7), c8 = MissionRow(cumOffset, 8);
		GameObject tabDay = Scenes.Make("tap_day", typeof(UISprite), typeof(BoxCollider), typeof(csMissionTab));
		GameObject tabCum = Scenes.Make("tap_cumulative", typeof(UISprite), typeof(BoxCollider), typeof(csMissionTab));
		Frames(3);

		// daily first: 20/20 games done (charm card reward, greyed), 1 of 3 wins in progress
		Assert.True(dayOffset.activeSelf);
		Assert.False(cumOffset.activeSelf);
		// The selected tab takes the "02" sprite and loses its collider, so clicking it again does
		// nothing. The tab that is not selected falls back to its own base sprite, green for daily
		// and blue for cumulative.
		Assert.Equal("btn_green02", tabDay.GetComponent<UISprite>().spriteName);
		Assert.False(tabDay.GetComponent<BoxCollider>().enabled);
		Assert.Equal(csLanguageMng.GetText("T_84"), Label(d1, "state/lb_reward"));
		// A finished mission shows the grey form of its reward icon together with the clear mark.
		Assert.Equal("shoplist_charming_gray", Sprite(d1, "reward_ico"));
		Assert.True(At(d1, "state/ico_clear").GetComponent<UISprite>().enabled);
		Assert.Equal(csLanguageMng.GetText("T_85") + "(1/3)", Label(d3, "state/lb_reward"));
		Assert.Equal("mission_yellow", Sprite(d3, "state"));

		// the cumulative tab: 500000 won is done, 1000000 not yet
		tabCum.SendMessage("OnClick");
		Frames(3);
		Assert.False(dayOffset.activeSelf);
		Assert.True(cumOffset.activeSelf);
		Assert.Equal("btn_blue02", tabCum.GetComponent<UISprite>().spriteName);
		Assert.Equal("btn_green", tabDay.GetComponent<UISprite>().spriteName);
		Assert.Equal("bar_missionlist_gray", Sprite(c7, "bg"));
		Assert.Equal("mailpopup_luby_gray", Sprite(c7, "reward_ico"));
		Assert.Equal("bar_missionlist", Sprite(c8, "bg"));
		Assert.Equal(csLanguageMng.GetText("T_85"), Label(c8, "state/lb_reward"));
		// The progress is read back from csMyInvenData, which shows that the click's server data
		// was stored before the scene opened.
		Assert.Equal(600000L, csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.CUMULATIVE, 8).nNowProgress);
	}

	[Fact]
	public void MyInfoButtonShowsProfileAndCareerStatistics()
	{
		OpenLobby();
		lock (Server.State)
		{
			m_Member.Games = 10;
			// The three results add up to the 10 games.
			m_Member.ResultP = 4;
			m_Member.ResultB = 5;
			m_Member.ResultT = 1;
			// These arrays become the career lines below. The fifth value in each line is a win
			// rate that comes from the server, not from the client.
			m_Member.BetP = new[] { 4, 2, 1, 1 };
			m_Member.BetB = new[] { 3, 3, 0, 0 };
			m_Member.BetT = new[] { 2, 0, 2 };
		}
		// Charm level 3 is shown as "+3".
		csMyInvenData.BUFF_CHARM = (csFlagDef.BUFF_CHARM)3;
		GameObject bt = Scenes.Make("bt_myinfo", typeof(csBtMyInfo));
		Frames(1);
		bt.SendMessage("OnClick");
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_MyInfo"));

		Type[] kinds = { typeof(csMyInfo_ID), typeof(csMyInfo_Nick), typeof(csMyInfo_GameCount), typeof(csMyInfo_PlayerCount),
			typeof(csMyInfo_BankerCount), typeof(csMyInfo_TieCount), typeof(csMyInfo_PlayerCareer), typeof(csMyInfo_BankerCareer),
			typeof(csMyInfo_TieCareer), typeof(csMyInfo_CharmReinforce) };
		// Each label object is named after its filler class and carries a UILabel next to that
		// filler. The next frame lets every filler write its text.
		GameObject[] labels = kinds.Select(k => Scenes.Make(k.Name, typeof(UILabel), k)).ToArray();
		Frames(1);
		string[] texts = labels.Select(l => l.GetComponent<UILabel>().text).ToArray();
		Assert.Equal(new[] { m_Member.EmailId, "Player1", "10", "4", "5", "1",
			string.Format(csLanguageMng.GetText("T_290"), 4, 2, 1, 1, 50),
			string.Format(csLanguageMng.GetText("T_290"), 3, 3, 0, 0, 100),
			string.Format(csLanguageMng.GetText("T_291"), 2, 0, 2, 0),
			"+3" }, texts);
	}

	[Fact]
	public void MyInfoReadsADottedWinRateOnACommaDecimalDevice()
	{
		OpenLobby();
		// the server writes 66.7; a device set to German writes decimals with a comma
		Server.Files["Ranking/member_game_count.asp"] = System.Text.Encoding.UTF8.GetBytes("P_His=3,2,1,0,66.7");
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// Under de-DE, a culture-bound parse would read "66.7" wrongly. The expected 67 shows that
		// the dot is read as a decimal point and the value is rounded to a whole number.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			GameObject bt = Scenes.Make("bt_myinfo", typeof(csBtMyInfo));
			Frames(1);
			bt.SendMessage("OnClick");
			Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_MyInfo"));
			Assert.Equal(67, csMyInvenData.CAREER_INFO.PLAYER_BAT_WIN_RATE);
		}
		finally
		{
			// The culture and the canned server reply are restored in finally, so a failed assert
			// cannot leak them into later tests.
			System.Globalization.CultureInfo.CurrentCulture = culture;
			Server.Files.Remove("Ranking/member_game_count.asp");
		}
	}

	[Fact]
	public void OtherDeviceLoginResetsTheBindingAndQuits()
	{
		OpenLobby();
		// The other-login popup and its manager belong to the MyInfo scene.
		Application.LoadLevel("Scene_MyInfo");
		Frames(1);
		GameObject popup = Popup<csPopupOtherLogin>("csPopupOtherLogin");
		GameObject ok = At(popup, "bg/bt_ok", typeof(csBtPopupOK_OtherLogin));
		GameObject bt = Scenes.Make("bt_other_login", typeof(csBtOtherLogin));
		Frames(1);
		lock (Server.State)
			Assert.NotEqual(string.Empty, m_Member.UniId);

		bt.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_MYINFO_POPUP_KIND.OTHER_LOGIN, csPopupMng_MyInfo.POPUP_KIND);
		Assert.True(At(popup, "bg").activeSelf);
		ok.SendMessage("OnClick");
		// The reset is a server call that finishes over later frames, and the game then asks the
		// host to quit.
		Assert.True(RunUntil(() => Host.QuitRequested));
		lock (Server.State)
			Assert.Equal(string.Empty, m_Member.UniId);
	}

	[Fact]
	public void PasswordMustBe4To12AndConfirmed()
	{
		ResetStatics();
		LogIn();
		GameObject popup = Popup<csPopupPWSet>("csPopupPWSet", "bg/alarm/txt_pw_alarm");
		UIInput pw = At(popup, "bg/pw_set/input", typeof(UIInput)).GetComponent<UIInput>();
		UIInput cfm = At(popup, "bg/pw_confirm/input", typeof(UIInput)).GetComponent<UIInput>();
		GameObject ok = At(popup, "bg/bt_ok", typeof(csBtPopupOK_PWSet));
		Frames(1);
		pw.value = "old";
		// Opening the popup clears any earlier input and shows the T_183 prompt.
		popup.GetComponent<csPopupPWSet>().ShowPopup(null);
		Assert.Equal(string.Empty, pw.value);
		Assert.Equal(csLanguageMng.GetText("T_183"), Label(popup, "bg/alarm/txt_pw_alarm"));

		// Each row holds a password, its confirmation and the expected alarm. 3 and 13 characters
		// fall outside 4 to 12 and give T_100; a mismatch gives T_101. The popup stays open in
		// every one of these cases.
		string[,] cases = { { "abc", "abc", "T_100" }, { "abcdefghijklm", "abcdefghijklm", "T_100" }, { "abcd", "abce", "T_101" } };
		for (int i = 0; i < cases.GetLength(0); ++i)
		{
			pw.value = cases[i, 0];
			cfm.value = cases[i, 1];
			ok.SendMessage("OnClick");
			Frames(1);
			Assert.Equal(csLanguageMng.GetText(cases[i, 2]), Label(popup, "bg/alarm/txt_pw_alarm"));
			Assert.True(popup.GetComponent<csPopupPWSet>().IsOpen);
		}

		// Twelve characters is the upper bound and is accepted. The popup closes, the password is
		// stored, and both fields are cleared.
		pw.value = cfm.value = "abcdefghijkl";
		ok.SendMessage("OnClick");
		Frames(2);
		Assert.False(popup.GetComponent<csPopupPWSet>().IsOpen);
		Assert.Equal("abcdefghijkl", csMyInvenData.MYINFO.PW);
		Assert.Equal(string.Empty, pw.value);
		Assert.Equal(string.Empty, cfm.value);
	}
}

public class ResultTableToolTests : EngineTest
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every run writes into its own temporary folder.
	/// Dispose then removes that folder.
	/// </summary>
	readonly string m_Dir = Path.Combine(Path.GetTempPath(), "game-tool-" + Guid.NewGuid().ToString("N"));

	public override void Dispose()
	{
		base.Dispose();
		// A file that is still locked must not fail the test during cleanup.
		try { Directory.Delete(m_Dir, true); } catch (IOException) { }
	}

	// The standard tableau, written plainly: cards P1 P2 P3 B1 B2 B3 by number, 10-13 count 0.
	static string Score(int[] n)
	{
		Func<int, int> v = x => x > 9 ? 0 : x;
		int p = (v(n[0]) + v(n[1])) % 10, b = (v(n[3]) + v(n[4])) % 10;
		// A two-card total of 8 or 9 on either side is a natural, and neither side draws.
		if (p < 8 && b < 8)
		{
			bool pDraws = p <= 5;
			bool bDraws;
			if (!pDraws)
				bDraws = b <= 5;
			else
			{
				int t = v(n[2]);
				p = (p + t) % 10;
				bDraws = b <= 2 || (b == 3 && t != 8) || (b == 4 && t >= 2 && t <= 7) || (b == 5 && t >= 4 && t <= 7) || (b == 6 && t >= 6 && t <= 7);
			}
			if (bDraws)
				b = (b + v(n[5])) % 10;
		}
		return p > b ? "P" : p < b ? "B" : "T";
	}

	static bool Closed(string path)
	{
		// FileShare.None only succeeds when no other handle is open. This shows that the tool has
		// finished and closed the file.
		try { using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) return true; }
		catch (IOException) { return false; }
	}

	[Fact]
	public void ToolWritesTenThousandDealsByTheTableau()
	{
		Directory.CreateDirectory(m_Dir);
		Application.persistentDataPath = m_Dir;
		string csv = Path.Combine(m_Dir, "data.csv");
		Scenes.Load(Scenes.TOOL_RESULT_TABLE);
		int frames = 0;
		// The lock check is tried only every 500th frame, and the loop gives up at 60000 frames.
		while (!(File.Exists(csv) && frames % 500 == 0 && Closed(csv)) && frames < 60000)
		{
			Host.Frame();
			++frames;
		}
		string[] lines = File.ReadAllLines(csv);
		Assert.Equal(10000, lines.Length);

		((System.Collections.Hashtable)typeof(csGameResultDataFile).GetField("m_htData", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		int[] count = new int[3];
		for (int i = 0; i < lines.Length; ++i)
		{
			csGameResultDataFile.AddData(lines[i]);
			csGameResultDataFile.st_RData d = csGameResultDataFile.GetData(i + 1);
			Assert.Equal(6, d.CARDS.Count);
			int[] nums = d.CARDS.Cast<csCard.st_Card_Info>().Select(c => c.m_nNum).ToArray();
			// Suits run from 1 to 4 and card numbers from 1 to 13.
			Assert.All(d.CARDS.Cast<csCard.st_Card_Info>(), c => Assert.InRange((int)c.m_enKind, 1, 4));
			Assert.All(nums, x => Assert.InRange(x, 1, 13));
			string r = lines[i].Substring(lines[i].LastIndexOf(',') + 1);
			Assert.Equal(Score(nums), r);
			Assert.Equal(csFlagDef.GetBatChoice_String(r), d.RESULT);
			// "PBT".IndexOf maps P to 0, B to 1 and T to 2.
			++count["PBT".IndexOf(r)];
		}
		Assert.Equal(new[] { 4462, 4586, 952 }, count);
		// quotas are filled in order, and no deal is written twice
		Assert.Equal("P", lines[4461].Substring(lines[4461].Length - 1));
		Assert.Equal("B", lines[4462].Substring(lines[4462].Length - 1));
		Assert.Equal("T", lines[9048].Substring(lines[9048].Length - 1));
		// The first field is dropped, so only the deal and its result are compared.
		Assert.Equal(10000, lines.Select(l => l.Substring(l.IndexOf(',') + 1)).Distinct().Count());
	}
}

public class FrameRateAndAnalyticsTests : EngineTest
{
	static float Fps(FPSDisplayScript s)
	{
		// The shown rate is a private field, so it is read by reflection.
		return (float)typeof(FPSDisplayScript).GetField("fps", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
	}

	[Fact]
	public void FrameRateIsTheMeanOverEachHalfSecondOfRealFrames()
	{
		FPSDisplayScript fps = Scenes.Make("FPS", typeof(FPSDisplayScript)).GetComponent<FPSDisplayScript>();
		Host.Frame(1f / 30f);
		// No half-second has passed yet, so the field still holds its initial 0.
		Assert.Equal(0f, Fps(fps));
		for (int i = 0; i < 16; ++i)
			Host.Frame(1f / 30f);
		Assert.Equal(30f, Fps(fps), 2);
		for (int i = 0; i < 62; ++i)
			Host.Frame(1f / 60f);
		Assert.Equal(60f, Fps(fps), 2);
		// slowed game time still shows the frames drawn per real second
		Time.timeScale = 0.5f;
		for (int i = 0; i < 122; ++i)
			Host.Frame(1f / 60f);
		Assert.Equal(60f, Fps(fps), 2);
	}

	[Fact]
	public void AnalyticsSessionsFollowTheObjectsLifeScenesAndPauses()
	{
		// The last logged scene name is a static, so it is cleared here and cannot carry over from
		// an earlier test.
		typeof(GoogleAnalytics).GetField("m_StrSceneName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, string.Empty);
		PluginCalls.Log.Clear();
		Application.LoadLevel("Scene_GameLvLogo");
		Frames(1);
		// as the logo scene has them
		Scenes.Make("IGAWorkManager", typeof(csIGAWorkManager));
		GameObject ga = Scenes.Make("GoogleAnalytics", typeof(GoogleAnalyticsV3), typeof(GoogleAnalytics));
		// The logo scene wires the wrapper to its V3 component. The test wires them the same way.
		ga.GetComponent<GoogleAnalytics>().googleAnalytics = ga.GetComponent<GoogleAnalyticsV3>();
		Frames(2);
		// A pause ends the IGAWorks session and a resume starts a new one, as the expected log
		// shows.
		GameObject.Find("IGAWorkManager").SendMessage("OnApplicationPause", true);
		GameObject.Find("IGAWorkManager").SendMessage("OnApplicationPause", false);
		Application.LoadLevel("Scene_Mission");
		Frames(3);
		// The work manager outlives the scene load. Destroying the analytics object ends the GA
		// session.
		Assert.NotNull(GameObject.Find("IGAWorkManager"));
		UnityEngine.Object.Destroy(ga);
		Frames(1);
		Assert.Equal(new[] {
			"IgaworksUnityPluginAOS.InitPlugin",
			"IgaworksUnityPluginAOS.Common.startApplication",
			"IgaworksUnityPluginAOS.Common.startSession",
			"GoogleAnalyticsV3.StartSession",
			"GoogleAnalyticsV3.LogScreen(Scene_GameLvLogo)",
			"IgaworksUnityPluginAOS.Common.endSession",
			"IgaworksUnityPluginAOS.Common.startSession",
			"GoogleAnalyticsV3.LogScreen(Scene_Mission)",
			"GoogleAnalyticsV3.StopSession" }, PluginCalls.Log.ToArray());
	}
}

public class InvenDataRulesTests : EngineTest
{
	[Fact]
	public void DealerDataFromTheServerMovesTheSelection()
	{
		csMyInvenData.csMyDealerInfo info = new csMyInvenData.csMyDealerInfo();
		// Purchases are ignored unless the index names a known dealer.
		info.PurchaseDealer(4);
		info.PurchaseDealer(9);							// no such dealer: ignored
		info.SelectedDealer(4);
		// Server data that marks dealer 2 as selected moves the selection to it and clears dealer
		// 4's flag.
		info.UpdateDealerData(new csMyInvenData.csDealerData { IDX = 2, bPurchased = true, bSelected = true });
		Assert.Equal(2, info.SELECT_DEALER_IDX);
		Assert.False(info.GetDealerData(4).bSelected);
		Assert.Equal(new[] { 3, 5, 6 }, info.GetNoHaveDealers().Cast<csMyInvenData.csDealerData>().Select(d => d.IDX).OrderBy(i => i).ToArray());
	}

	[Fact]
	public void MissionProgressUpdatesOnlyKnownMissionsOfItsKind()
	{
		csMyInvenData.AddMissionInfo(new csMyInvenData.csMission { IDX = 40, enKind = csFlagDef.en_MISSION_TAP.DAY, nMaxProgress = 5 });
		csMyInvenData.UpdateMissionProgress(csFlagDef.en_MISSION_TAP.CUMULATIVE, 40, 3, 9);	// other kind: nothing
		csMyInvenData.UpdateMissionProgress(csFlagDef.en_MISSION_TAP.DAY, 41, 3, 9);		// unknown: nothing
		Assert.Null(csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.DAY, 41));
		Assert.Equal(0L, csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.DAY, 40).nNowProgress);
		// This call names the known mission of its own kind, so it is the only one here that
		// changes mission 40.
		csMyInvenData.UpdateMissionProgress(csFlagDef.en_MISSION_TAP.DAY, 40, 9, 8);

		// a row: past its max counts as done; a row with no mission stays as built
		Scenes.Make("MissionMng", typeof(csMissionManager));
		GameObject offset = Child(Scenes.Make("Group_Items_Day", typeof(csMissionItemGroup)), "Offset");
		GameObject done = MissionAndMyInfoTests.MissionRow(offset, 40), none = MissionAndMyInfoTests.MissionRow(offset, 42);
		// A preset text shows whether the row was touched. A row with no matching mission keeps
		// this text.
		At(none, "state/lb_reward").GetComponent<UILabel>().text = "as built";
		csLanguageMng.LoadFile();
		Frames(1);
		Assert.Equal(csLanguageMng.GetText("T_84"), Label(done, "state/lb_reward"));
		Assert.Equal("bar_missionlist_gray", At(done, "bg").GetComponent<UISprite>().spriteName);
		Assert.Equal("as built", Label(none, "state/lb_reward"));
	}
}
