/*
 * Drives the lobby and its popups against a live test server for a logged-in member. Each test
 * builds, by path, the scene objects a popup needs, sends the messages a player's touches would,
 * and checks statics, sprites, saved files and server state. OpenLobby loads Scene_Lobby with the
 * bundles it reads and waits until the lobby sets a mail count. Ask sends one request and returns
 * its reply, and MemberInfo uses it to bring server-side member changes to the client. Host.Log
 * collects the URLs the game opens, which the link-app and review tests search.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LobbyMoreTests : ServerTest
{
	/// <summary>
	/// The member LogIn created on the server; tests read or change its server-side fields under a
	/// lock on Server.State.
	/// </summary>
	GameServer.Member m_Member;
	/// <summary>
	/// Lines written through Host.Log, guarded by a lock on both write and read.
	/// </summary>
	readonly List<string> m_Log = new List<string>();

	public LobbyMoreTests()
	{
		// LogIn runs first so that MYINFO holds the ID and token every request uses. Dealer 1 is
		// selected and the link list emptied so each lobby starts from the same state.
		Host.Log = s => { lock (m_Log) m_Log.Add(s); };
		m_Member = LogIn();
		csLanguageMng.LoadFile();
		csMyInvenData.MYDEALER_INFO.SelectedDealer(1);
		csBtLinkApp.m_ArrLinkInfo.Clear();
	}

	// Loads the lobby for the logged-in member with the server's own dealer and link-app bundles on
	// disk, the dealer image, the main camera and the button group the start-up reads; build makes
	// the test's scene objects. The review prompt counts as offered unless reviewPrompt.
	void OpenLobby(System.Action build = null, bool reviewPrompt = false)
	{
		SetStatic(typeof(csLobbyManager), "m_bReviewTry", !reviewPrompt);
		// MAIL_COUNT -1 is the marker the final RunUntil waits on, and RESET_ARGS clears the
		// request state first.
		csMyInvenData.MAIL_COUNT = -1;
		csWWWiki.RESET_ARGS();
		Bundle(Server, PATCHINFO_KIND.MAINMENU, "dealer_a", "linkapp");
		// the scene's managers come at the end of the load frame and start on the next one
		Host.LoadScene("Scene_Lobby");
		Frames(1);
		// These are made after the load frame, so they already exist when the managers start on
		// the next frame.
		Scenes.Make("LobbyDealer", typeof(UISprite), typeof(csLobbyDealerImg));
		Scenes.Make("0_Cam_Main", typeof(Camera));
		Scenes.Make("Group_Buttons");
		if (build != null)
			build();
		// Waits until the lobby's start-up requests set a mail count of zero or more.
		Assert.True(RunUntil(() => csMyInvenData.MAIL_COUNT >= 0));
	}

	void MemberInfo()
	{
		// Asks the server for member info with the logged-in ID and token, and applies the reply.
		csLoginManager.SetMemberInfo(Ask(() => csLoginManager.ReqServ_MemberInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN)));
	}

	static void SetStatic(System.Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	// A server request as the code sends it, answered.
	static string Ask(System.Action request)
	{
		// Sends the request, waits for csWWWiki.RECV, and fails the test on any code but S_OK
		// before returning RECV_VAL.
		request();
		Assert.True(RunUntil(() => csWWWiki.RECV));
		Assert.Equal(csFlagDef.NET_RECV_CODE.S_OK, csWWWiki.RECV_CODE);
		return csWWWiki.RECV_VAL;
	}

	// ---------------------------------------------------------------------------------------
	[Fact]
	public void VipPopupShowsTierFromServerAndRubyChargeGoesToStore()
	{
		OpenLobby();
		lock (Server.State)
			m_Member.RubiesCharged = 150;
		MemberInfo();

		GameObject btVip = Scenes.Make("bt_vip", typeof(csBtVIP));
		GameObject popup = Popup<csPopupVIP>("Popup_VIP");
		GameObject bg = popup.transform.FindChild("bg").gameObject;
		for (int i = 1; i <= 6; ++i)
			At(bg, "taps/bt_tap_vip" + i, typeof(UIButton), typeof(csTapVIP));
		GameObject my = At(bg, "my_vip", typeof(csPopupMyVIP));
		At(my, "gauge", typeof(UISlider));
		for (int i = 1; i <= 6; ++i)
			At(my, "gauge/circle_vips/circle_vip" + i, typeof(UISprite));
		At(my, "now_vip", typeof(UILabel));
		At(my, "need_vip", typeof(UILabel));
		GameObject ruby = At(bg, "bt_ruby_charge", typeof(csBtPopup));
		// Two frames let the new objects start before the click.
		Frames(2);

		btVip.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_LOBBY_POPUP_KIND.VIP, csPopupMng_Lobby.POPUP_KIND);
		Frames(3);
		// 150 charged: tier 2, 50 more to tier 3
		Assert.Equal(string.Format(csLanguageMng.GetText("T_30"), 2, 150), my.transform.FindChild("now_vip").GetComponent<UILabel>().text);
		Assert.Equal(string.Format(csLanguageMng.GetText("T_31"), 50, 3), my.transform.FindChild("need_vip").GetComponent<UILabel>().text);
		Assert.Equal("vip_gauge_icon2_2", my.transform.FindChild("gauge/circle_vips/circle_vip2").GetComponent<UISprite>().spriteName);
		Assert.Equal("vip_gauge_icon3_1", my.transform.FindChild("gauge/circle_vips/circle_vip3").GetComponent<UISprite>().spriteName);
		Assert.Equal(0.15f, my.transform.FindChild("gauge").GetComponent<UISlider>().value, 3);

		// a tab click selects it and disables only that tab
		GameObject tap3 = bg.transform.FindChild("taps/bt_tap_vip3").gameObject;
		tap3.SendMessage("OnClick");
		Frames(1);
		Assert.Equal(3, popup.GetComponent<csPopupVIP>().SELTAP_VIP);
		Assert.False(tap3.GetComponent<UIButton>().isEnabled);
		Assert.True(bg.transform.FindChild("taps/bt_tap_vip1").GetComponent<UIButton>().isEnabled);

		// The store tab is set to PACKAGE first, so the ruby button must switch it to RUBY.
		csStoreManager.SELECTED_TAP = csFlagDef.en_STORE_TAP.PACKAGE;
		ruby.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_STORE_TAP.RUBY, csStoreManager.SELECTED_TAP);
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Store", 120));
	}

	// The options popup as the scene has it: an on/off pair for the music, the dealer-voice choices,
	// the game-info tab and the close button.
	static GameObject ConfigPopup()
	{
		GameObject popup = Popup<csPopupConfig>("Popup_Config");
		GameObject bg = popup.transform.FindChild("bg").gameObject;
		At(bg, "option/sound_bg", typeof(csConfig_BGSound));
		At(bg, "option/sound_bg/bt_on", typeof(csConfigCheckBox_On));
		At(bg, "option/sound_bg/bt_on/check");
		At(bg, "option/sound_bg/bt_off", typeof(csConfigCheckBox_Off));
		At(bg, "option/sound_bg/bt_off/check");
		At(bg, "option/dealer_ment", typeof(csConfig_DealerMentType));
		for (int i = 1; i <= 4; ++i)
		{
			At(bg, "option/dealer_ment/bt_type" + i, typeof(csConfigCheckBox_DealerMent));
			At(bg, "option/dealer_ment/bt_type" + i + "/check");
		}
		At(bg, "bt_tap_gameinfo", typeof(UISprite), typeof(csTapConfig));
		At(bg, "bt_close", typeof(csBtPopup));
		return popup;
	}

	static GameObject Find(GameObject root, string path)
	{
		// A missing path fails the test with an exception.
		return root.transform.FindChild(path).gameObject;
	}

	// The options as csOption starts them.
	static void ResetOptions()
	{
		// The chained assignment sets all three to true.
		csOption.BG_SOUND = csOption.EFFECT_SOUND = csOption.EFFECT_CHARM_MOVIE = true;
		csOption.DEALER_MENT = csFlagDef.en_OPT_DEALER_MENT.TYPE1;
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.AUTO);
		csOption.SetCardOpenType_Other(csFlagDef.en_OPT_CARD_OPEN.SLIDE);
	}

	[Fact]
	public void LobbyOptionsClickChangesTheOptionAndCloseSavesIt()
	{
		ResetOptions();
		OpenLobby();
		GameObject btConfig = Scenes.Make("bt_config", typeof(csBtConfig));
		GameObject popup = ConfigPopup();
		GameObject bg = Find(popup, "bg");
		Frames(2);

		btConfig.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_LOBBY_POPUP_KIND.CONFIG, csPopupMng_Lobby.POPUP_KIND);
		Frames(2);
		// With BG_SOUND true after ResetOptions, only the on-check shows.
		Assert.True(Find(bg, "option/sound_bg/bt_on/check").activeSelf);
		Assert.False(Find(bg, "option/sound_bg/bt_off/check").activeSelf);

		// These checkboxes and the tab react to OnPress, not OnClick.
		Find(bg, "option/sound_bg/bt_off").SendMessage("OnPress", true);
		Find(bg, "option/dealer_ment/bt_type3").SendMessage("OnPress", true);
		Find(bg, "bt_tap_gameinfo").SendMessage("OnPress", true);
		Frames(2);
		Assert.False(csOption.BG_SOUND);
		Assert.Equal(csFlagDef.en_OPT_DEALER_MENT.TYPE3, csOption.DEALER_MENT);
		Assert.False(Find(bg, "option/sound_bg/bt_on/check").activeSelf);
		Assert.True(Find(bg, "option/sound_bg/bt_off/check").activeSelf);
		Assert.True(Find(bg, "option/dealer_ment/bt_type3/check").activeSelf);
		Assert.False(Find(bg, "option/dealer_ment/bt_type1/check").activeSelf);
		Assert.Equal("tab_on", Find(bg, "bt_tap_gameinfo").GetComponent<UISprite>().spriteName);

		Find(bg, "bt_close").SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NONE && !bg.activeSelf, 60));
		// Closing writes option_info.txt, with the dealer voice stored as its number.
		string[] saved = File.ReadAllLines(Path.Combine(DataDir, "option_info.txt"));
		Assert.Contains("bg_sound:False", saved);
		Assert.Contains("dealer_ment:3", saved);
	}

	[Fact]
	public void DeleteAccountRemovesTheMemberAndQuits()
	{
		GameObject bt = Scenes.Make("bt_withdrawal", typeof(csBtConfig_WithDrawal));
		GameObject inPopup = Scenes.Make("in_popup_WithDrawal");
		GameObject ok = Child(inPopup, "bt_ok", typeof(csBtWithDrawal_InPopup));
		GameObject close = Child(inPopup, "bt_close", typeof(csBtWithDrawal_InPopup));
		Frames(1);
		// The question panel starts hidden; the withdrawal button shows it.
		Assert.False(inPopup.activeSelf);

		// close only hides the question
		bt.SendMessage("OnPress", true);
		Assert.True(inPopup.activeSelf);
		close.SendMessage("OnClick");
		Assert.False(inPopup.activeSelf);

		bt.SendMessage("OnPress", true);
		// OK deletes the member on the server, then asks the host to quit.
		ok.SendMessage("OnClick");
		Assert.True(RunUntil(() => Host.QuitRequested));
		lock (Server.State)
			Assert.Null(Server.State.FindMember(m_Member.EmailId));
	}

	[Fact]
	public void HowToPlayOpensOnPageOneAndTabsSwitchPages()
	{
		GameObject btHow = null, popup = null;
		OpenLobby(() =>
		{
			btHow = Scenes.Make("bt_howtogame", typeof(csBtHowToGame));
			popup = Popup<csPopupHowToGame>("Popup_HowToGame");
			for (int i = 1; i <= 4; ++i)
			{
				At(popup, "bg/tabs/" + i + "_tab", typeof(UIButton), typeof(csTabHowToGame), typeof(csBtPopup));
				At(popup, "bg/pages/" + i + "_page", typeof(UISprite), typeof(csPageHowToGame));
			}
			At(popup, "bg/bt_close", typeof(csBtPopup));
		});
		GameObject bg = Find(popup, "bg");
		// a page before the first showing is shown again from page one
		popup.GetComponent<csPopupHowToGame>().ClickButton("3_tab");

		// Opening goes back to page one despite the earlier 3_tab click: page 1 is shown and its
		// tab is disabled as the current one.
		btHow.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_LOBBY_POPUP_KIND.HOWTOGAME, csPopupMng_Lobby.POPUP_KIND);
		Frames(1);
		Assert.True(Find(bg, "pages/1_page").GetComponent<UISprite>().enabled);
		Assert.False(Find(bg, "pages/3_page").GetComponent<UISprite>().enabled);
		Assert.False(Find(bg, "tabs/1_tab").GetComponent<UIButton>().isEnabled);

		// A tab click shows its page, hides the others, and re-enables the other tabs.
		Find(bg, "tabs/3_tab").SendMessage("OnClick");
		Frames(1);
		Assert.False(Find(bg, "pages/1_page").GetComponent<UISprite>().enabled);
		Assert.True(Find(bg, "pages/3_page").GetComponent<UISprite>().enabled);
		Assert.True(Find(bg, "tabs/1_tab").GetComponent<UIButton>().isEnabled);
		Assert.False(Find(bg, "tabs/3_tab").GetComponent<UIButton>().isEnabled);

		Find(bg, "bt_close").SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NONE && !bg.activeSelf, 60));
	}

	[Fact]
	public void LinkAppButtonFromServerListOpensItsUrl()
	{
		// The link list comes from the server before the lobby loads; url is the second comma
		// field of the server's first entry.
		csLoginManager.SetLinkAppInfo(Ask(() => csLoginManager.ReqServ_LinkAppInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN)));
		string url;
		lock (Server.State)
			url = Server.State.LinkApps[0].Split(',')[1];
		OpenLobby();
		Transform buttons = GameObject.Find("Group_Buttons").transform;
		Assert.True(RunUntil(() => buttons.childCount == 1, 60));
		Transform bg = buttons.GetChild(0).FindChild("bg");
		// The icon sprite comes from the entry's first field; alpha 1 means the button is shown,
		// in contrast to 0 when the list is empty.
		Assert.True(RunUntil(() => bg.FindChild("ico").GetComponent<UISprite>().spriteName == "LinkBtn_Ico01", 10));
		Assert.Equal(1.0f, bg.GetComponent<UISprite>().alpha);

		// Clicking opens the URL, which the host logs with the "[url] " prefix.
		bg.SendMessage("OnClick");
		lock (m_Log)
			Assert.Contains("[url] " + url, m_Log);
	}

	[Fact]
	public void ReviewPromptFromMemberInfoOkTellsTheServer()
	{
		MemberInfo();
		// After MemberInfo the review is not yet done, so with reviewPrompt true the lobby shows
		// the review popup.
		Assert.False(csMyInvenData.REVIEW_EDIT);
		GameObject popup = null;
		OpenLobby(() =>
		{
			popup = Popup<csPopupReviewEdit>("Popup_ReviewEdit");
			At(popup, "bg/bt_ok", typeof(csBtPopup));
		}, true);
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.REVIEW_EDIT, 60));
		Assert.True(Find(popup, "bg").activeSelf);

		// OK marks the review as done, hides the popup, opens the store page and sets ReviewState
		// to 1 on the server.
		Find(popup, "bg/bt_ok").SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NONE));
		Assert.True(csMyInvenData.REVIEW_EDIT);
		Assert.False(Find(popup, "bg").activeSelf);
		lock (m_Log)
			Assert.Contains("[url] market://details?id=com.torsara.casinobeautygirls", m_Log);
		lock (Server.State)
			Assert.Equal(1, m_Member.ReviewState);
	}

	[Fact]
	public void BackKeyAsksToQuitCloseStaysOkQuits()
	{
		Scenes.Make("IGAWorkManager", typeof(csIGAWorkManager));
		Scenes.Make("GameExitMng", typeof(csPopupMng_GameExit));
		GameObject group = Scenes.Make("Group_GameExit");
		GameObject ok = Child(group, "bt_ok", typeof(csBtOKGameExit));
		GameObject close = Child(group, "bt_close", typeof(csBtCloseGameExit));
		Frames(1);
		Assert.False(group.activeSelf);

		// Two frames after Escape the exit group shows; close hides it without quitting, and OK
		// quits.
		Host.PressKey(KeyCode.Escape);
		Frames(2);
		Assert.True(group.activeSelf);
		close.SendMessage("OnClick");
		Assert.False(group.activeSelf);
		Frames(1);
		Assert.False(Host.QuitRequested);

		Host.PressKey(KeyCode.Escape);
		Frames(2);
		Assert.True(group.activeSelf);
		ok.SendMessage("OnClick");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void GalleryFromLobbyAndBackToLobby()
	{
		GameObject btGallery = null;
		OpenLobby(() => btGallery = Scenes.Make("bt_gallery", typeof(csBtGallery)));
		btGallery.SendMessage("OnClick");
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Gallery", 60));
		Assert.NotNull(Object.FindObjectOfType<csGalleryManager>());
		Assert.Null(Object.FindObjectOfType<csLobbyManager>());
		// the lobby's images were let go on the way out
		Assert.Null(csUpdateInfo.GetAssetBundle("dealer_a", PATCHINFO_KIND.MAINMENU));

		Scenes.Make("Cam_Default", typeof(Camera));
		Scenes.Make("Cam_Scroll", typeof(Camera));
		GameObject back = Scenes.Make("bt_back", typeof(csBtBackToLobby));
		Frames(1);
		// Back loads Scene_Lobby again, which brings a new csLobbyManager.
		back.SendMessage("OnClick");
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Lobby", 60));
		Assert.NotNull(Object.FindObjectOfType<csLobbyManager>());
	}

	// ---------------------------------------------------------------------------------------
	// Rules

	[Fact]
	public void VipTablesAndTheTierPanelEnds()
	{
		// rubies charged per tier, the gauge over the tier-6 need, the level clamp
		Assert.Equal(new[] { 0, 10, 100, 200, 300, 500, 1000, 0 }, new[] { 0, 1, 2, 3, 4, 5, 6, 7 }.Select(csMyInvenData.VIPRubyNeedCnt).ToArray());
		// 250 over the tier-6 need of 1000 gives a gauge of 0.25.
		csMyInvenData.RubyChargeCnt = 250;
		Assert.Equal(0.25f, csMyInvenData.VIP_LV_GAUGE, 3);
		// 9 is clamped to 6.
		csMyInvenData.VIP_LV = 9;
		Assert.Equal(6, csMyInvenData.VIP_LV);
		// tier 5 and 6 pay less for insurance
		Assert.Equal(30, csNumericaDef.INSURANCE_USE_RUBY_NEED_CNT);
		csMyInvenData.VIP_LV = 4;
		Assert.Equal(50, csNumericaDef.INSURANCE_USE_RUBY_NEED_CNT);

		GameObject my = Scenes.Make("my_vip", typeof(csPopupMyVIP));
		At(my, "gauge", typeof(UISlider));
		for (int i = 1; i <= 6; ++i)
			At(my, "gauge/circle_vips/circle_vip" + i, typeof(UISprite));
		UILabel now = At(my, "now_vip", typeof(UILabel)).GetComponent<UILabel>();
		GameObject need = At(my, "need_vip", typeof(UILabel));

		// tier 0 is the regular text, every icon off
		csMyInvenData.VIP_LV = 0;
		csMyInvenData.RubyChargeCnt = 5;
		// Turning the panel off and on makes it redraw with the new values.
		my.SetActive(false);
		my.SetActive(true);
		Frames(2);
		// Tier 0 uses T_29 with the count only; T_31 shows 10 − 5 = 5 to tier 1.
		Assert.Equal(string.Format(csLanguageMng.GetText("T_29"), 5), now.text);
		Assert.Equal(string.Format(csLanguageMng.GetText("T_31"), 5, 1), need.GetComponent<UILabel>().text);
		Assert.Equal("vip_gauge_icon1_1", Find(my, "gauge/circle_vips/circle_vip1").GetComponent<UISprite>().spriteName);

		// tier 6: the need is clamped to 0 and hidden, every icon on
		csMyInvenData.VIP_LV = 6;
		// 1200 exceeds the 1000 need, so the need would be negative and is clamped to 0.
		csMyInvenData.RubyChargeCnt = 1200;
		my.SetActive(false);
		my.SetActive(true);
		Frames(2);
		Assert.Equal(string.Format(csLanguageMng.GetText("T_31"), 0, 6), need.GetComponent<UILabel>().text);
		Assert.False(need.activeSelf);
		Assert.Equal("vip_gauge_icon6_2", Find(my, "gauge/circle_vips/circle_vip6").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void OptionFileRoundTripAndItsBranches()
	{
		// no file: the options stay as they are
		ResetOptions();
		// Making a PatchMng reads option_info.txt right away; with no file in DataDir, the values
		// stay as they are.
		Scenes.Make("PatchMng", typeof(csPatchManager));
		Assert.True(csOption.BG_SOUND);
		Assert.Equal(csFlagDef.en_OPT_DEALER_MENT.TYPE1, csOption.DEALER_MENT);

		csOption.BG_SOUND = false;
		csOption.EFFECT_SOUND = false;
		csOption.EFFECT_CHARM_MOVIE = false;
		csOption.DEALER_MENT = csFlagDef.en_OPT_DEALER_MENT.TYPE4;
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.ANI_3D);
		csPatchManager.SaveConfigInfo();
		// saving again replaces the file
		csPatchManager.SaveConfigInfo();
		// Six lines, one per option, not twelve, because the second save overwrote the first.
		Assert.Equal(6, File.ReadAllLines(Path.Combine(DataDir, "option_info.txt")).Length);

		ResetOptions();
		// The other-cards option is set to AUTO before loading, so SLIDE can only come from the
		// file.
		csOption.SetCardOpenType_Other(csFlagDef.en_OPT_CARD_OPEN.AUTO);
		// others' cards never open in 3D: a 3D in the file reads as slide
		File.AppendAllText(Path.Combine(DataDir, "option_info.txt"), "otherbat:" + (int)csFlagDef.en_OPT_CARD_OPEN.ANI_3D + "\n");
		Scenes.Make("PatchMng", typeof(csPatchManager));
		Assert.False(csOption.BG_SOUND);
		Assert.False(csOption.EFFECT_SOUND);
		Assert.False(csOption.EFFECT_CHARM_MOVIE);
		Assert.Equal(csFlagDef.en_OPT_DEALER_MENT.TYPE4, csOption.DEALER_MENT);
		Assert.Equal(csFlagDef.en_OPT_CARD_OPEN.ANI_3D, csOption.CARD_OPEN_TYPE_ME);
		Assert.Equal(csFlagDef.en_OPT_CARD_OPEN.SLIDE, csOption.CARD_OPEN_TYPE_OTHER);
		ResetOptions();
	}

	[Fact]
	public void InGameOptionsCloseLoadsTheNewDealerVoiceFirst()
	{
		ResetOptions();
		// the in-game scene by name, its managers left out
		Host.SceneLoader = name => { };
		Host.LoadScene("Scene_InGame");
		Frames(1);
		Scenes.Register();
		Bundle(Server, PATCHINFO_KIND.INGAME, "snd_effect", "snd_ment_c");
		Scenes.Make("SEM", typeof(csSoundEffectMng));
		GameObject root = Scenes.Make("UI_ROOT");
		Child(root, "PopupMng", typeof(csPopupMng_InGame));
		GameObject bt = Scenes.Make("bt_config", typeof(csBtConfig_InGame));
		GameObject popup = ConfigPopup();
		GameObject bg = Find(popup, "bg");
		Frames(2);
		// snd_ment_c is not loaded yet; after choosing type 3 and closing, it is.
		Assert.Null(csUpdateInfo.GetAssetBundle("snd_ment_c", PATCHINFO_KIND.INGAME));

		bt.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_INGAME_POPUP_KIND.CONFIG, csPopupMng_InGame.POPUP_KIND);
		Frames(1);
		Find(bg, "option/dealer_ment/bt_type3").SendMessage("OnPress", true);
		Find(bg, "bt_close").SendMessage("OnClick");
		// Right after close the popup is still open; it finishes closing within 120 frames, once
		// the new voice bundle is loaded.
		Assert.True(popup.GetComponent<csPopupConfig>().IsOpen);
		Assert.True(RunUntil(() => csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NONE, 120));
		Assert.NotNull(csUpdateInfo.GetAssetBundle("snd_ment_c", PATCHINFO_KIND.INGAME));
		Assert.Contains("dealer_ment:3", File.ReadAllLines(Path.Combine(DataDir, "option_info.txt")));
		ResetOptions();
	}

	[Fact]
	public void LinkListSkipsBadEntriesAndAButtonWithNoneHidesItself()
	{
		csLoginManager.SetLinkAppInfo("LinkBtn_Ico01,market://a|broken|LinkBtn_Ico02,market://b,extra|LinkBtn_Ico03,market://c");
		Assert.Equal(2, csBtLinkApp.m_ArrLinkInfo.Count);
		Assert.Equal("market://c", ((csBtLinkApp._st_linkapp)csBtLinkApp.m_ArrLinkInfo[1]).StrURL);
		// the server's "none": no entries, and a button left with none hides itself
		csLoginManager.SetLinkAppInfo("none");
		Assert.Empty(csBtLinkApp.m_ArrLinkInfo);
		// A link button made while the list is empty sets its sprite alpha to 0.
		GameObject bt = Scenes.Make("bg", typeof(UISprite), typeof(csBtLinkApp));
		Frames(1);
		Assert.Equal(0.0f, bt.GetComponent<UISprite>().alpha);
	}

	[Fact]
	public void ServerRefusalsKeepTheAppRunningAndTheReviewPending()
	{
		// a member the server no longer knows: every request fails
		lock (Server.State)
			Server.State.Members.Remove(m_Member.EmailId);
		GameObject bt = Scenes.Make("bt_withdrawal", typeof(csBtConfig_WithDrawal));
		GameObject inPopup = Scenes.Make("in_popup_WithDrawal");
		GameObject ok = Child(inPopup, "bt_ok", typeof(csBtWithDrawal_InPopup));
		Frames(1);
		bt.SendMessage("OnPress", true);
		ok.SendMessage("OnClick");
		// The refused withdrawal still hides the question but does not ask the host to quit.
		Assert.True(RunUntil(() => !inPopup.activeSelf));
		Assert.False(Host.QuitRequested);

		csMyInvenData.REVIEW_EDIT = false;
		csPopupReviewEdit review = Popup<csPopupReviewEdit>("Popup_ReviewEdit").GetComponent<csPopupReviewEdit>();
		Frames(1);
		// close asks nothing
		csWWWiki.RESET_ARGS();
		review.ShowPopup(null);
		review.ClickButton("bt_close");
		Assert.False(review.IsOpen);
		Frames(2);
		// RECV stays false after two frames, so closing sent no request.
		Assert.False(csWWWiki.RECV);
		// three failed tries close it, and the prompt stays due
		review.ShowPopup(null);
		review.ClickButton("bt_ok");
		Assert.True(RunUntil(() => !review.IsOpen));
		// REVIEW_EDIT stays false after the failed OK, as before the popup was shown.
		Assert.False(csMyInvenData.REVIEW_EDIT);
	}
}
