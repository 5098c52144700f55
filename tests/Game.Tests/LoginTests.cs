// Scene_Login: account choice, terms, nickname, sign-up, log-in to the lobby, notice pages; and the reply parsers.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact builds only the scene objects it needs, drives them with OnClick and OnPress messages,
/// and then checks the static state the login code leaves behind. The facts share no objects, but
/// the statics outlive each test, so the constructor clears them.
/// </summary>
public class LoginTests : ServerTest
{
	/// <summary>
	/// This is the account the fake device reports by default and the login id that most facts
	/// pick.
	/// </summary>
	const string ME = "player@example.com";

	/// <summary>
	/// xUnit makes a new instance for each fact, so this reset runs before every test and no test
	/// sees another's login, notices or popup state.
	/// </summary>
	public LoginTests()
	{
		csLoginManager.LOGIN_ID = string.Empty;
		csLoginManager.LOGIN_NICK = string.Empty;
		csLoginManager.DEVICE_ID = string.Empty;
		csLoginManager.REFERRER_ID = string.Empty;
		csFlagDef.m_StrReservationID = string.Empty;
		csPatchManager.m_HtNotice.Clear();
		csEventPageMng.ClearPageInfo();
		csMyInvenData.MYINFO.SetInfo(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		// The popup kind goes back to NONE so that each Popup wait only sees a change this test
		// causes. The dealer info is replaced with an empty one so that earlier purchases do not
		// carry over.
		typeof(csPopupMng_Login).GetField("m_enPopup", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, csFlagDef.en_LOGIN_POPUP_KIND.NONE);
		typeof(csMyInvenData).GetField("m_MyDealerInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new csMyInvenData.csMyDealerInfo());
		// The fake device answers the account list, device id and referrer that the login code
		// asks for.
		Device.Account = ME;
		Device.DeviceId = "device-0001";
		Device.ReferrerId = string.Empty;
		// The plugin log is emptied so that later Contains checks only match calls made during
		// this test.
		PluginCalls.Log.Clear();
		// The language table is loaded because the asserts compare against GetText results.
		csLanguageMng.LoadFile();
	}

	// A member on the server only: the client has not logged in yet.
	GameServer.Member Member(string email, string nick)
	{
		GameServer.Member m = LogIn(email, nick);
		// MYINFO is blanked after LogIn, so whatever the server login put into it cannot pass for
		// a client login.
		csMyInvenData.MYINFO.SetInfo(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		return m;
	}

	// The objects the earlier scenes leave (DeviceInfo, analytics), Scene_Login, and the account list popup.
	static GameObject LoginScene()
	{
		// These objects stand in for what earlier scenes leave alive, since Scene_Login looks them
		// up.
		Scenes.Make("DeviceInfo", typeof(csDeviceInfo));
		Scenes.Make("IGAWorkManager", typeof(csIGAWorkManager));
		GameObject ga = Scenes.Make("GoogleAnalytics", typeof(GoogleAnalyticsV3), typeof(GoogleAnalytics));
		// The GoogleAnalytics component is pointed at the V3 component on the same object.
		ga.GetComponent<GoogleAnalytics>().googleAnalytics = ga.GetComponent<GoogleAnalyticsV3>();
		Scenes.Load("Scene_Login");
		GameObject root = GameObject.Find("UI_ROOT");

		// View_UI/Group_ID/Offset is the path that PickAccount and J10 use to find the account
		// rows.
		GameObject view = Child(root, "View_UI");
		Child(Child(view, "Group_ID"), "Offset");
		Child(view, "Cam_Scroll", typeof(UIDraggableCamera));
		Child(view, "id_list", typeof(UIPopupList), typeof(csLoginIDDropBox));
		GameObject popup = Child(root, "Popup_IDSelect");
		Child(Child(popup, "bg"), "bt_ok", typeof(csBtPopup));
		popup.AddComponent<csPopupIDSelect>();
		return root;
	}

	// A popup with its "bg"; the popup component goes on once the children are built.
	static GameObject Bg(GameObject parent, string name)
	{
		// This returns the "bg" child rather than the popup itself. Open climbs back up to its
		// parent.
		return Child(Child(parent, name), "bg");
	}

	static T Open<T>(GameObject bg) where T : Component
	{
		// The component goes on the popup object that Bg created.
		return bg.transform.parent.gameObject.AddComponent<T>();
	}

	static void Click(GameObject obj)
	{
		obj.SendMessage("OnClick");
	}

	static bool Popup(csFlagDef.en_LOGIN_POPUP_KIND kind)
	{
		// This returns RunUntil's result, so callers assert that the popup kind was reached and
		// did not time out.
		return RunUntil(() => csPopupMng_Login.POPUP_KIND == kind);
	}

	static void PickAccount(string id)
	{
		// The rows are named by account id. The frame after the popup opens lets them be built
		// before the click.
		Assert.True(Popup(csFlagDef.en_LOGIN_POPUP_KIND.GOOGLE_ID_SELECT));
		Frames(1);
		Click(GameObject.Find("View_UI/Group_ID/Offset/" + id));
		Frames(1);
		Click(GameObject.Find("Popup_IDSelect/bg/bt_ok"));
	}

	[Fact]
	public void J10_PickAccountAmongSavedAndDeviceIds()
	{
		// The saved id is stored with an "id:" prefix. The same format is checked again after the
		// login.
		File.WriteAllText(Path.Combine(DataDir, "login_id.txt"), "id:saved@example.com\n");
		// The device reports three accounts, one with capitals and one without a dot after '@'.
		Device.Account = "Mina.Park@Example.com,no-dot@host,player@example.com";
		Member("mina.park@example.com", "Second");
		LoginScene();

		Assert.True(Popup(csFlagDef.en_LOGIN_POPUP_KIND.GOOGLE_ID_SELECT));
		Frames(1);
		Transform offset = GameObject.Find("View_UI/Group_ID/Offset").transform;
		// There are three rows: the saved id first, then the device accounts lower-cased.
		// "no-dot@host" gives no row.
		Assert.Equal(3, offset.childCount);
		Assert.Equal("saved@example.com", offset.GetChild(0).FindChild("txt").GetComponent<UILabel>().text);
		Assert.Equal("mina.park@example.com", offset.GetChild(1).FindChild("txt").GetComponent<UILabel>().text);
		Assert.Equal("player@example.com", offset.GetChild(2).FindChild("txt").GetComponent<UILabel>().text);
		UIPopupList drop = GameObject.Find("View_UI/id_list").GetComponent<UIPopupList>();
		Assert.Equal(new[] { "saved@example.com", "mina.park@example.com", "player@example.com" }, drop.items.ToArray());
		Assert.Equal(UIPopupList.Position.Below, drop.position);

		Click(offset.GetChild(1).gameObject);
		Frames(1);
		// The chosen row shows "box_reddish" and the rest keep "box_check".
		Assert.Equal("box_reddish", offset.GetChild(1).GetComponent<UIButton>().normalSprite);
		Assert.Equal("box_check", offset.GetChild(0).GetComponent<UIButton>().normalSprite);

		Click(GameObject.Find("Popup_IDSelect/bg/bt_ok"));
		Assert.True(RunUntil(() => csMyInvenData.MYINFO.ID == "mina.park@example.com"));
		// Once OK logs in, the account rows are removed.
		Assert.Equal(0, offset.childCount);
		// The nickname comes from the server member made above.
		Assert.Equal("Second", csMyInvenData.MYINFO.NICK);
		// The file now holds the id just chosen instead of the earlier saved one.
		Assert.Equal("id:mina.park@example.com", File.ReadAllText(Path.Combine(DataDir, "login_id.txt")).Trim());
	}

	[Fact]
	public void J11_TermsNeedBothTicksAndShowThePolicyPages()
	{
		GameObject root = LoginScene();
		GameObject bg = Bg(root, "Popup_AccessTerms");
		GameObject check1 = Child(bg, "checkbox_1", typeof(csBtAccessTerms));
		Child(check1, "check");
		GameObject check2 = Child(bg, "checkbox_2", typeof(csBtAccessTerms));
		Child(check2, "check");
		GameObject ok = Child(bg, "bt_ok", typeof(csBtPopup));
		GameObject doc = Child(bg, "bt_use_doc", typeof(csBtUseDocDetail));
		Child(doc, "web", typeof(csCmWebViewPage));
		GameObject priv = Child(bg, "bt_private_doc", typeof(csBtPrivateDocDetail));
		Child(priv, "web", typeof(csCmWebViewPage));
		csPopupAccessTerms terms = Open<csPopupAccessTerms>(bg);
		Open<csPopupNickName>(Bg(root, "Popup_NickName"));

		PickAccount(ME);	// no member yet: the terms come up
		Assert.True(Popup(csFlagDef.en_LOGIN_POPUP_KIND.ACCESSTERMS));
		Assert.True(bg.activeSelf);

		// A press with true opens that button's web view at the terms address, and the Show call
		// is logged.
		doc.SendMessage("OnPress", true);
		UniWebView web = doc.transform.FindChild("web").GetComponent<UniWebView>();
		Assert.Equal("http://terms.example/baccarat/Terms.html", web.url);
		Assert.Contains("UniWebView.Show(http://terms.example/baccarat/Terms.html)", PluginCalls.Log);
		// A true result from BackButton shows that the back button is handled.
		Assert.True(web.BackButton());
		priv.SendMessage("OnPress", true);
		Assert.Contains("UniWebView.Show(http://terms.example/baccarat/Privacy.html)", PluginCalls.Log);

		Click(check1);
		Frames(1);
		Assert.True(check1.transform.FindChild("check").gameObject.activeSelf);
		Assert.False(check2.transform.FindChild("check").gameObject.activeSelf);
		// With one box ticked, OK leaves the terms popup open. The two frames give it time to
		// close if it were going to.
		Click(ok);
		Frames(2);
		Assert.True(terms.IsOpen);

		Click(check2);
		Click(ok);
		// With both boxes ticked, one click closes it, and the nickname popup follows.
		Assert.False(terms.IsOpen);
		Assert.True(Popup(csFlagDef.en_LOGIN_POPUP_KIND.NICKNAME));
	}

	// The nickname popup as the login scene holds it, opened.
	static GameObject NickPopup(GameObject root)
	{
		GameObject bg = Bg(root, "Popup_NickName");
		Child(bg, "nick_bg", typeof(UIInput));
		Child(bg, "txt_alarm", typeof(UILabel));
		Child(bg, "bt_nickcheck", typeof(csBtNickDuplication));
		Child(bg, "bt_signup", typeof(csBtSignUp));
		Open<csPopupNickName>(bg);
		Frames(1);
		// ShowPopup is called on the popup component directly because no popup manager opens it
		// here. The frames before and after let the new component run before and after the call.
		bg.transform.parent.GetComponent<csPopupNickName>().ShowPopup(null);
		Frames(1);
		return bg;
	}

	[Fact]
	public void J12_NicknameCheckShowsEachOutcome()
	{
		LogIn("other@example.com", "Taken1");
		// LOGIN_ID and DEVICE_ID are set by hand because no account was picked through the popup.
		csLoginManager.LOGIN_ID = ME;
		csLoginManager.DEVICE_ID = Device.DeviceId;
		GameObject bg = NickPopup(null);
		UIInput input = bg.transform.FindChild("nick_bg").GetComponent<UIInput>();
		UILabel alarm = bg.transform.FindChild("txt_alarm").GetComponent<UILabel>();
		GameObject check = bg.transform.FindChild("bt_nickcheck").gameObject;

		Func<string, string> Check = nick =>
		{
			input.value = nick;
			// The alarm is cleared first so the wait sees only the new text. A false CHECK_NICK
			// means the check has finished.
			alarm.text = string.Empty;
			Click(check);
			RunUntil(() => alarm.text.Length > 0 && !check.GetComponent<csBtNickDuplication>().CHECK_NICK);
			return alarm.text;
		};
		// An empty name and a one-letter name both give T_176.
		Assert.Equal(csLanguageMng.GetText("T_176"), Check(string.Empty));
		Assert.Equal(csLanguageMng.GetText("T_176"), Check("A"));
		Assert.Equal(csLanguageMng.GetText("T_177"), Check("ab!c"));
		// "taken1" is refused with T_168 against the existing "Taken1", so the comparison ignores
		// case here.
		Assert.Equal(csLanguageMng.GetText("T_168"), Check("taken1"));
		Assert.Equal(csLanguageMng.GetText("T_166"), Check("Fresh1"));
		// Without this, an empty T_166 would make the earlier wait time out and still compare
		// equal.
		Assert.NotEqual(string.Empty, csLanguageMng.GetText("T_166"));
		// The name that passed is kept on the button for the sign-up.
		Assert.Equal("Fresh1", check.GetComponent<csBtNickDuplication>().NICK_DUPLICATION);
	}

	[Fact]
	public void J13_SignUpStoresTheMemberWithItsNickname()
	{
		csLoginManager.LOGIN_ID = ME;
		csLoginManager.DEVICE_ID = Device.DeviceId;
		GameObject bg = NickPopup(null);
		csPopupNickName popup = bg.transform.parent.GetComponent<csPopupNickName>();
		bg.transform.FindChild("nick_bg").GetComponent<UIInput>().value = "Newbie";

		Click(bg.transform.FindChild("bt_signup").gameObject);	// checks the name first, then signs up
		Assert.True(RunUntil(() => !popup.IsOpen));
		Assert.Equal("Newbie", csLoginManager.LOGIN_NICK);
		// The server state is read under its lock, as in every test here.
		lock (Server.State)
			Assert.Equal("Newbie", Server.State.FindMember(ME).NickName);

		// The same account now exists, with an empty referrer passed.
		csLoginManager.ReqServ_ExistID(ME, Device.DeviceId, string.Empty);
		Assert.True(RunUntil(() => csWWWiki.RECV));
		Assert.Equal("Email_ID=true", csWWWiki.RECV_VAL);
	}

	[Fact]
	public void J14_LogInLoadsProfileAndGoesToTheLobby()
	{
		GameServer.Member m = Member(ME, "Player1");
		lock (Server.State)
		{
			// Dealer 3 is owned with clip 2. On the client this shows as ArrChMovie_UnLock[1], so
			// clip numbers count from 1 and the array from 0.
			m.Dealers[3] = new System.Collections.Generic.SortedSet<int> { 2 };
			m.SelectedDealer = 3;
		}
		LoginScene();

		PickAccount(ME);
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Lobby"));
		Assert.Equal("Player1", csMyInvenData.MYINFO.NICK);
		Assert.Equal(m.UserToken, csMyInvenData.MYINFO.USER_TOKEN);
		Assert.Equal(10000m, csMyInvenData.GAMECHIP_CNT);
		Assert.Equal(100, csMyInvenData.RubyNowCnt);
		Assert.Equal(3, csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX);
		Assert.True(csMyInvenData.MYDEALER_INFO.GetDealerData(3).bPurchased);
		Assert.True((bool)csMyInvenData.MYDEALER_INFO.GetDealerData(3).ArrChMovie_UnLock[1]);
		Assert.Single(csBtLinkApp.m_ArrLinkInfo);
		Assert.Equal(20L, csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.DAY, 1).nMaxProgress);
		// The plugin calls below are made after the login completes, with the account id as the
		// analytics user.
		Assert.Contains("GoogleAnalyticsV3.SetUserIDOverride(" + ME + ")", PluginCalls.Log);
		Assert.Contains(PluginCalls.Log, s => s.StartsWith("Tapjoy.SetUserID("));
		Assert.Contains(PluginCalls.Log, s => s.StartsWith("IgaworksUnityPluginAOS.Common.setUserId("));
		Assert.Contains(PluginCalls.Log, s => s.StartsWith("Nas.Plugin.init("));
		Assert.True(UnityEngine.Advertisements.Advertisement.isInitialized);
	}

	[Fact]
	public void J15_NoticeThenEventPagesWithHideToday()
	{
		Member(ME, "Player1");
		DateTime now = DateTime.Now;
		// The text holds a backslash followed by n, which the popup turns into a line break
		// (line1, newline, line2).
		csPatchManager.m_HtNotice[csPatchManager.NOTICE_KIND.INFO] = new csPatchManager.st_Notice(csPatchManager.NOTICE_KIND.INFO, "Notice", "line1\\nline2", now, now.AddDays(1), now, now);
		// "Event1.html" is logged as "event1.html", so page addresses are lower-cased.
		csEventPageMng.AddPageInfo(1, "http://127.0.0.1/Event1.html", now, now.AddDays(1), now, false);
		csEventPageMng.AddPageInfo(2, "http://127.0.0.1/event2.html", now, now.AddDays(1), now, false);
		GameObject root = LoginScene();

		GameObject info = Bg(root, "Popup_NoticeInfo");
		GameObject inner = Child(info, "inner_bg");
		UILabel title = Child(inner, "txt_title", typeof(UILabel)).GetComponent<UILabel>();
		UILabel text = Child(inner, "txt_contents", typeof(UILabel)).GetComponent<UILabel>();
		GameObject close = Child(info, "bt_close", typeof(csBtPopup));
		Open<csPopupNoticeInfo>(info);
		GameObject news = Bg(root, "Popup_NoticeWeb");
		// Five page slots, named 1 to 5, are built for the web event popup.
		for (int i = 1; i <= 5; ++i)
			Child(news, i.ToString(), typeof(csNewsUniWeb));
		Open<csPopupNoticeWebEvent>(news);

		PickAccount(ME);
		Assert.True(Popup(csFlagDef.en_LOGIN_POPUP_KIND.NOTICE_INFO));
		Assert.Equal("Notice", title.text);
		Assert.Equal("line1\nline2", text.text);
		Click(close);

		Assert.True(Popup(csFlagDef.en_LOGIN_POPUP_KIND.NOTICE_NEWS));
		UniWebView page1 = news.transform.FindChild("1").GetComponent<UniWebView>();
		Assert.Contains("UniWebView.Show(http://127.0.0.1/event1.html)", PluginCalls.Log);
		// "today_hide" on page 1 moves on to page 2. "close" on page 2 ends the pages, and the
		// lobby loads.
		page1.PageMessage("today_hide");
		Assert.Contains("UniWebView.Show(http://127.0.0.1/event2.html)", PluginCalls.Log);
		news.transform.FindChild("2").GetComponent<UniWebView>().PageMessage("close");

		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Lobby"));
		// Only page 2 still counts as open because page 1 was hidden for today.
		Assert.Equal(1, csEventPageMng.GetOpenPageCount());
		string[] saved = File.ReadAllLines(Path.Combine(DataDir, "evpage_info.txt"));
		// Each saved line begins with the page number and address and ends with its hidden flag.
		Assert.Contains(saved, s => s.StartsWith("1,http://127.0.0.1/event1.html,") && s.EndsWith(",True"));
		Assert.Contains(saved, s => s.StartsWith("2,http://127.0.0.1/event2.html,") && s.EndsWith(",False"));
	}

	[Fact]
	public void AccountBoundToAnotherDeviceGoesBackToTheAccountChoice()
	{
		GameServer.Member m = Member(ME, "Player1");
		lock (Server.State)
			m.UniId = "device-other";
		GameObject bg = Bg(LoginScene(), "Popup_OtherDevice");
		GameObject close = Child(bg, "bt_close", typeof(csBtPopup));
		Open<csPopupOtherDevice>(bg);

		PickAccount(ME);
		Assert.True(Popup(csFlagDef.en_LOGIN_POPUP_KIND.OTHER_DEVICE));
		Click(close);
		Assert.True(Popup(csFlagDef.en_LOGIN_POPUP_KIND.GOOGLE_ID_SELECT));
		// After closing, no login is kept, and the account list still starts with ME.
		Assert.Equal(string.Empty, csMyInvenData.MYINFO.ID);
		Assert.Equal(ME, csLoginManager.ARR_GOOGLE_ID[0]);
	}

	[Fact]
	public void MemberInfoReplySetsEachValueByKey()
	{
		// These starting values show which fields the reply overwrites and which it leaves alone.
		csMyInvenData.INSURANCE_CNT = 0;
		csMyInvenData.BUFF_LIQUID_TIME_END = 5;
		// The pairs are split on '|' and then on '='. "broken" has no '=' and is skipped without
		// an error.
		csLoginManager.SetMemberInfo("Nick_Name=X|total_ru_chip=120|ru_chip=30|game_chip=2500000|rank_chip=1500|ins_money=7000000"
			+ "|vip_level=2|cha_level=3|up_cha_point=4|cha_point=5|member_dealer=2|key_point=6|review_state=1"
			+ "|bufftime_start=2024-01-02 03:04:05|bufftime_end=notting|now_time=2024-01-02 03:04:05"
			+ "|freecharge=2/3|moviecount=4|moviedelayminutes=7|broken");

		Assert.Equal(120, csMyInvenData.RubyNowCnt);
		Assert.Equal(30, csMyInvenData.RubyChargeCnt);
		// The chip amounts are divided by 1000: game_chip 2500000 gives 2500, rank_chip 1500 gives
		// 1.5, and ins_money 7000000 gives 7000.
		Assert.Equal(2500m, csMyInvenData.GAMECHIP_CNT);
		Assert.Equal(1.5m, csMyInvenData.RANKCHIP_CNT);
		Assert.Equal(7000m, csMyInvenData.INSURANCE_CNT);
		Assert.Equal(2, csMyInvenData.VIP_LV);
		Assert.Equal((csFlagDef.BUFF_CHARM)3, csMyInvenData.BUFF_CHARM);
		Assert.Equal(4, csMyInvenData.ADVCharmCardCnt);
		Assert.Equal(5, csMyInvenData.CharmCardCnt);
		Assert.Equal(2, csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX);
		Assert.Equal(6, csMyInvenData.DEALERKEY_CNT);
		Assert.True(csMyInvenData.REVIEW_EDIT);
		// bufftime_start is stored as an OLE Automation date.
		Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5).ToOADate(), csMyInvenData.BUFF_LIQUID_TIME_START);
		Assert.Equal(5, csMyInvenData.BUFF_LIQUID_TIME_END);	// "notting" keeps the old value
		// "freecharge=2/3" is split into a count of 2 and a maximum of 3.
		Assert.Equal(2, csMyInvenData.FreeChargeCnt);
		Assert.Equal(3, csMyInvenData.FreeChargeMAX);
		Assert.Equal(4, csMyInvenData.MovieNowCnt);
		// moviedelayminutes is kept as the text "7", not a number.
		Assert.Equal("7", csMyInvenData.MovieDelayMinutes);
	}

