// The launch: Scene_Logo -> Scene_GameLvLogo -> Scene_Patch -> Scene_Login against the server stand-in.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a new instance, so the constructor runs before every test. It hooks the request
/// log, empties the launch's static tables and sets the options, phone values and language to known
/// values. The game keeps all of these in statics that would otherwise carry over from the previous
/// test.
/// </summary>
public class LaunchTests : ServerTest
{
	/// <summary>
	/// Every request line the server logs, in arrival order, gathered in a concurrent queue;
	/// Requested searches it and the second-launch test drains it.
	/// </summary>
	readonly ConcurrentQueue<string> m_Requests = new ConcurrentQueue<string>();

	/// <summary>
	/// Server.Log is hooked before any scene loads, so no request the test causes is missed; the
	/// reservation ID is emptied so the reward test can see Scene_Logo fill it in.
	/// </summary>
	public LaunchTests()
	{
		Server.Log = s => m_Requests.Enqueue(s);
		NewProcess();
		DefaultPhone();
		csFlagDef.m_StrReservationID = string.Empty;
		csOption.BG_SOUND = true;
		csOption.EFFECT_SOUND = true;
		csOption.EFFECT_CHARM_MOVIE = true;
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.AUTO);
		csOption.SetCardOpenType_Other(csFlagDef.en_OPT_CARD_OPEN.SLIDE);
		csOption.DEALER_MENT = csFlagDef.en_OPT_DEALER_MENT.TYPE1;
		SetLanguage(csFlagDef.en_LANG_KIND.KOR);
	}

	/// <summary>
	/// The language and phone values go back to the constructor's defaults before the base class
	/// tears down, because several tests change them.
	/// </summary>
	public override void Dispose()
	{
		SetLanguage(csFlagDef.en_LANG_KIND.KOR);
		DefaultPhone();
		base.Dispose();
	}

	/// <summary>
	/// The phone values the launch reads; tests that change one of them rely on Dispose calling
	/// this again.
	/// </summary>
	static void DefaultPhone()
	{
		Device.Account = "player@example.com";
		Device.DeviceId = "device-0001";
		Device.BundleVersion = "1.0.0.0";
		Device.ReferrerId = string.Empty;
		Device.PushToken = "push-token-0001";
	}

	// What a new app process starts with: the static tables the launch fills.
	static void NewProcess()
	{
		// Cleared so each test starts like a first process: the patch resource table stays empty
		// until a version check fills it, and several tests assert on its count. The game result
		// table is a private static field, so it is reached by reflection.
		csLoginManager.DEVICE_ID = string.Empty;
		csLoginManager.REFERRER_ID = string.Empty;
		csLoginManager.LOGIN_ID = string.Empty;
		csUpdateInfo.GetHashTablePatchRes().Clear();
		((Hashtable)typeof(csGameResultDataFile).GetField("m_htData", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
	}

	// Nothing in the game sets the language; the option's field is set here.
	static void SetLanguage(csFlagDef.en_LANG_KIND kind)
	{
		// m_enLangKind is private and static, so reflection sets it; live labels only pick up the
		// new language when they are re-enabled, as TextsFollowTheLanguageOption shows.
		typeof(csOption).GetField("m_enLangKind", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, kind);
	}

	// Scene_Patch as Scene_Logo leaves it: the DeviceInfo kept over the scene change.
	static void StartPatchScene()
	{
		// Frames(1) runs one frame so the loaded scene's objects begin before the test starts
		// waiting on them.
		Scenes.Make("DeviceInfo", typeof(csDeviceInfo));
		Host.LoadScene("Scene_Patch");
		Frames(1);
	}

	bool Requested(string path)
	{
		// Case-insensitive substring match over every logged request, so a fragment such as
		// "checkVersion" or "game_patch/files/" matches any request that contains it.
		return m_Requests.Any(r => r.IndexOf(path, StringComparison.OrdinalIgnoreCase) >= 0);
	}

	static string Now(double hours)
	{
		// Local time shifted by hours, in the server's date format, for building notice windows;
		// for example Now(-1) to Now(2) puts "now" inside the window.
		return GameServer.GameState.Date(DateTime.Now.AddHours(hours));
	}

	[Fact]
	public void LogoTakesTheServerAddressesFromTheUrlManager()
	{
		// A stale ROOT_URL and an empty center address, so the asserts can only pass if Scene_Logo
		// overwrites both from the URL manager's reply.
		csFlagDef.ROOT_URL = "http://stale.example/";
		csFlagDef.CENTER_SERV_ROOT_URL = string.Empty;
		Host.LoadScene("Scene_Logo");

		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_GameLvLogo"));
		Assert.Equal(Server.Url, csFlagDef.ROOT_URL);
		// Every other address is derived from the server root: root + "center/" with ".php", root
		// + "gcm/", and an invite URL that keeps a {0} placeholder for later formatting.
		Assert.Equal(Server.Url + "center/", csFlagDef.CENTER_SERV_ROOT_URL);
		Assert.Equal(".php", csFlagDef.CENTER_SERV_ROOT_URL_EXTENSION);
		Assert.Equal(Server.Url + "gcm/", csFlagDef.GCM_SERV_ROOT_URL);
		Assert.Equal(Server.Url + "center/createInvitation.php?{0}", csFlagDef.FRI_INVITE_URL);
	}

	[Fact]
	public void LogoGoesOnWithTheAddressesItHasWhenTheUrlManagerFails()
	{
		// The URL manager is pointed at a path the server fails on; the launch must still reach
		// Scene_GameLvLogo, and ROOT_URL still equals Server.Url.
		csFlagDef.PRIDERIA_URL = Server.Url + "down";
		Host.LoadScene("Scene_Logo");

		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_GameLvLogo"));
		Assert.Equal(Server.Url, csFlagDef.ROOT_URL);
	}

	[Fact]
	public void LogoClaimsTheReferralAndTheReservationRewards()
	{
		// The server holds a reservation for this device and the phone carries a referrer, so
		// Scene_Logo makes two claims: the referral first (index 0), then the reservation (index
		// 1).
		lock (Server.State)
			Server.State.Reservations[Device.DeviceId] = "R-77";
		Device.ReferrerId = "friend-01";
		Host.LoadScene("Scene_Logo");

		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_GameLvLogo"));
		Assert.Equal("R-77", csFlagDef.m_StrReservationID);
		lock (Server.State)
		{
			Assert.Equal(2, Server.State.RewardClaims.Count);
			Assert.Equal("friend-01", GameServer.GameState.JsonField(Server.State.RewardClaims[0], "fromString"));
			// verifyCode is the MD5 hex of app ID, both MD5 keys, app ID again, device ID and
			// referrer, joined in exactly that order.
			Assert.Equal(Device.MD5Hex(csFlagDef.m_StrAppID + csFlagDef.m_StrMD5Key1 + csFlagDef.m_StrMD5Key2 + csFlagDef.m_StrAppID + Device.DeviceId + "friend-01"),
				GameServer.GameState.JsonField(Server.State.RewardClaims[0], "verifyCode"));
			Assert.Equal("R-77", GameServer.GameState.JsonField(Server.State.RewardClaims[1], "reservationID"));
			// The claimed reservation is gone from the server's table.
			Assert.False(Server.State.Reservations.ContainsKey(Device.DeviceId));
		}
		// a claim answered 200 removes the install referrer from the phone
		Assert.Equal(string.Empty, Device.ReferrerId);
	}

	[Fact]
	public void LevelLogoShowsThreeSecondsThenThePatchScene()
	{
		Host.LoadScene("Scene_GameLvLogo");
		Frames(1);
		Assert.NotNull(GameObject.Find("GameLvLogoMng"));

		// No switch in the first 85 frames, but a switch within the next 10. Time.time between 2.9
		// and 3.2 s then ties the wait to about three seconds rather than to a frame count.
		Assert.False(RunUntil(() => Application.loadedLevelName == "Scene_Patch", 85));
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Patch", 10));
		Assert.InRange(Time.time, 2.9f, 3.2f);
		Assert.NotNull(GameObject.Find("PatchMng"));
	}

	[Fact]
	public void PatchRegistersThePushTokenAndWritesGcmInfo()
	{
		Device.PushToken = "push-token-42";
		// The test waits for gcm_info.txt to appear in DataDir, then expects the line state:True
		// and the token in the server's list.
		string file = Path.Combine(DataDir, "gcm_info.txt");
		StartPatchScene();

		Assert.True(RunUntil(() => File.Exists(file)));
		Assert.Equal("state:True", File.ReadAllText(file).Trim());
		lock (Server.State)
			Assert.Contains("push-token-42", Server.State.GcmTokens);
	}

	[Fact]
	public void MaintenanceNoticeStopsThePatchInTheServerCheckPopup()
	{
		// A pipe-separated notice with Flag=chk whose window began an hour ago and ends in two
		// hours, so maintenance is in progress.
		lock (Server.State)
			Server.State.NoticeReply = "Flag=chk|title=Maintenance|contents=Back at noon|start_time=" + Now(-1) + "|end_time=" + Now(2)
				+ "|check_time=" + Now(1) + "|now_time=" + Now(0);
		StartPatchScene();

		Assert.True(RunUntil(() => csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.SVR_CHECK));
		Assert.Equal("Maintenance", csPopupServerCheck.NOTICE_INFO.TITLE);
		Assert.Equal("Back at noon", csPopupServerCheck.NOTICE_INFO.CONTENTS);
		// Thirty more frames give the scene a chance to carry on; no checkVersion request and an
		// empty patch table show that it stopped at the popup.
		Frames(30);
		Assert.False(Requested("checkVersion"));
		Assert.Equal(0, csUpdateInfo.GetHashTablePatchRes().Count);
	}

	[Fact]
	public void NewerServerVersionForcesTheUpdate()
	{
		lock (Server.State)
			Server.State.EdgeVersion = "1.1.0.0";
		StartPatchScene();
		// the forced-update popup of the patch scene, with its close button
		GameObject popup = Scenes.Make("Popup_ReqUpdate", typeof(csPopupReqUpdate));
		GameObject bg = Child(popup, "bg");
		GameObject close = Child(bg, "bt_close", typeof(csBtPopup));

		Assert.True(RunUntil(() => csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.REQ_UPDATE));
		Assert.True(bg.activeSelf);
		Assert.Equal(0, csUpdateInfo.GetHashTablePatchRes().Count);

		// Closing the forced-update popup asks the host to quit, and no bundle file is fetched.
		close.SendMessage("OnClick");
		Assert.True(Host.QuitRequested);
		Assert.False(Requested("game_patch/files/"));

		// a device with a two-digit third part is still behind 1.1
		Host.Reset();
		NewProcess();
		// Host.Reset and NewProcess start a second process, so the version check runs again from
		// empty tables against 1.0.10.0.
		Device.BundleVersion = "1.0.10.0";
		StartPatchScene();
		Assert.True(RunUntil(() => csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.REQ_UPDATE));
	}

	[Fact]
	public void FirstLaunchDownloadsAndLoadsTheBundlesAndTheSecondDownloadsNothing()
	{
		// A full launch from Scene_Logo to Scene_Login. Each listed bundle and movie is stored in
		// DataDir under its kind prefix (ingame_, mainmenu_) plus its name.
		Host.LoadScene("Scene_Logo");

		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Login"));
		foreach (string name in new[] { "ingame_r_data.unity3d", "ingame_card.unity3d", "ingame_snd_bgm.unity3d", "mainmenu_linkapp.unity3d", "mainmenu_dealer_a.unity3d", "ingame_mv_a_sel.mp4" })
			Assert.True(File.Exists(Path.Combine(DataDir, name)), name);
		// The download URL is root + "game_patch/files/" + name + ".unity3d", without the kind
		// prefix that the local file carries.
		Assert.Equal(Server.Url + "game_patch/files/card.unity3d", csUpdateInfo.GetAssetBundle_URL("card", PATCHINFO_KIND.INGAME));
		Assert.Equal(1, csUpdateInfo.GetAssetBundle_Version("r_data"));
		GameServer.Deal deal;
		lock (Server.State)
			deal = Server.State.Deals[3];
		// The server's fourth deal, looked up by its index in the loaded result file, gives the
		// same result string the server holds.
		Assert.Equal(csFlagDef.GetBatChoice_String(deal.Result), csGameResultDataFile.GetData(deal.Idx).RESULT);
		Assert.NotNull(GameObject.Find("SEM").GetComponent<csSoundEffectMng>());
		Assert.NotNull(GameObject.Find("BGM").GetComponent<csBGM>());
		Assert.Contains("r_data_code_version:1", File.ReadAllLines(Path.Combine(DataDir, "version_info.txt")));

		// the next launch: a new process over the same data folder
		Host.Reset();
		NewProcess();
		// The log is drained so the second launch's asserts see only its own requests.
		while (m_Requests.TryDequeue(out _)) { }
		StartPatchScene();
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Login"));
		// The second launch still fetches update_version.zip but no bundle file, and the deal
		// result still resolves from the file kept in DataDir.
		Assert.True(Requested("update_version.zip"));
		Assert.False(Requested("game_patch/files/"));
		Assert.Equal(csFlagDef.GetBatChoice_String(deal.Result), csGameResultDataFile.GetData(deal.Idx).RESULT);
	}

	[Fact]
	public void TextsFollowTheLanguageOption()
	{
		Host.LoadScene("Scene_Patch");
		Frames(1);
		GameObject label = Scenes.Make("T_1202", typeof(UILabel), typeof(csText));
		csText_GameTip.TIP_IDX = 2;
		GameObject tip = Scenes.Make("LineTip", typeof(UILabel), typeof(csText_GameTip));

		// Korean first, as set by the constructor.
		Assert.Equal("최신 버전입니다.", label.GetComponent<UILabel>().text);
		Assert.Equal("TIP : 10, J, Q, K는 0으로, A는 1로 계산합니다.", tip.GetComponent<UILabel>().text);

		SetLanguage(csFlagDef.en_LANG_KIND.ENG);
		label.SetActive(false);
		// While disabled the label's text is empty; re-enabling it fills the text in the newly set
		// language.
		Assert.Equal(string.Empty, label.GetComponent<UILabel>().text);
		label.SetActive(true);
		tip.SetActive(false);
		tip.SetActive(true);
		Assert.Equal("Already up to date.", label.GetComponent<UILabel>().text);
		Assert.Equal("TIP : 10, J, Q and K count as 0, and A counts as 1.", tip.GetComponent<UILabel>().text);
		// An unknown key reads as an empty string rather than throwing.
		Assert.Equal(string.Empty, csLanguageMng.GetText("T_NONE"));
	}

	[Fact]
	public void KoreanCoinsGetAUnitOnEveryGroupOfFourDigits()
	{
		// Digits are grouped by four from the right, and each group gets its unit, the last group
		// none. For example, 12345678901234567 becomes 1|2345|6789|0123|4567, and the 0123 group
		// prints as 123.
		Assert.Equal("1경2345조6789억123만4567", csNumericaDef.GetCoinsToText(12345678901234567m));
		Assert.Equal("1해2345경6789조123억4567만8901", csNumericaDef.GetCoinsToText(123456789012345678901m));
		// 100000000000000000005 is 1|0000|0000|0000|0000|0005: all-zero groups are dropped along
		// with their units, and 0005 prints as 5.
		Assert.Equal("1해5", csNumericaDef.GetCoinsToText(100000000000000000005m));
		Assert.Equal("1자2345해6789경123조4567억8901만2345", csNumericaDef.GetCoinsToText(1234567890123456789012345m));
		Assert.Equal("1양2345자6789해123경4567조8901억2345만6789", csNumericaDef.GetCoinsToText(12345678901234567890123456789m));
	}

	[Fact]
	public void OptionsAreKeptBetweenRuns()
	{
		// Non-default values are saved and then reset to the defaults, so the asserts can only
		// pass if loading Scene_Patch reads them back from option_info.txt.
		csOption.BG_SOUND = false;
		csOption.EFFECT_CHARM_MOVIE = false;
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.ANI_3D);
		csOption.SetCardOpenType_Other(csFlagDef.en_OPT_CARD_OPEN.AUTO);
		csOption.DEALER_MENT = csFlagDef.en_OPT_DEALER_MENT.TYPE3;
		csPatchManager.SaveConfigInfo();

		// the next run starts from the defaults and the patch scene reads option_info.txt
		csOption.BG_SOUND = true;
		csOption.EFFECT_CHARM_MOVIE = true;
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.AUTO);
		csOption.SetCardOpenType_Other(csFlagDef.en_OPT_CARD_OPEN.SLIDE);
		csOption.DEALER_MENT = csFlagDef.en_OPT_DEALER_MENT.TYPE1;
		Host.LoadScene("Scene_Patch");
		Frames(1);

		Assert.False(csOption.BG_SOUND);
		Assert.True(csOption.EFFECT_SOUND);
		Assert.False(csOption.EFFECT_CHARM_MOVIE);
		Assert.Equal(csFlagDef.en_OPT_CARD_OPEN.ANI_3D, csOption.CARD_OPEN_TYPE_ME);
		Assert.Equal(csFlagDef.en_OPT_CARD_OPEN.AUTO, csOption.CARD_OPEN_TYPE_OTHER);
		Assert.Equal(csFlagDef.en_OPT_DEALER_MENT.TYPE3, csOption.DEALER_MENT);
	}

	// ---------------------------------------------------------------------------------------
	// Rules the launch rests on
	// ---------------------------------------------------------------------------------------

	[Fact]
	public void VersionCheckGoesOnUnlessTheServerIsAheadInTheFirstTwoParts()
	{
		// later parts differ, and a device ahead of the server: both patch on
		foreach (var v in new[] { new[] { "1.0.0.0", "1.0.7.3" }, new[] { "1.2.0.0", "1.1.0.0" } })
		{
			// Each pair is the device version and then the server version. Both cases must fill
			// the patch table with no popup, and VALUE_TOTAL_VERSION must take the server's
			// version.
			Host.Reset();
			NewProcess();
			Device.BundleVersion = v[0];
			lock (Server.State)
				Server.State.EdgeVersion = v[1];
			StartPatchScene();

			// This waits for either outcome, so a popup fails the next assert instead of timing
			// out.
			Assert.True(RunUntil(() => csUpdateInfo.GetHashTablePatchRes().Count > 0 || csPopupMng_Patch.POPUP_KIND != csFlagDef.en_PATCH_POPUP_KIND.NONE), v[1]);
			Assert.Equal(csFlagDef.en_PATCH_POPUP_KIND.NONE, csPopupMng_Patch.POPUP_KIND);
			Assert.Equal(v[1], csUpdateInfo.VALUE_TOTAL_VERSION);
		}
	}

	[Fact]
	public void NoticeReplyGivesTheInfoNoticeAndEventPagesKeepingHideToday()
	{
		string ev1 = Server.Url + "event/one", ev2 = Server.Url + "event/two";
		// last run hid the first page for today
		csEventPageMng.ClearPageInfo();
		// A saved page for ev1 with hide-today set; it is then cleared in memory, so the flag can
		// only come back from the saved file.
		csEventPageMng.AddPageInfo(1, ev1, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), DateTime.Now, true);
		csPatchManager.SaveEventPageInfo();
		csEventPageMng.ClearPageInfo();
		// Flag=not becomes the INFO notice; each Flag=web entry becomes an event page whose
		// contents field is its URL.
		lock (Server.State)
			Server.State.NoticeReply = "Flag=not|title=Hello|contents=Welcome back|start_time=none|end_time=none|check_time=none|now_time=" + Now(0)
				+ "|Flag=web|title=one|contents=" + ev1 + "|start_time=" + Now(-24) + "|end_time=" + Now(24) + "|now_time=" + Now(0)
				+ "|Flag=web|title=two|contents=" + ev2 + "|start_time=" + Now(-24) + "|end_time=" + Now(24) + "|now_time=" + Now(0);
		StartPatchScene();

		Assert.True(RunUntil(() => csEventPageMng.GetPageInfoAll().Count == 2));
		var info = (csPatchManager.st_Notice)csPatchManager.m_HtNotice[csPatchManager.NOTICE_KIND.INFO];
		Assert.Equal("Hello", info.TITLE);
		Assert.Equal("Welcome back", info.CONTENTS);
		Assert.True(csEventPageMng.GetPageInfo(ev1).m_bTodayClose);
		Assert.False(csEventPageMng.GetPageInfo(ev2).m_bTodayClose);
		// Pages are numbered in reply order, so ev2, the second web entry, gets ID 2.
		Assert.Equal(2, csEventPageMng.GetPageInfo(ev2).m_nID);
		// Only ev2 counts as open, because ev1 is hidden for today.
		Assert.Equal(1, csEventPageMng.GetOpenPageCount());
		Assert.Equal(csFlagDef.en_PATCH_POPUP_KIND.NONE, csPopupMng_Patch.POPUP_KIND);
	}

	[Fact]
	public void BundleLoaderSkipsAMissingFileAndStillFinishes()
	{
		// Both bundles are registered at version 1, but only card is written to disk, as a zip
		// with one entry named "back".
		foreach (string name in new[] { "card", "snd_bgm" })
		{
			st_PatchInfo info = new st_PatchInfo();
			info.m_StrName = name;
			info.m_nVer = 1;
			csUpdateInfo.SetAssetBundle_Info(info);
		}
		File.WriteAllBytes(Path.Combine(DataDir, "ingame_card.unity3d"), GameServer.Server.Zip(new[] { new System.Collections.Generic.KeyValuePair<string, string>("back", string.Empty) }));

		// card is added twice in different case; the load must still finish, and lookups with
		// "CARD" find it later.
		csABLoadManager.Instance().Add("card", PATCHINFO_KIND.INGAME);
		csABLoadManager.Instance().Add("Card", PATCHINFO_KIND.INGAME);
		csABLoadManager.Instance().Add("snd_bgm", PATCHINFO_KIND.INGAME);
		csABLoadManager.Instance().Load();

		// The missing snd_bgm file does not stop the loader: within 100 frames it finishes, and
		// snd_bgm simply has no bundle.
		Assert.True(RunUntil(() => csABLoadManager.Instance().IsLoaded, 100));
		AssetBundle card = csUpdateInfo.GetAssetBundle("CARD", PATCHINFO_KIND.INGAME);
		Assert.NotNull(card);
		Assert.NotNull(card.Load("back", typeof(AudioClip)));
		Assert.Null(card.Load("front", typeof(AudioClip)));
		Assert.Null(csUpdateInfo.GetAssetBundle("snd_bgm", PATCHINFO_KIND.INGAME));
		// Bundles are kept per kind, so card under STORE is absent.
		Assert.Null(csUpdateInfo.GetAssetBundle("card", PATCHINFO_KIND.STORE));
		Assert.True(csUpdateInfo.IsContainAssetBundle_Info("CARD"));
	}

	[Fact]
	public void UnLoadingOneBundleLeavesTheOthersToUnLoadAll()
	{
		Bundle(Server, PATCHINFO_KIND.INGAME, "card", "snd_bgm");
		csABLoadManager.Instance().Add("card", PATCHINFO_KIND.INGAME);
		csABLoadManager.Instance().Add("snd_bgm", PATCHINFO_KIND.INGAME);
		csABLoadManager.Instance().Load();
		Assert.True(RunUntil(() => csABLoadManager.Instance().IsLoaded, 100));

		// UnLoad drops only the named bundle; UnLoadAll then drops the rest.
		csABLoadManager.Instance().UnLoad("card", PATCHINFO_KIND.INGAME);
		Assert.Null(csUpdateInfo.GetAssetBundle("card", PATCHINFO_KIND.INGAME));
		Assert.NotNull(csUpdateInfo.GetAssetBundle("snd_bgm", PATCHINFO_KIND.INGAME));
		csABLoadManager.Instance().UnLoadAll();
		Assert.Null(csUpdateInfo.GetAssetBundle("snd_bgm", PATCHINFO_KIND.INGAME));
	}

	[Fact]
	public void FormattedTextNeedsAsManyArgumentsAsPlaceholders()
	{
		csLanguageMng.LoadFile();
		GameObject label = Scenes.Make("T_30", typeof(UILabel));
		csTextEx text = label.AddComponent<csTextEx>();
		// With no arguments the label shows the raw {0} and {1} placeholders.
		Assert.Equal("VIP {0}등급 (누적 충전 루비 {1}개)", label.GetComponent<UILabel>().text);

		// Arguments are added while the label is disabled and applied when it is enabled.
		label.SetActive(false);
		text.AddArgs("3");
		text.AddArgs("250");
		label.SetActive(true);
		Assert.Equal("VIP 3등급 (누적 충전 루비 250개)", label.GetComponent<UILabel>().text);

		// arguments are dropped on disable; one argument for two placeholders leaves the label as it was
		label.SetActive(false);
		// The label is set by hand so that an unchanged text can be told apart from a reformat.
		label.GetComponent<UILabel>().text = "old";
		text.AddArgs("5");
		label.SetActive(true);
		Assert.Equal("old", label.GetComponent<UILabel>().text);
	}
}
