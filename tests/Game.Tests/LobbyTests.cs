/*
 * Drives the lobby client against the test server, one xUnit fact per lobby feature. Each fact
 * builds the scene objects that the lobby components look up by path, clicks them by sending
 * OnClick, and waits with RunUntil for the server's replies. It then checks both the server's
 * member record, read under the lock on Server.State, and the client's static caches. Server chip
 * amounts are 1000 times the client's display count, so chip checks multiply or divide by 1000m.
 * Client state lives in statics that outlast a single test, so tests reset those values on entry,
 * and several restore them before returning.
 */
using UnityEngine;
using Xunit;

public class LobbyTests : ServerTest
{
	/// <summary>
	/// The member that OpenLobby logs in. Every later server-side read or write in these tests goes
	/// through this record under the lock on Server.State.
	/// </summary>
	GameServer.Member m_Member;

	// Logs in and loads the lobby: its dealer bundle on disk, the dealer image the start-up shows,
	// the sound manager; the review already written. Waits for the mail badge count.
	void OpenLobby()
	{
		m_Member = LogIn();
		// The server record is only touched under this lock, which is the same lock that every
		// other server access in this class takes.
		lock (Server.State)
			m_Member.ReviewState = 1;
		csLanguageMng.LoadFile();
		// Setting -1 marks the mail count as not yet received, so the wait at the end of OpenLobby
		// only passes once a real count (0 or more) has arrived.
		csMyInvenData.MAIL_COUNT = -1;
		csMyInvenData.VIP_LV = 0;
		// The member info request is answered asynchronously. RECV turns true when the reply is
		// in, and only then is RECV_VAL handed to SetMemberInfo to fill the client caches.
		csLoginManager.ReqServ_MemberInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);
		Assert.True(RunUntil(() => csWWWiki.RECV));
		csLoginManager.SetMemberInfo(csWWWiki.RECV_VAL);
		// Puts the dealer bundle on disk before the lobby scene loads, so the start-up finds it
		// instead of downloading.
		Bundle(Server, PATCHINFO_KIND.MAINMENU, "dealer_a", "linkapp");
		Scenes.Make("SEM", typeof(csSoundEffectMng));
		Application.LoadLevel("Scene_Lobby");
		// One frame lets the new scene finish loading before the dealer object is added to it.
		Frames(1);
		Scenes.Make("LobbyDealer", typeof(UISprite), typeof(csLobbyDealerImg));
		// Waits until the lobby's own mail request has filled MAIL_COUNT. Tests that assert on the
		// badge depend on this wait.
		Assert.True(RunUntil(() => csMyInvenData.MAIL_COUNT >= 0));
	}

	/// <summary>
	/// Reads the member's chips in server units, which are 1000 times the display count, under the
	/// state lock.
	/// </summary>
	decimal Chips()
	{
		lock (Server.State)
			return m_Member.GameChip;
	}

	/// <summary>
	/// Reads the member's rubies from the server record under the state lock.
	/// </summary>
	int Rubies()
	{
		lock (Server.State)
			return m_Member.Rubies;
	}

	// ---------------------------------------------------------------------------------------
	[Fact]
	public void MailBadgeListAndClaimGivesTheChips()
	{
		OpenLobby();
		// The logged-in member starts with exactly one mail, so the badge count is 1.
		Assert.Equal(1, csMyInvenData.MAIL_COUNT);

		GameObject btPost = Scenes.Make("bt_post", typeof(csBtPost));
		GameObject txtCnt = At(btPost, "bg_cnt/txt_cnt", typeof(UILabel));
		GameObject popup = Popup<csPopupPost>("Popup_Post");
		GameObject post = Scenes.Make("Post");
		At(post, "bg/Background", typeof(BoxCollider));
		Scenes.Make("post_empty");
		GameObject cam = Scenes.Make("Cam_Scroll_Post", typeof(Camera), typeof(UIDraggableCamera), typeof(UIViewportEx));
		// The viewport needs a source camera to render the scroll view, and here it is pointed at
		// the camera on the same object.
		cam.GetComponent<UIViewportEx>().sourceCamera = cam.GetComponent<Camera>();
		GameObject view = Scenes.Make("ViewUI_POST");
		Child(view, "Offset");
		view.AddComponent<csGroupPostItems>();
		GameObject gain = Scenes.Make("PopupGainItem", typeof(csPopupGainItemInfo));
		At(gain, "Group_Post_GainItem/bg/touch_bg");
		At(gain, "Group_Post_GainItem/bg/inner_bg/ico", typeof(UISprite));
		At(gain, "Group_Post_GainItem/bg/inner_bg/context2", typeof(UILabel));
		GameObject btOk = At(gain, "Group_Post_GainItem/bg/inner_bg/bt_ok", typeof(csBtOkGainItem));
		// Two frames let the badge button read MAIL_COUNT and write "+1" into its label.
		Frames(2);
		Assert.Equal("+1", txtCnt.GetComponent<UILabel>().text);

		decimal before = Chips();
		btPost.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.POST));
		Transform offset = view.transform.FindChild("Offset");
		// Waits up to 60 for the mail list reply to add its single item row under Offset.
		Assert.True(RunUntil(() => offset.childCount == 1, 60));
		Frames(2);
		GameObject item = offset.GetChild(0).gameObject;
		// The row text is the T_193 template filled with 5000 formatted as coins, which is the
		// chip amount the claim below pays.
		Assert.Equal(string.Format(csLanguageMng.GetText("T_193"), csNumericaDef.GetCoinsToText(5000)), Label(item, "info/txt_context2"));

		item.transform.FindChild("bt_reward").SendMessage("OnClick");
		GameObject context2 = gain.transform.FindChild("Group_Post_GainItem/bg/inner_bg/context2").gameObject;
		Assert.True(RunUntil(() => context2.activeInHierarchy));
		lock (Server.State)
			Assert.Empty(m_Member.Mails);
		// The claim adds 5000 display chips, which is 5,000,000 server units, while the client's
		// cache moves by 5000 from before/1000.
		Assert.Equal(before + 5000 * 1000m, Chips());
		Assert.Equal(before / 1000m + 5000, csMyInvenData.GAMECHIP_CNT);

		// OK reloads the list: the claimed mail is gone, the badge reads 0
		btOk.SendMessage("OnClick");
		// OK sends a fresh list request. The test waits for both the empty list and the updated
		// count before reading the label, because they arrive separately.
		Assert.True(RunUntil(() => offset.childCount == 0 && csMyInvenData.MAIL_COUNT == 0));
		Frames(1);
		Assert.Equal("0", txtCnt.GetComponent<UILabel>().text);
	}

	[Fact]
	public void RouletteSpinUsesTheFreeSpinAndGivesThePrize()
	{
		OpenLobby();
		GameObject btRoulette = Scenes.Make("bt_roulette", typeof(csBtRoulette));
		GameObject popup = Popup<csPopupRoulette>("Popup_Roulette");
		At(popup, "bg/circle/inner_circle");
		At(popup, "bg/circle/popwin_no_coin");
		At(popup, "bg/bt_close", typeof(csBtPopup));
		At(popup, "bg/arrow", typeof(csArrowRoulette));
		GameObject btStart = At(popup, "bg/circle/bt_start");
		At(btStart, "ico_reward", typeof(UISprite));
		At(btStart, "group_start_info/group_free");
		At(btStart, "group_start_info/group_ruby");
		foreach (System.Type t in new[] { typeof(UISprite), typeof(UIButton), typeof(csBtRoulletStart), typeof(csBtPopup) })
			btStart.AddComponent(t);
		Scenes.Make("5_Cam_Effect");
		Frames(1);

		// Zeroed first so the assert after opening proves that the popup fetched the free spin
		// count from the server.
		csMyInvenData.FreeRouletteCnt = 0;
		btRoulette.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.ROULETTE));
		Assert.Equal(1, csMyInvenData.FreeRouletteCnt);
		// With a free spin available, the start button shows the free group rather than the ruby
		// price.
		Assert.True(btStart.transform.FindChild("group_start_info/group_free").gameObject.activeSelf);

		// a spin the server refuses (no free spin or rubies left there) gives the close button back
		int rubiesAtStart = Rubies();
		// With both the spin count and the rubies at zero on the server, the next spin is refused.
		lock (Server.State)
		{
			m_Member.RouletteCount = 0;
			m_Member.Rubies = 0;
		}
		btStart.SendMessage("OnClick");
		csPopupRoulette roulette = popup.GetComponent<csPopupRoulette>();
		// After a refusal the popup leaves the spinning state and enables the start button again,
		// and the close button is shown again.
		Assert.True(RunUntil(() => !roulette.ROULETTE_START && btStart.GetComponent<csBtRoulletStart>().IsEnableStart));
		Assert.True(popup.transform.FindChild("bg/bt_close").gameObject.activeSelf);
		lock (Server.State)
		{
			// Restores one spin and the original rubies so the next press succeeds.
			m_Member.RouletteCount = 1;
			m_Member.Rubies = rubiesAtStart;
		}

		// A generator seeded with 7 gives the same first draw as the server's Rng seeded with 7
		// below, so slot predicts the server's prize slot from 1 to 7.
		int slot = new System.Random(7).Next(1, 8);
		decimal chips = Chips();
		int rubies = Rubies();
		lock (Server.State)
			Server.State.Rng = new System.Random(7);
		btStart.SendMessage("OnClick");
		GameObject icon = btStart.transform.FindChild("ico_reward").gameObject;
		// Waits up to 3000 for the wheel to stop and show the prize icon.
		Assert.True(RunUntil(() => icon.activeSelf, 3000));
		// Slots 1 to 6 map to icon 01 to 06, and slot 7 also uses icon 06. For example, slot 7
		// gives "roulette_icon06".
		Assert.Equal("roulette_icon0" + (slot == 7 ? 6 : slot), icon.GetComponent<UISprite>().spriteName);
		lock (Server.State)
			Assert.Equal(0, m_Member.RouletteCount);
		// Indexed by slot, so index 0 is never read. Slot 3, for example, adds 2 rubies and no
		// chips.
		decimal[] chipPrize = { 0, 1000, 0, 5000, 0, 0, 10000, 0 };
		int[] rubyPrize = { 0, 0, 2, 0, 0, 0, 0, 10 };
		Assert.Equal(chips + chipPrize[slot] * 1000m, Chips());
		Assert.Equal(rubies + rubyPrize[slot], Rubies());
		// The client's chip cache matches the server total divided by 1000 after the prize.
		Assert.Equal(Chips() / 1000m, csMyInvenData.GAMECHIP_CNT);

		// collecting, tapped twice: one collection, so the member info is read once; the wheel is
		// back and the free spin is gone, so the ruby price shows
		int infoReads = 0;
		// The log callback may run on another thread, so the count uses Interlocked. Only requests
		// to member_info.asp are counted.
		Server.Log = s => { if (s.ToLowerInvariant().Contains("/member_info.asp")) System.Threading.Interlocked.Increment(ref infoReads); };
		btStart.SendMessage("OnClick");
		btStart.SendMessage("OnClick");
		Assert.True(RunUntil(() => !icon.activeSelf && csWWWiki.RECV));
		// Two taps in a row still make exactly one member info request.
		Assert.Equal(1, infoReads);
		Assert.Equal(0, csMyInvenData.FreeRouletteCnt);
		Assert.True(btStart.transform.FindChild("group_start_info/group_ruby").gameObject.activeSelf);
	}

	[Fact]
	public void EnterRoomSendsTheRoomTypeShowsALineTipAndLoadsTheGame()
	{
		OpenLobby();
		csLineTipMng.LoadFile();
		GameObject btStart = Scenes.Make("bt_gamestart", typeof(UIButton), typeof(csBtGameStart));
		GameObject entry = Popup<csPopupEntryRoom>("Popup_EntryRoom");
		GameObject[] rooms = new GameObject[4];
		for (int n = 1; n <= 3; ++n)
		{
			rooms[n] = At(entry, "bg/room" + n + "/bt_enter" + n);
			Child(rooms[n], "txt", typeof(UILabel));
			rooms[n].AddComponent<UIButton>();
			rooms[n].AddComponent<csBtEntryRoom>();
		}
		GameObject cardOpen = Popup<csPopupCardOpen>("Popup_CardOpen");
		GameObject check2 = At(cardOpen, "bg/bt_checkbox2");
		Child(check2, "check");
		check2.AddComponent<csOpenCardCheckBox>();
		GameObject btOk = At(cardOpen, "bg/bt_ok", typeof(csBtPopup));
		GameObject tip = Popup<csPopupLineTip>("Popup_LineTip");
		GameObject tipLabel = At(tip, "bg/txt_tip", typeof(UILabel), typeof(csText_GameTip));
		Scenes.Make("0_Cam_Main", typeof(Camera));
		// The room is reset so the later assert proves that tapping room 2 set it to MIDDLE.
		csInGameManager.BACCARAT_ROOM = csFlagDef.en_BACCARATROOM.NONE;
		// Starts at AUTO so that ticking the second checkbox can be seen switching to SLIDE.
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.AUTO);
		Frames(1);
		// A member with chips sees the normal start sprite. An empty balance shows btn_start02, as
		// the charge test shows.
		Assert.Equal("btn_start", btStart.GetComponent<UIButton>().normalSprite);

		// 10,000,000 chips: the middle room
		btStart.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_LOBBY_POPUP_KIND.ENTRY_ROOM, csPopupMng_Lobby.POPUP_KIND);
		Frames(1);
		rooms[2].SendMessage("OnClick");
		// The card open popup follows the room tap once the server has answered, so the wait
		// allows up to 30.
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.CARD_OPEN, 30));
		Assert.Equal(csFlagDef.en_BACCARATROOM.MIDDLE, csInGameManager.BACCARAT_ROOM);
		check2.SendMessage("OnClick");
		Frames(1);
		Assert.Equal(csFlagDef.en_OPT_CARD_OPEN.SLIDE, csOption.CARD_OPEN_TYPE_ME);
		Assert.True(check2.transform.FindChild("check").gameObject.activeSelf);

		btOk.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.LINETIP));
		lock (Server.State)
			Assert.Equal("MB", m_Member.RoomType);
		Assert.StartsWith("TIP : ", tipLabel.GetComponent<UILabel>().text);
		// The label is "TIP : " (6 characters) followed by the tip text, whose key is "T_" plus
		// the index csText_GameTip picked.
		Assert.Equal(csLineTipMng.GetText("T_" + csText_GameTip.TIP_IDX), tipLabel.GetComponent<UILabel>().text.Substring(6));
		// The line tip precedes the game scene, which loads within 60, and the scene's InGameMng
		// object then exists.
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_InGame", 60));
		Assert.NotNull(GameObject.Find("InGameMng"));
	}

	[Fact]
	public void FreeChargeAndInsurancePayoutRefillTheChips()
	{
		// A member created with no chips makes the start button open the charge popup instead of
		// the room list.
		lock (Server.State)
			Server.State.StartChips = 0;
		OpenLobby();
		GameObject btStart = Scenes.Make("bt_gamestart", typeof(UIButton), typeof(csBtGameStart));
		GameObject popup = Popup<csPopupCoinCharge>("Popup_CoinCharge");
		GameObject btFree = At(popup, "bg/bt_free", typeof(UIButton), typeof(csBtFreeCharge), typeof(csBtPopup));
		GameObject btIns = At(popup, "bg/bt_coin10", typeof(UIButton), typeof(csBtInsuranceCharge), typeof(csBtPopup));
		Frames(1);
		Assert.Equal("btn_start02", btStart.GetComponent<UIButton>().normalSprite);

		// no chips: the start button opens the charge popup; a free charge gives 1,000 chips
		btStart.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_LOBBY_POPUP_KIND.COIN_CHARGE, csPopupMng_Lobby.POPUP_KIND);
		Frames(1);
		// Both charge buttons are enabled while a free charge and an insurance balance remain.
		Assert.True(btFree.GetComponent<UIButton>().isEnabled);
		Assert.True(btIns.GetComponent<UIButton>().isEnabled);
		btFree.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NONE));
		lock (Server.State)
		{
			Assert.Equal(2, m_Member.FreeCharge);
			// The free charge gave 1000 display chips, which is 1,000,000 server units, and the
			// server's free charge counter now reads 2.
			Assert.Equal(1000 * 1000m, m_Member.GameChip);
		}
		Assert.Equal(2, csMyInvenData.FreeChargeCnt);
		Assert.Equal(1000m, csMyInvenData.GAMECHIP_CNT);
		Frames(1);
		// With chips again, the start button returns to its normal sprite on the next frame.
		Assert.Equal("btn_start", btStart.GetComponent<UIButton>().normalSprite);

		// the insurance payout: 50 rubies for the insurance money
		FindObjectOfType<csPopupMng_Lobby>().ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.COIN_CHARGE, btStart);
		btIns.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NONE));
		lock (Server.State)
		{
			Assert.Equal(0m, m_Member.InsMoney);
			Assert.Equal(50, m_Member.Rubies);
			// The payout empties InsMoney, sets the rubies to 50 and raises the chips from 1000 to
			// 2000 display chips.
			Assert.Equal(2000 * 1000m, m_Member.GameChip);
		}
		Assert.Equal(0m, csMyInvenData.INSURANCE_CNT);
		Assert.Equal(50, csMyInvenData.RubyNowCnt);

		// nothing insured any more: the payout button is off
		FindObjectOfType<csPopupMng_Lobby>().ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.COIN_CHARGE, btStart);
		Frames(1);
		// With InsMoney at 0, the reopened popup disables the payout button.
		Assert.False(btIns.GetComponent<UIButton>().isEnabled);
	}

	// The free ruby popup with its offerwall buttons and the video popup inside it.
	static GameObject FreeRubyPopup()
	{
		// Registers the popup under its name. Every offerwall button and the video popup's close
		// button only get csBtPopup, and OK gets its own handler.
		GameObject popup = Popup<csPopupFreeRubyCharge>("Popup_FreeRubyCharge");
		foreach (string bt in new[] { "bt_close", "bt_tnk", "bt_igaw", "bt_nas", "bt_tapjoy", "bt_unityads" })
			At(popup, "bg/" + bt, typeof(csBtPopup));
		GameObject ads = At(popup, "inner_popup_unityads");
		Child(ads, "bg");
		At(ads, "bg/bt_close", typeof(csBtPopup));
		At(ads, "bg/bt_ok", typeof(UIButton), typeof(csBtUnityAdsOK));
		At(ads, "bg/inner_popup/txt_msg", typeof(UILabel), typeof(csTxtUnityAdsInnerPopupMSG));
		ads.AddComponent<csPopupUnityAds>();
		return popup;
	}

	[Fact]
	public void FreeRubyOfferwallsOpenThroughTheirPlugins()
	{
		// Set before login so that the publish state query made while opening the lobby returns 2.
		// The final line of the test puts it back to 0.
		TnkAd.Plugin.PublishState = 2;
		OpenLobby();
		Assert.Equal(2, MyTnkHandler.PubState);
		Assert.Contains("TnkAd.Plugin.queryPublishState(rubyhandler)", PluginCalls.Log);
		GameObject btFreeRuby = Scenes.Make("bt_freeruby", typeof(csBtFreeRuby));
		GameObject popup = FreeRubyPopup();
		Frames(1);
		// Clears the calls logged during login so that the asserts below only see the button taps.
		PluginCalls.Log.Clear();
		Device.Calls.Clear();

		btFreeRuby.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_LOBBY_POPUP_KIND.FREE_RUBY_CHARGE, csPopupMng_Lobby.POPUP_KIND);
		foreach (string bt in new[] { "bt_tnk", "bt_igaw", "bt_nas", "bt_tapjoy" })
			Click(popup, "bg/" + bt);
		// The first offerwall call passes both server root settings and the member's id to the
		// device.
		Assert.Contains(Device.Calls, c => c.StartsWith("com.brasalin.common.activity.BrasalinOfferWall.openOfferwall(" + csFlagDef.CENTER_SERV_ROOT_URL + ", " + csFlagDef.CENTER_SERV_ROOT_URL_EXTENSION + ", " + m_Member.EmailId + ", "));
		Assert.Contains("IgaworksUnityPluginAOS.Adpopcorn.openOfferwall", PluginCalls.Log);
		// This offerwall receives the member's id encrypted with KEY_AES256 rather than in plain
		// text.
		Assert.Contains("Nas.Plugin.open(" + csMyInvenData.EncryptString_AES256(m_Member.EmailId, csFlagDef.KEY_AES256, false) + ")", PluginCalls.Log);
		Assert.Contains("Tapjoy.ShowOffers", PluginCalls.Log);

		// an offerwall reward arrives as mail: closing reads the mail count again
		lock (Server.State)
			Server.State.AddMail(m_Member, 3, 2, 10, 7);
		Click(popup, "bg/bt_close");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NONE));
		// The lobby's one mail plus the added one gives a count of 2, which is read again when the
		// popup closes.
		Assert.Equal(2, csMyInvenData.MAIL_COUNT);
		TnkAd.Plugin.PublishState = 0;
	}

	[Fact]
	public void RewardedVideoGivesTheRewardAndStartsTheCooldown()
	{
		OpenLobby();
		// The ads library is initialized so that Show can be called when OK is pressed.
		UnityEngine.Advertisements.Advertisement.Initialize(csFlagDef.UNITYAD_ID, false);
		// A last show time of MinValue puts the cooldown far in the past, so OK starts enabled.
		csPopupUnityAds.m_dtLastShowTime = System.DateTime.MinValue;
		GameObject btFreeRuby = Scenes.Make("bt_freeruby", typeof(csBtFreeRuby));
		GameObject popup = FreeRubyPopup();
		Frames(1);
		decimal chips = Chips();

		btFreeRuby.SendMessage("OnClick");
		Click(popup, "bg/bt_unityads");
		GameObject ads = popup.transform.FindChild("inner_popup_unityads").gameObject;
		GameObject btOk = ads.transform.FindChild("bg/bt_ok").gameObject;
		Frames(1);
		Assert.True(btOk.GetComponent<UIButton>().isEnabled);
		btOk.SendMessage("OnClick");
		GameObject msg = ads.transform.FindChild("bg/inner_popup/txt_msg").gameObject;
		Assert.True(RunUntil(() => msg.activeInHierarchy && msg.GetComponent<UILabel>().text.Length > 0));
		// After the video the message label shows the T_373 text.
		Assert.Equal(csLanguageMng.GetText("T_373"), msg.GetComponent<UILabel>().text);
		Assert.Contains("Show ", UnityEngine.Advertisements.Advertisement.Calls);
		lock (Server.State)
			Assert.Equal(4, m_Member.MovieCount);
		// The server's MovieCount reads 4 after the view, and the reward adds 500 display chips.
		// The client's MovieNowCnt matches 4.
		Assert.Equal(chips + 500 * 1000m, Chips());
		Assert.Equal(4, csMyInvenData.MovieNowCnt);
		Assert.Equal(Chips() / 1000m, csMyInvenData.GAMECHIP_CNT);
		// the cooldown holds the button off
		Frames(2);
		// Two frames later the cooldown started by this show keeps OK disabled.
		Assert.False(btOk.GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void RewardedVideoButtonIsOffWithNoViewsLeft()
	{
		OpenLobby();
		// With no views left on the client, OK is disabled even without a cooldown.
		csMyInvenData.MovieNowCnt = 0;
		GameObject btFreeRuby = Scenes.Make("bt_freeruby", typeof(csBtFreeRuby));
		GameObject popup = FreeRubyPopup();
		Frames(1);

		btFreeRuby.SendMessage("OnClick");
		Click(popup, "bg/bt_unityads");
		Frames(1);
		Assert.False(popup.transform.FindChild("inner_popup_unityads/bg/bt_ok").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void FriendInviteSharesTheReferrerLink()
	{
		// An installed app list is set before csDeviceInfo starts so that the popup reports the
		// messenger as installed. It is cleared again at the end.
		Device.InstalledApps = "com.kakao.talk";
		Scenes.Make("DeviceInfo", typeof(csDeviceInfo));
		OpenLobby();
		GameObject btInvite = Scenes.Make("bt_invite", typeof(csBtFriInvite));
		GameObject popup = Popup<csPopupFriInvite>("Popup_FriInvite");
		foreach (string bt in new[] { "bt_katalk", "bt_share" })
			At(popup, "bg/" + bt, typeof(csBtPopup));
		Frames(1);
		Device.Calls.Clear();

		btInvite.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.FRI_INVITE));
		Assert.True(csPopupFriInvite.m_bIsInstallKakao);
		// The invite link is the server base URL plus "invite/Player1/", and each share channel
		// appends its own suffix.
		string link = Server.State.BaseUrl + "invite/Player1/";

		Click(popup, "bg/bt_share");
		Assert.True(RunUntil(() => Device.Calls.Exists(c => c.Contains("startActivity"))));
		// The shared text is T_180, then " @link ", then the link with the suffix "share".
		string msg = csLanguageMng.GetText("T_180") + " @link " + link + "share";
		Assert.Contains("android.content.Intent.putExtra(EXTRA_TEXT, " + msg + ")", Device.Calls);
		Assert.Contains("android.content.Intent.setAction(ACTION_SEND)", Device.Calls);
		Assert.Contains(Device.Calls, c => c.EndsWith(".startActivity(android.content.Intent)"));

		Frames(1);
		Click(popup, "bg/bt_katalk");
		Assert.True(RunUntil(() => Device.Calls.Exists(c => c.Contains("SendUrlLink_U"))));
		// The messenger button sends the same T_180 text and link, but with its own suffix instead
		// of "share".
		Assert.Contains(Device.Calls, c => c.Contains(".SendUrlLink_U(" + csLanguageMng.GetText("T_180") + " @link " + link + "kakao, "));
		Device.InstalledApps = string.Empty;
	}

	// The rank popup ("Rank") with both tables, their views and scroll cameras.
	internal static GameObject RankPopup()
	{
		GameObject popup = Popup<csPopupRank>("Rank");
		foreach (string bt in new[] { "bt_close", "bt_Season", "bt_FameHall", "bt_RankReward" })
			At(popup, "bg/" + bt, typeof(csBtPopup));
		foreach (string kind in new[] { "Best", "OnePlay" })
		{
			foreach (string txt in new[] { "txt_rank", "txt_nick", "txt_score" })
				At(popup, "bg/Group_" + kind + "/MyInfo/pf_Item/Info/" + txt, typeof(UILabel));
			// The my-info row component goes on pf_Item after its three labels exist, because it
			// finds them by path.
			popup.transform.FindChild("bg/Group_" + kind + "/MyInfo/pf_Item").gameObject.AddComponent<csRankItem_MyInfo>();
			At(popup, "bg/Group_" + kind + "/Total/Background", typeof(BoxCollider));
			GameObject cam = Scenes.Make("Cam_Scroll_Rank_" + kind, typeof(Camera), typeof(UIDraggableCamera), typeof(UIViewportEx));
			cam.GetComponent<UIViewportEx>().sourceCamera = cam.GetComponent<Camera>();
			GameObject items = At(Scenes.Make("ViewUI_RANK_" + kind.ToUpperInvariant()), "Group_Items");
			Child(items, "Offset");
			// Each table gets its own item group component, chosen by kind.
			items.AddComponent(kind == "Best" ? typeof(csGroupRankItems_Best) : typeof(csGroupRankItems_OnePlay));
		}
		return popup;
	}

	[Fact]
	public void RankingShowsSeasonPagesRewardsAndHallOfFame()
	{
		// The rank kind and both item lists are static, so they are reset to keep an earlier
		// test's rows out of this one.
		csPopupRank.RANK_KIND = csFlagDef.enRANK_KIND.NONE;
		csGroupRankItems_Best.ClearAndAdd(new System.Collections.ArrayList(), default(csRankItem.st_Rank_Info));
		csGroupRankItems_OnePlay.ClearAndAdd(new System.Collections.ArrayList(), default(csRankItem.st_Rank_Info));
		OpenLobby();
		lock (Server.State)
		{
			m_Member.RankChip = 5500 * 1000m;
			m_Member.MaxWin = 750 * 1000m;
			// Thirteen other members get 1000 to 13000 display chips in total and 100 to 1300 for
			// the best single win.
			for (int i = 1; i <= 13; ++i)
			{
				GameServer.Member o = Server.State.AddMember("other" + i + "@example.com", "Other" + i, "d" + i);
				o.RankChip = i * 1000 * 1000m;
				o.MaxWin = i * 100 * 1000m;
			}
		}
		GameObject btRank = Scenes.Make("bt_rank", typeof(csBtRank));
		GameObject popup = RankPopup();
		GameObject reward = Popup<csPopupRankReward>("Popup_RankReward");
		At(reward, "bg/bt_best", typeof(UIButton));
		At(reward, "bg/bt_oneplay", typeof(UIButton));
		At(reward, "bg/Group_Best");
		At(reward, "bg/Group_OnePlay");
		Scenes.Make("ViewUI_RANK_BEST_REWARD");
		Scenes.Make("ViewUI_RANK_ONEPLAY_REWARD");
		Frames(1);

		// season: the totals rank me 9th of 14 (5,500 chips), the best single wins 7th
		btRank.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.RANK));
		Frames(1);
		Transform best = GameObject.Find("ViewUI_RANK_BEST").transform.FindChild("Group_Items/Offset");
		Transform onePlay = GameObject.Find("ViewUI_RANK_ONEPLAY").transform.FindChild("Group_Items/Offset");
		// The first page shows 10 rows plus the more button, which makes 11 children.
		Assert.Equal(11, best.childCount);
		Assert.Equal(11, onePlay.childCount);
		Assert.Equal("Other13", Label(best.FindChild("1").gameObject, "Info/txt_nick"));
		Assert.Equal(csNumericaDef.GetCoinsToText(13000), Label(best.FindChild("1").gameObject, "Info/txt_score"));
		// Eight others have more than 5500, so the member ranks 9th of 14. The text inside the
		// brackets is as the client formats it.
		Assert.Equal("9\n(65%)", Label(popup, "bg/Group_Best/MyInfo/pf_Item/Info/txt_rank"));
		Assert.Equal("Player1", Label(popup, "bg/Group_Best/MyInfo/pf_Item/Info/txt_nick"));
		// Six others have a best single win above 750, so the member ranks 7th, and 7 of 14 is
		// 50%.
		Assert.Equal("7\n(50%)", Label(popup, "bg/Group_OnePlay/MyInfo/pf_Item/Info/txt_rank"));
		Assert.True(GameObject.Find("bt_RankReward") != null);

		// more: page 2 adds the last four rows below the first ten
		best.FindChild("btmore_best/bt_more").SendMessage("OnClick");
		Assert.True(RunUntil(() => best.childCount == 15));
		Assert.Equal(2, csGroupRankItems_Best.PAGE);
		// All 14 rows now sit above the more button, which moves down 71 per row, so its y is -71
		// * 14.
		Assert.Equal(-71f * 14, best.FindChild("btmore_best").localPosition.y);
		Frames(1);
		Assert.Equal("14", Label(best.FindChild("14").gameObject, "Info/txt_rank"));

		// one-play more, the popup closed before the reply: once it is open again, more pages in
		onePlay.FindChild("btmore_oneplay/bt_more").SendMessage("OnClick");
		Click(popup, "bg/bt_close");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NONE));
		btRank.SendMessage("OnClick");
		// The popup reopens with a fresh first page of 11 children, and a second page can still be
		// loaded.
		Assert.True(RunUntil(() => onePlay.childCount == 11));
		onePlay.FindChild("btmore_oneplay/bt_more").SendMessage("OnClick");
		Assert.True(RunUntil(() => onePlay.childCount == 15));

		// the reward popup opens over the ranking on its best tab, also after closing on the one-play tab
		Click(popup, "bg/bt_RankReward");
		Assert.True(reward.GetComponent<csPopupRankReward>().IsOpen);
		reward.GetComponent<csPopupRankReward>().ClickButton("bt_oneplay");
		reward.GetComponent<csPopupRankReward>().ClickButton("bt_close");
		Click(popup, "bg/bt_RankReward");
		// However it was left, the reward popup opens on the best tab, with that tab's button
		// disabled and the other enabled.
		Assert.True(reward.transform.FindChild("bg/Group_Best").gameObject.activeSelf);
		Assert.False(reward.transform.FindChild("bg/bt_best").GetComponent<UIButton>().isEnabled);
		Assert.True(reward.transform.FindChild("bg/bt_oneplay").GetComponent<UIButton>().isEnabled);
		reward.GetComponent<csPopupRankReward>().ClickButton("bt_close");

		// hall of fame: no period, no reward button
		Click(popup, "bg/bt_FameHall");
		GameObject btReward = popup.transform.FindChild("bg/bt_RankReward").gameObject;
		Assert.True(RunUntil(() => !btReward.activeSelf));
		Assert.Equal(csFlagDef.enRANK_KIND.FAMEHALL, csPopupRank.RANK_KIND);
		// In the hall of fame the rank labels show the bare rank without the percentage line.
		Assert.Equal("9", Label(popup, "bg/Group_Best/MyInfo/pf_Item/Info/txt_rank"));
		Assert.Equal("7", Label(popup, "bg/Group_OnePlay/MyInfo/pf_Item/Info/txt_rank"));
		// Switching tables reloads the first page, so best is back to 11 children.
		Assert.Equal(11, best.childCount);

		// a tab closed before its reply: once the popup is open again, the tabs still load
		Click(popup, "bg/bt_Season");
		Click(popup, "bg/bt_close");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NONE));
		btRank.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.RANK));
		Click(popup, "bg/bt_FameHall");
		// A switch whose reply arrived after the popup closed does not stop the reopened popup
		// from switching tables.
		Assert.True(RunUntil(() => !btReward.activeSelf));
	}

	[Fact]
	public void EachChipBalanceOpensExactlyOneRoomAndVipSixOpensAll()
	{
		csLanguageMng.LoadFile();
		GameObject entry = Scenes.Make("Popup_EntryRoom");
		GameObject[] rooms = new GameObject[4];
		for (int n = 1; n <= 3; ++n)
		{
			rooms[n] = At(entry, "room" + n + "/bt_enter" + n);
			Child(rooms[n], "txt", typeof(UILabel));
			rooms[n].AddComponent<UIButton>();
			rooms[n].AddComponent<csBtEntryRoom>();
		}
		GameObject btStart = Scenes.Make("bt_gamestart", typeof(UIButton), typeof(csBtGameStart));
		Frames(1);

		// balance in display chips -> the one open room (0: none); the start button asks for a charge under 1
		csMyInvenData.VIP_LV = 0;
		// The bounds sit on either side of 1000 and 50000 display chips. For example, 999.999
		// opens only room 1 and 1000 opens only room 2.
		decimal[] chips = { 0.5m, 999.999m, 1000m, 49999.999m, 50000m };
		int[] open = { 1, 1, 2, 2, 3 };
		for (int k = 0; k < chips.Length; ++k)
		{
			csMyInvenData.GAMECHIP_CNT = chips[k];
			// Toggling the popup off and on makes the room buttons read the new balance again.
			entry.SetActive(false);
			entry.SetActive(true);
			for (int n = 1; n <= 3; ++n)
			{
				Assert.Equal(n == open[k], rooms[n].GetComponent<UIButton>().isEnabled);
				// The open room's label shows T_53 and the locked ones show T_54.
				Assert.Equal(csLanguageMng.GetText(n == open[k] ? "T_53" : "T_54"), Label(rooms[n], "txt"));
			}
			Frames(1);
			// The start sprite changes only below 1 display chip, as with 0.5.
			Assert.Equal(chips[k] < 1 ? "btn_start02" : "btn_start", btStart.GetComponent<UIButton>().normalSprite);
		}

		// VIP 6 enters every room with any chips, but not with none
		csMyInvenData.VIP_LV = 6;
		csMyInvenData.GAMECHIP_CNT = 0.5m;
		entry.SetActive(false);
		entry.SetActive(true);
		for (int n = 1; n <= 3; ++n)
			Assert.True(rooms[n].GetComponent<UIButton>().isEnabled);
		csMyInvenData.GAMECHIP_CNT = 0m;
		entry.SetActive(false);
		entry.SetActive(true);
		// At VIP 6 with no chips, only room 1 stays enabled.
		Assert.True(rooms[1].GetComponent<UIButton>().isEnabled);
		Assert.False(rooms[2].GetComponent<UIButton>().isEnabled);
		// VIP_LV is static, so it is put back to 0 for later tests.
		csMyInvenData.VIP_LV = 0;
	}

	/// <summary>
	/// Without a System import, Object here is Unity's, so the lookup searches the loaded scene for
	/// the first component of type T.
	/// </summary>
	static T FindObjectOfType<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}
}