	[Fact]
	public void DealerListReplyBuysDealersAndUnlocksClips()
	{
		// Each record is "dealer,clip". Clip 0 buys the dealer without unlocking a clip. Clips 1
		// and 9 unlock indices 0 and 8. "none" adds nothing.
		csLoginManager.SetDealerList("2,0|4,1|4,9|none");

		Assert.True(csMyInvenData.MYDEALER_INFO.GetDealerData(2).bPurchased);
		Assert.DoesNotContain(true, csMyInvenData.MYDEALER_INFO.GetDealerData(2).ArrChMovie_UnLock.ToArray());
		Assert.True((bool)csMyInvenData.MYDEALER_INFO.GetDealerData(4).ArrChMovie_UnLock[0]);
		Assert.True((bool)csMyInvenData.MYDEALER_INFO.GetDealerData(4).ArrChMovie_UnLock[8]);
		// Dealer 3 is absent from the list, so it stays unbought.
		Assert.False(csMyInvenData.MYDEALER_INFO.GetDealerData(3).bPurchased);
	}

	[Fact]
	public void NicknameSpecialCharactersAreFoundAnywhere()
	{
		csBtNickDuplication nick = Scenes.Make("bt_nickcheck", typeof(csBtNickDuplication)).GetComponent<csBtNickDuplication>();
		Assert.False(nick.HaveSpecialCharacters("Abc123"));
		Assert.False(nick.HaveSpecialCharacters("한글닉"));
		// A space, an underscore, a line break and a quote are each found, whether inside or at
		// the end of the name. Letters, digits and Hangul are not flagged.
		Assert.True(nick.HaveSpecialCharacters("ab c"));
		Assert.True(nick.HaveSpecialCharacters("abc_"));
		Assert.True(nick.HaveSpecialCharacters("a\nb"));
		Assert.True(nick.HaveSpecialCharacters("\"x\""));
	}
}
