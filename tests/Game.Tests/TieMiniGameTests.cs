using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The tie mini game after a tie: the join popup, the boxes, the paid continue and the end.
public class TieMiniGameTests : InGameTest
{
	// The named children the mini game's photo, boxes and popups look up.
	void BuildTieMiniGame()
	{
		GameObject photo = Find("photo");
		GameObject ori = Child(photo, "ori_photo");
		Child(ori, "clear");
		GameObject icons = Child(ori, "items_ico");
		for (int i = 1; i <= 6; ++i)
			Child(icons, "ico_" + i, typeof(UISprite));
		GameObject arrow = Child(ori, "circle_arrow");
		Child(arrow, "arrow");
		Child(Child(arrow, "gain_info"), "ico_gain", typeof(UISprite));
		Child(Child(photo, "photo_cover", typeof(UISprite)), "txt", typeof(UILabel));
		Child(photo, "photo_cover_next", typeof(UISprite));

		GameObject boxes = Find("boxes");
		for (int i = 0; i < 12; ++i)
		{
			GameObject box = Child(boxes, "box_" + i, typeof(UISprite), typeof(BoxCollider2D), typeof(csMGBoxClickEvent));
			Child(Child(box, "reward", typeof(UISprite)), "txt_chips", typeof(UILabel));
		}
		Child(Find("give_chip_ment"), "bt_ok", typeof(csMGBtGiveChipOK));
		Child(Find("gain_chips"), "txt_bet", typeof(UILabel), typeof(csMGTieBatChipText)).GetComponent<UILabel>().text = "Bet";
		Child(Find("gain_chips"), "txt_chips", typeof(UILabel), typeof(cSMGGameChipText));

		GameObject req = Popup(UiRoot, "Popup_TieEventReq", typeof(csPopupTieEventReq));
		Child(req.transform.Find("bg").gameObject, "bt_ok", typeof(csBtPopup));
		GameObject cont = Popup(UiRoot, "Popup_MGContinue", typeof(csPopupMGContinue));
		Child(cont.transform.Find("bg").gameObject, "bt_continue", typeof(UIButton), typeof(csBtPopup), typeof(csBtPopupMGContinue));
	}

	// Opens closed boxes one at a time (the kind in each is drawn at the click) until the continue is
	// offered (true) or the game is over and its chips are shown (false).
	bool OpenBoxes(Transform boxes, GameObject ment)
	{
		while (true)
		{
			Assert.True(RunUntil(() => ment.activeInHierarchy || csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.MG_CONTINUE
				|| boxes.GetChild(0).GetComponent<BoxCollider2D>().enabled, 1200));
			if (ment.activeInHierarchy || csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.MG_CONTINUE)
				return !ment.activeInHierarchy;
			Enumerable.Range(0, 12).Select(i => boxes.GetChild(i)).First(b => b.GetComponent<csMGBox>() == null || !b.GetComponent<csMGBox>().IsOpened).SendMessage("OnClick");
		}
	}

	[Fact]
	public void TieOpensTheMiniGameAndContinueAndEndAreSettledOnTheServer()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		lock (Server.State)
			Me.Rubies = 20;
		csMyInvenData.RubyNowCnt = 20;
		BuildTieMiniGame();
		csTieMiniGame mg = Find("TieMGMng").GetComponent<csTieMiniGame>();
		Transform tieMg = UiRoot.transform.Find("Group_TieMG");
		Transform boxes = tieMg.Find("boxes");
		GameObject ment = tieMg.Find("give_chip_ment").gameObject;
		decimal chips, serverChips;
		// a gauge filled within the first ten boxes ends the game without the continue: the tie is played again (the engine draws the same boxes each run)
		for (int game = 1; ; ++game)
		{
			Assert.True(game <= 20, "no game offered the continue");
			WaitForBetting();
			chips = csMyInvenData.GAMECHIP_CNT;
			lock (Server.State)
			{
				serverChips = Me.GameChip;
				Server.State.ForcedDeals.Enqueue(9049);		// a tie
			}
			Press("bt_player");
			Frames(2);
			Click("bt_chip_4");		// 50
			Press("bt_tie");
			Frames(2);
			Click("bt_chip_3");		// 10 (the mini room's tie limit)
			Frames(2);
			Assert.Equal(10m, Player.BATCOIN_TIE);
			Click("bt_ok");

			Assert.True(RunUntil(() => csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.TIE_EVENT_REQ, 3000));
			Assert.Equal(csFlagDef.en_BAT_CHOICE.TIE, csHistoryData.Get(0));
			// the player bet's 50 comes back and the tie's 10 wins 80, on the server and shown
			chips += 80m;
			serverChips += 80000m;
			Assert.Equal(chips, csMyInvenData.GAMECHIP_CNT);
			lock (Server.State)
				Assert.Equal(serverChips, Me.GameChip);
			Find("Popup_TieEventReq").transform.Find("bg/bt_ok").gameObject.SendMessage("OnClick");
			Assert.True(csPopupTieEventReq.m_Event_On);

			// started on the server: the boxes come up with the game's id
			Assert.True(RunUntil(() => mg.SERV_MINIGAME_ID.Length > 0 && boxes.GetChild(0).GetComponent<BoxCollider2D>().enabled, 600));
			lock (Server.State)
				Assert.Equal(mg.SERV_MINIGAME_ID, Me.MiniGameId);
			Assert.Equal(60m, mg.BatCoins);
			// the stake and the chips won so far, from the first showing on
			Frames(1);
			Assert.Equal("Bet(" + csNumericaDef.GetCoinsToText(60000m) + ")", Label(tieMg.gameObject, "gain_chips/txt_bet"));
			Assert.Equal(csNumericaDef.GetCoinsToText(0m) + csLanguageMng.GetText("T_178"), Label(tieMg.gameObject, "gain_chips/txt_chips"));
			Assert.True(tieMg.Find("bg").gameObject.activeInHierarchy);
			// the prize of a full gauge is a charm card: the chips are the boxes' alone
			csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX = 1;
			if (OpenBoxes(boxes, ment))
				break;
			ment.transform.Find("bt_ok").gameObject.SendMessage("OnClick");
			Assert.True(RunUntil(() => !mg.IsPlaying && !csInGameManager.PLAYING, 3000));
		}

