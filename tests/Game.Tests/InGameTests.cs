/*
 * Plays the in-game scene against the test server. LoadInGame logs in, gives the member the chip
 * count times 1000, resets the shared statics and loads the deal table and bundles. It waits for
 * the sound packs, loads Scene_InGame, then builds by name every object the managers, dealer and
 * buttons look up, ending with NGUI's root scale. WaitForBetting waits until the bet buttons have
 * slid in and no popup is open. Most facts queue a forced deal, press a side, click chips and OK,
 * then check cards, scores, payout and both balances; others drive the lobby, history, popups,
 * news and sounds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The in-game scene (Scene_InGame): the named objects csInGameManager, csDealer and the buttons look up.
public abstract class InGameTest : ServerTest
{
	/// <summary>
	/// The logged-in member; its balance, bets and wins are read inside lock (Server.State).
	/// </summary>
	protected GameServer.Member Me;
	/// <summary>
	/// UI_ROOT from the loaded scene, the parent of most of the objects built here.
	/// </summary>
	protected GameObject UiRoot;

	// r_data lines loaded as the patch scene does (an index already loaded stays).
	// the deal table as the patch scene loads it from the server's r_data (a new app starts with it empty)
	protected void LoadRData()
	{
		((System.Collections.Hashtable)typeof(csGameResultDataFile).GetField("m_htData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
		foreach (GameServer.Deal d in Server.State.Deals)
			csGameResultDataFile.AddData(d.Line);
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	static GameObject Card(GameObject group, string name, Type side)
	{
		// Each card sprite gets a Cover child, and side is the card component of the player's or
		// the banker's row.
		GameObject card = Child(group, name, typeof(UISprite), side);
		Child(card, "Cover", typeof(UISprite));
		return card;
	}

	/// <summary>
	/// Unlike the generic popup helper, this one takes a parent and any number of components, and
	/// adds only the bg child.
	/// </summary>
	protected static GameObject Popup(GameObject parent, string name, params Type[] types)
	{
		GameObject p = Child(parent, name, types);
		Child(p, "bg");
		return p;
	}

	// Loads the scene with the chosen room and builds its named objects.
	protected void LoadInGame(csFlagDef.en_BACCARATROOM room, decimal chips = 10000)
	{
		// The server keeps balances 1000 times the client's, so 10000 chips are 10000000 on the
		// server.
		Me = LogIn();
		lock (Server.State)
			Me.GameChip = chips * 1000m;
		csMyInvenData.GAMECHIP_CNT = chips;
		// Room, history, fever, sound and open options are all static, so each load sets them
		// again.
		csInGameManager.BACCARAT_ROOM = room;
		csHistoryData.Clear();
		csFeverData.Reset();
		csOption.EFFECT_SOUND = true;
		csOption.BG_SOUND = true;
		csOption.DEALER_MENT = csFlagDef.en_OPT_DEALER_MENT.TYPE1;
		// Dealer 1 is selected so the dealer_a bundle below matches it.
		csMyInvenData.MYDEALER_INFO.SelectedDealer(1);
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.AUTO);
		csOption.SetCardOpenType_Other(csFlagDef.en_OPT_CARD_OPEN.AUTO);
		csLanguageMng.LoadFile();
		// a request another test left in flight holds csWWWiki.REQ (the news ticker waits on it)
		typeof(csWWWiki).GetField("m_bReq", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		// The deal table is loaded before the scene, which reads it during play.
		LoadRData();
		// The dealer voice pack is named from DEALER_MENT, so it follows the TYPE1 option set
		// above.
		Bundle(Server, PATCHINFO_KIND.INGAME, "dealer_a", "card", "snd_effect", "snd_bgm", csFlagDef.GetName_SND_MENT((int)csOption.DEALER_MENT));

		// SEM and BGM as the patch scene leaves them; the line-tip popup is up before the manager's Start shows it
		GameObject sem = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sounds/Prefabs/SEM"));
		GameObject bgm = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sounds/Prefabs/BGM"));
		// Both sound managers must report their packs loaded within 100 frames, before the scene
		// load.
		Assert.True(RunUntil(() => sem.GetComponent<csSoundEffectMng>().IS_AB_LOADED && bgm.GetComponent<csBGM>().IS_AB_LOADED, 100));
		// DontDestroyOnLoad keeps the line-tip popup alive through LoadScene.
		UnityEngine.Object.DontDestroyOnLoad(Popup(null, "Popup_LineTip", typeof(csPopupLineTip)));
		Host.LoadScene("Scene_InGame");
		// One frame after the load UI_ROOT exists, and everything below is built under it or at
		// the root.
		Frames(1);
		UiRoot = Find("UI_ROOT");

		// A null parent leaves these at the scene root, where lookups by name find them.
		Child(null, "0_Cam_Main", typeof(Camera));
		Child(null, "6_Cam_Effect");
		Child(null, "ch_dealer");

		GameObject pCards = Child(UiRoot, "P_Cards");
		GameObject bCards = Child(UiRoot, "B_Cards");
		// Makes P_Card_1..3 and B_Card_1..3, the names the forced-deal facts read sprites from.
		for (int i = 1; i <= 3; ++i)
		{
			Card(pCards, "P_Card_" + i, typeof(csCard_Player));
			Card(bCards, "B_Card_" + i, typeof(csCard_Banker));
		}
		Child(UiRoot, "H_Card", typeof(UISprite), typeof(csHiddenCard));
		// The hidden card and its cover sit under UI_ROOT; the slide fact reads the cover's alpha,
		// collider and position.
		Child(UiRoot, "H_Card_Cover", typeof(UISprite), typeof(BoxCollider2D), typeof(csHiddenCard_Cover));

		GameObject score = Child(UiRoot, "Group_Score");
		Child(score, "P_Score", typeof(UILabel));
		Child(score, "B_Score", typeof(UILabel));

		GameObject result = Child(UiRoot, "Result_Effects", typeof(csResultText));
		foreach (string n in new[] { "player", "banker", "tie", "win", "lose" })
			Child(result, n, typeof(UISprite));

		GameObject history = Child(UiRoot, "HistoryMng", typeof(csMiniHistoryManager));
		// Six history slots, h0 to h5, filled in order of results.
		for (int i = 0; i < 6; ++i)
			Child(history, "h" + i, typeof(UISprite));

		GameObject tieMg = Child(UiRoot, "Group_TieMG");
		foreach (string n in new[] { "bg", "tie_gauge", "gain_chips" })
			Child(tieMg, n);
		// The tie mini game's parts sit under Group_TieMG, with its manager at the root.
		Child(tieMg, "boxes", typeof(csMGBoxMng));
		Child(tieMg, "photo", typeof(csMGPhoto));
		Child(tieMg, "give_chip_ment", typeof(csMGGiveChipPopup));
		Child(null, "TieMGMng", typeof(csTieMiniGame));

		GameObject chips_ = Child(UiRoot, "Group_Batting_Chips_Bts");
		GameObject chipRow = Child(chips_, "Chips");
		// The chip row starts 800 to the left and the state row 800 to the right; WaitForBetting
		// waits for Chips to reach x 0.
		chipRow.transform.localPosition = new Vector3(-800, 0, 0);
		for (int i = 1; i <= 5; ++i)
			Child(chipRow, "bt_chip_" + i, typeof(UIButton), typeof(csBtChip));
		GameObject state = Child(UiRoot, "Group_Batting_State_Bts");
		GameObject stateRow = Child(state, "State");
		stateRow.transform.localPosition = new Vector3(800, 0, 0);
		Child(stateRow, "bt_ok", typeof(UIButton), typeof(csBtBatOK));
		Child(stateRow, "bt_cancel", typeof(UIButton), typeof(csBtBatCancel));
		Child(stateRow, "bt_rebat", typeof(UIButton), typeof(csBtRebat));
		GameObject system = Child(UiRoot, "Group_System_Bts");
		// The three choice buttons go straight under UI_ROOT, not under Group_System_Bts.
		foreach (string n in new[] { "bt_player", "bt_banker", "bt_tie" })
			Child(UiRoot, n, typeof(UISprite), typeof(csBtBatChoice));

		Child(system, "bt_lobby", typeof(csBtGoBackLobby));
		Child(system, "bt_history_clear", typeof(csBtHistroyClear));
		Child(system, "bt_buff", typeof(csBtBuff));
		Child(system, "bt_insurance", typeof(csBtInsurance_Intro));
		Child(system, "bt_rankp", typeof(csBtRankP_Intro));
		GameObject goLobby = Popup(UiRoot, "Popup_GoLobby", typeof(csPopupGoLobby));
		Child(goLobby, "touch_bg");
		// Each popup's buttons go under its bg child, where the facts click them by path.
		Child(goLobby.transform.Find("bg").gameObject, "bt_ok", typeof(csBtPopup));
		Child(Popup(UiRoot, "Popup_Buff", typeof(csPopupBuff)).transform.Find("bg").gameObject, "bt_close", typeof(csBtPopup));
		Child(Popup(UiRoot, "Popup_Insurance", typeof(csPopupInsurance)).transform.Find("bg").gameObject, "bt_close", typeof(csBtPopup));
		Child(Popup(UiRoot, "Popup_RankP", typeof(csPopupRankP)).transform.Find("bg").gameObject, "bt_close", typeof(csBtPopup));

		GameObject news = Child(UiRoot, "BroadNews", typeof(csBroadNews));
		// The ticker text sits at BroadNews/bg/txt_news.
		Child(Child(news, "bg"), "txt_news", typeof(UILabel));

		// NGUI's root scale (2 / screen height), set once its children are in: the bet buttons slide 5 world units a second
		UiRoot.transform.localScale = new Vector3(2f / 640, 2f / 640, 2f / 640);
	}

	// Frames until the bet buttons have slid in.
	protected void WaitForBetting()
	{
		// InGameMng comes from the loaded scene; it is not built here.
		csInGameManager mng = Find("InGameMng").GetComponent<csInGameManager>();
		// Waits for packs loaded, bt_ok active, Chips at x 0, ENABLE_BAT false and no popup; on
		// timeout the message prints each value, plus the news request flag.
		Assert.True(RunUntil(() => mng.AB_LOADED && Find("bt_ok") != null && Find("bt_ok").activeInHierarchy
			&& Find("Chips").transform.localPosition.x == 0 && !mng.ENABLE_BAT && csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NONE, 3000),
			"loaded " + mng.AB_LOADED + " ok " + (Find("bt_ok") != null) + " x " + Find("Chips").transform.localPosition.x + " enable " + mng.ENABLE_BAT + " popup " + csPopupMng_InGame.POPUP_KIND + " news " + Find("BroadNews").GetComponent<csBroadNews>().m_bInitReq);
	}

	protected void Press(string name)
	{
		// OnPress(true) is the touch down that picks a side.
		Find(name).SendMessage("OnPress", true);
	}

	protected void Click(string name)
	{
		Find(name).SendMessage("OnClick");
	}

	/// <summary>
	/// Looked up on each read; holds the bet amounts, choices and win for the round.
	/// </summary>
	protected csPlayer Player { get { return Find("GamePlayer").GetComponent<csPlayer>(); } }
}

public class InGameTests : InGameTest
{
	[Fact]
	public void BetOnBankerAndTiePlaysTheForcedDealAndPaysIt()
	{
		// In the middle room chip_1, chip_2 and chip_3 are 50, 100 and 500.
		LoadInGame(csFlagDef.en_BACCARATROOM.MIDDLE);
		WaitForBetting();
		// deal 4463: player 4,9 (3) draws 1 -> 4; banker 7,J -> 7 stands; B
		lock (Server.State)
			Server.State.ForcedDeals.Enqueue(4463);

		// no side yet: the chips are off and a chip click bets nothing
		Frames(2);
		// With no side chosen the chip is disabled, and the click adds nothing to the player bet.
		Assert.False(Find("bt_chip_1").GetComponent<UIButton>().isEnabled);
		Click("bt_chip_1");
		Assert.Equal(0m, Player.BATCOIN_PB);

		Press("bt_player");
		Click("bt_chip_3");		// 500 in the middle room
		// After the switch to banker the next chip makes 500 + 100 = 600 on the banker.
		Press("bt_banker");		// the player/banker chips go over to the banker
		Click("bt_chip_2");		// 100
		Press("bt_tie");
		Click("bt_chip_1");		// 50
		Frames(2);
		// The tie button's sprite marks tie as selected.
		Assert.Equal("Baccarat_GameUI_SelectT", Find("bt_tie").GetComponent<UISprite>().spriteName);
		Assert.True(Find("bt_ok").GetComponent<UIButton>().isEnabled);
		Click("bt_ok");
		// The confirmed choice combines banker and tie.
		Assert.Equal(csFlagDef.en_BAT_CHOICE.BANKER_TIE, Player.BAT_CHOICE_FINAL);

		GameObject bankerWon = Find("Result_Effects").transform.FindChild("banker").gameObject;
		Assert.True(RunUntil(() => bankerWon.activeSelf, 3000));
		Assert.Equal("4", Find("P_Score").GetComponent<UILabel>().text);
		Assert.Equal("7", Find("B_Score").GetComponent<UILabel>().text);
		Assert.True(Find("Result_Effects").transform.FindChild("win").gameObject.activeSelf);
		// 600 on the banker less 5% is 570.
		Assert.Equal(570m, Player.WINNERCHIP_1);

		Assert.True(RunUntil(() => !csInGameManager.PLAYING, 3000));
		// banker 600 won less 5% (570), tie 50 lost
		Assert.Equal(10520m, csMyInvenData.GAMECHIP_CNT);
		lock (Server.State)
		{
			// The server balance is 10520 times 1000, and one bet is counted in each of the banker
			// and tie slots read below.
			Assert.Equal(10520000m, Me.GameChip);
			Assert.Equal(1, Me.BetB[1]);
			Assert.Equal(1, Me.BetT[2]);
		}
		// The round's result is the first history entry.
		Assert.Equal(csFlagDef.en_BAT_CHOICE.BANKER, csHistoryData.Get(0));
	}

	[Fact]
	public void CancelClearsTheBetAndRepeatBetsTheLastRound()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		WaitForBetting();
		Frames(2);
		// Repeat is off before any round has been played.
		Assert.False(Find("bt_rebat").GetComponent<UIButton>().isEnabled);

		Press("bt_player");
		Click("bt_chip_4");		// 50 in the mini room
		Click("bt_cancel");
		// Cancel clears both the amount and the side.
		Assert.Equal(0m, Player.BATCOIN_PB);
		Assert.Equal(csFlagDef.en_BAT_CHOICE.NONE, Player.BAT_CHOICE_NOWSEL);

		lock (Server.State)
			Server.State.ForcedDeals.Enqueue(1);
		Press("bt_player");
		Click("bt_chip_4");
		Click("bt_ok");
		// Waits up to 100 frames for the round to start, then up to 3000 for it to end.
		Assert.True(RunUntil(() => csInGameManager.PLAYING, 100));
		Assert.True(RunUntil(() => !csInGameManager.PLAYING, 3000));
		// Deal 1 pays the player: 10000 + 50.
		Assert.Equal(10050m, csMyInvenData.GAMECHIP_CNT);
		// The bet amount is back to 0 after the round.
		Assert.Equal(0m, Player.BATCOIN_PB);

		WaitForBetting();
		Frames(2);
		Assert.True(Find("bt_rebat").GetComponent<UIButton>().isEnabled);
		Click("bt_rebat");
		// Repeat puts last round's 50 back on the player.
		Assert.Equal(50m, Player.BATCOIN_PB);
		Assert.Equal(csFlagDef.en_BAT_CHOICE.PLAYER, Player.BAT_CHOICE_NOWSEL);
	}

	[Fact]
	public void ACardLeftUndealtIsNotSweptAfterARoundThatOpenedIt()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		// The player's third card transform is kept across both rounds.
		Transform third = Find("P_Card_3").transform;
		// deal 1: the player draws a third card; deal 3: a natural, no third card
		foreach (int deal in new[] { 1, 3 })
		{
			WaitForBetting();
			lock (Server.State)
				Server.State.ForcedDeals.Enqueue(deal);
			Press("bt_player");
			Click("bt_chip_4");
			Click("bt_ok");
			Assert.True(RunUntil(() => csInGameManager.PLAYING, 100));
			// For deal 3 the wait also ends once the third card leaves y 0, so a card moved in
			// that round reaches the final assert.
			Assert.True(RunUntil(() => !csInGameManager.PLAYING || (deal == 3 && third.localPosition.y != 0), 3000));
		}
		// After the natural round the third card is back at y 0.
		Assert.Equal(0f, third.localPosition.y);
	}

	[Fact]
	public void HistoryShowsEachResultAndClears()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		WaitForBetting();
		// Results are added directly to the data, and one frame later the slots show them in
		// order.
		csHistoryData.Add(csFlagDef.en_BAT_CHOICE.PLAYER);
		csHistoryData.Add(csFlagDef.en_BAT_CHOICE.TIE);
		Frames(1);
		Transform mini = Find("HistoryMng").transform;
		Assert.Equal("Baccarat_GameUI_History_P", mini.GetChild(0).GetComponent<UISprite>().spriteName);
		Assert.Equal("Baccarat_GameUI_History_T", mini.GetChild(1).GetComponent<UISprite>().spriteName);
		// With two results the third slot stays hidden.
		Assert.False(mini.GetChild(2).gameObject.activeSelf);

		Click("bt_history_clear");
		Frames(1);
		// Clearing empties the data and hides the first slot on the next frame.
		Assert.Equal(0, csHistoryData.GetTotalCount());
		Assert.False(mini.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void BackToLobbyAsksThenLoadsTheLobby()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		WaitForBetting();
		Click("bt_lobby");
		Assert.Equal(csFlagDef.en_INGAME_POPUP_KIND.GO_LOBBY, csPopupMng_InGame.POPUP_KIND);
		// The go-lobby popup also shows its touch_bg.
		Assert.True(Find("Popup_GoLobby").transform.Find("touch_bg").gameObject.activeSelf);
		Find("Popup_GoLobby").transform.Find("bg/bt_ok").gameObject.SendMessage("OnClick");
		// The OK loads Scene_Lobby within 300 frames, and LobbyMng is found there.
		Assert.True(RunUntil(() => Application.loadedLevelName == "Scene_Lobby", 300));
		Assert.NotNull(Find("LobbyMng"));
	}

	[Fact]
	public void LosingTheLastChipsShowsTheNoCoinNotice()
	{
		// Only 5 chips; in the mini room chip_2 bets all of them.
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI, 5);
		WaitForBetting();
		lock (Server.State)
			Server.State.ForcedDeals.Enqueue(4463);		// B
		Press("bt_player");
		Click("bt_chip_2");		// all 5 chips
		Click("bt_ok");
		// Deal 4463 is a banker win, so the player bet is lost and the NOCOIN popup appears.
		Assert.True(RunUntil(() => csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NOCOIN, 3000));
		Assert.Equal(0m, csMyInvenData.GAMECHIP_CNT);
		// The no-coin notice uses Popup_GoLobby's bg.
		Assert.True(Find("Popup_GoLobby").transform.Find("bg").gameObject.activeSelf);
	}

	[Fact]
	public void InfoPopupsOpenOneAtATimeAndClose()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		WaitForBetting();
		Click("bt_buff");
		Assert.Equal(csFlagDef.en_INGAME_POPUP_KIND.BUFF, csPopupMng_InGame.POPUP_KIND);
		// The buff popup shows the scene's Group_Touch_BG/touch_bg at half alpha.
		Assert.Equal(0.5f, UiRoot.transform.Find("Group_Touch_BG/touch_bg").GetComponent<UISprite>().alpha);
		Click("bt_insurance");		// refused while another popup is open
		Assert.False(Find("Popup_Insurance").transform.Find("bg").gameObject.activeSelf);
		Find("Popup_Buff").transform.Find("bg/bt_close").gameObject.SendMessage("OnClick");
		Frames(1);
		Assert.Equal(csFlagDef.en_INGAME_POPUP_KIND.NONE, csPopupMng_InGame.POPUP_KIND);
		// Closing the popup drops the touch background to alpha 0.
		Assert.Equal(0f, UiRoot.transform.Find("Group_Touch_BG/touch_bg").GetComponent<UISprite>().alpha);

		Click("bt_insurance");
		Assert.Equal(csFlagDef.en_INGAME_POPUP_KIND.INSURANCE_INTRO, csPopupMng_InGame.POPUP_KIND);
		Assert.True(Find("Popup_Insurance").transform.Find("bg").gameObject.activeSelf);
		Find("Popup_Insurance").transform.Find("bg/bt_close").gameObject.SendMessage("OnClick");
		Frames(1);

		Click("bt_rankp");
		Assert.Equal(csFlagDef.en_INGAME_POPUP_KIND.RANKP_INTRO, csPopupMng_InGame.POPUP_KIND);
		Assert.True(Find("Popup_RankP").transform.Find("bg").gameObject.activeSelf);
		Find("Popup_RankP").transform.Find("bg/bt_close").gameObject.SendMessage("OnClick");
		Frames(1);
		Assert.Equal(csFlagDef.en_INGAME_POPUP_KIND.NONE, csPopupMng_InGame.POPUP_KIND);
		Assert.False(Find("Popup_RankP").transform.Find("bg").gameObject.activeSelf);
	}

	[Fact]
	public void NewsTickerShowsTheServersBigWins()
	{
		// Large room with 200000 chips, where chip_2 is 100000.
		LoadInGame(csFlagDef.en_BACCARATROOM.LARGE, 200000);
		Transform bg = Find("BroadNews").transform.Find("bg");
		UILabel txt = bg.Find("txt_news").GetComponent<UILabel>();
		Assert.True(RunUntil(() => txt.text.Length > 0, 600));
		Assert.True(bg.gameObject.activeSelf);
		// The first item is T_356 filled with the server's "Lucky" win of 1000000.
		Assert.Equal(string.Format(csLanguageMng.GetText("T_356"), "Lucky", csNumericaDef.GetCoinsToText(1000000)), txt.text);

		// my win of 100000 chips makes the news, in the unit of the balances the server sends
		WaitForBetting();
		lock (Server.State)
			Server.State.ForcedDeals.Enqueue(1);		// P
		Press("bt_player");
		Click("bt_chip_2");		// 100000 in the large room
		Click("bt_ok");
		// The wait needs both the round's end and a balance above 200000, so the payout has
		// arrived.
		Assert.True(RunUntil(() => !csInGameManager.PLAYING && csMyInvenData.GAMECHIP_CNT > 200000m, 3000));
		decimal win;
		lock (Server.State)
			win = Me.MaxWin;
		// MaxWin is in server units: 100000 chips times 1000 is at least 100000000.
		Assert.True(win >= 100000000m);
		string mine = string.Format(csLanguageMng.GetText("T_356"), "Player1", csNumericaDef.GetCoinsToText(win));
		// The ticker must switch to this member's win, formatted from the server value.
		Assert.True(RunUntil(() => txt.text == mine, 3000), txt.text);
	}

	[Fact]
	public void TappingTheDealerPlaysAVoiceBetweenRounds()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		WaitForBetting();
		GameObject dealer = Find("ch_dealer");
		// The dealer takes the tap only once its collider is enabled.
		Assert.True(RunUntil(() => dealer.GetComponent<BoxCollider2D>().enabled, 300));
		dealer.SendMessage("OnPress", true);
		Frames(1);
		// The tap plays a voice sound named MNT_act_ of kind MENT.
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<csSoundEffect>(), s => s.name.StartsWith("MNT_act_") && s.SND_KIND == csFlagDef.en_SOUND_KIND.MENT);
	}

	[Fact]
	public void MusicAndEffectsFollowTheOptions()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		WaitForBetting();
		AudioSource bgm = UnityEngine.Object.FindObjectOfType<csBGM>().GetComponent<AudioSource>();
		Assert.True(RunUntil(() => bgm.isPlaying, 300));
		// The scene's music clip is BGM_play, and turning BG_SOUND off sets its volume to 0 within
		// a frame.
		Assert.Equal("BGM_play", bgm.clip.name);
		csOption.BG_SOUND = false;
		Frames(1);
		Assert.Equal(0f, bgm.volume);

		Click("bt_buff");		// the click sound
		Frames(1);
		// The click plays EFF_bt_click, found by name a frame later.
		Assert.NotNull(Find("EFF_bt_click"));
		csOption.EFFECT_SOUND = false;
		// With effects off, PlaySound returns null.
		Assert.Null(UnityEngine.Object.FindObjectOfType<csSoundEffectMng>().PlaySound("EFF_bt_click", csFlagDef.en_SOUND_KIND.EFFECT));
	}

	[Fact]
	public void SoundsWaitForTheirPackAndANameThePackLacksIsDropped()
	{
		// No scene here; only the effect pack is bundled.
		csOption.EFFECT_SOUND = true;
		Bundle(Server, PATCHINFO_KIND.INGAME, "snd_effect");
		csSoundEffectMng sem = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sounds/Prefabs/SEM"))).GetComponent<csSoundEffectMng>();
		// Both overloads return null while the pack is still loading.
		Assert.Null(sem.PlaySound("EFF_bt_click", csFlagDef.en_SOUND_KIND.EFFECT, 1));
		Assert.Null(sem.PlaySound("EFF_bt_click", csFlagDef.en_SOUND_KIND.EFFECT, true));
		Assert.True(RunUntil(() => sem.IS_AB_LOADED, 100));
		// only the effect pack loads at start
		Assert.Null(sem.PlaySound("MNT_act_1", csFlagDef.en_SOUND_KIND.MENT));
		// A name the pack lacks still returns an object, but after one frame no sound effect
		// remains.
		Assert.NotNull(sem.PlaySound("EFF_none", csFlagDef.en_SOUND_KIND.EFFECT));
		Frames(1);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<csSoundEffect>());
	}
}