		// the tenth box or an ink balloon ended the round: every box is shown and the paid continue offered
		Assert.True(Enumerable.Range(0, 12).All(i => boxes.GetChild(i).GetComponent<csMGBox>() != null));
		Assert.True(Find("bt_continue").GetComponent<UIButton>().isEnabled);
		Find("bt_continue").SendMessage("OnClick");
		Assert.True(RunUntil(() => mg.SERV_MINIGAME_IDX.Length > 0, 600));
		lock (Server.State)
			Assert.Equal(10, Me.Rubies);
		Assert.Equal(10, csMyInvenData.RubyNowCnt);

		// after the shuffle the boxes are opened until an ink balloon or a full gauge ends the game
		Assert.False(OpenBoxes(boxes, ment));
		lock (Server.State)
			Assert.Equal(string.Empty, Me.MiniGameId);
		// one of the first three boxes always holds chips: the game's win is paid on the server and shown
		decimal won = mg.TotalAccrueCoins;
		Assert.True(won > 0m);
		ment.transform.Find("bt_ok").gameObject.SendMessage("OnClick");
		Assert.True(RunUntil(() => !mg.IsPlaying && !csInGameManager.PLAYING, 3000));
		Assert.False(tieMg.gameObject.activeSelf);
		lock (Server.State)
			Assert.Equal(serverChips + won * 1000m, Me.GameChip);
		Assert.Equal(chips + won, csMyInvenData.GAMECHIP_CNT);
	}

	[Fact]
	public void RefusedStartOrEndClosesTheMiniGameAndTheRoundGoesOn()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		BuildTieMiniGame();
		csPopupNetError netError = Popup<csPopupNetError>("Popup_NetError").GetComponent<csPopupNetError>();
		csTieMiniGame mg = Find("TieMGMng").GetComponent<csTieMiniGame>();
		GameObject tieMg = UiRoot.transform.Find("Group_TieMG").gameObject;
		Transform boxes = tieMg.transform.Find("boxes");
		// the server refuses the start in the first game and the end in the second (it no longer knows the member)
		for (int game = 0; game < 2; ++game)
		{
			WaitForBetting();
			lock (Server.State)
				Server.State.ForcedDeals.Enqueue(9049);		// a tie
			Press("bt_tie");
			Frames(2);
			Click("bt_chip_3");
			Click("bt_ok");
			Assert.True(RunUntil(() => csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.TIE_EVENT_REQ, 3000));
			if (game == 0)
				lock (Server.State)
					Server.State.Members.Remove(Me.EmailId);
			Find("Popup_TieEventReq").transform.Find("bg/bt_ok").gameObject.SendMessage("OnClick");
			if (game == 1)
			{
				Assert.True(RunUntil(() => mg.SERV_MINIGAME_ID.Length > 0 && boxes.GetChild(0).GetComponent<BoxCollider2D>().enabled, 600));
				lock (Server.State)
					Server.State.Members.Remove(Me.EmailId);
				// boxes are opened, and the continue declined, until the end is asked
				while (csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR)
				{
					Assert.True(RunUntil(() => csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.MG_CONTINUE || csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR || boxes.GetChild(0).GetComponent<BoxCollider2D>().enabled, 1200));
					if (csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.MG_CONTINUE)
					{
						Find("Popup_MGContinue").GetComponent<csPopupMGContinue>().ClickButton("bt_exit");
						break;
					}
					if (csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR)
						Enumerable.Range(0, 12).Select(i => boxes.GetChild(i)).First(b => b.GetComponent<csMGBox>() == null || !b.GetComponent<csMGBox>().IsOpened).SendMessage("OnClick");
				}
			}
			Assert.True(RunUntil(() => csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR, 600));
			lock (Server.State)
				Server.State.Members[Me.EmailId] = Me;
			netError.ClickButton("bt_close");
			Assert.True(RunUntil(() => !mg.IsPlaying && !csInGameManager.PLAYING, 3000));
			Assert.False(tieMg.activeSelf);
			Assert.False(csTieMiniGame.IS_BGM_MG);
		}
	}
}
