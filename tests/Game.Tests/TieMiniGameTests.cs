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

		GameObject req = Popup(UiRoot, "Popup_TieEventReq", typeof(csPopupTieEventReq));
		Child(req.transform.Find("bg").gameObject, "bt_ok", typeof(csBtPopup));
		GameObject cont = Popup(UiRoot, "Popup_MGContinue", typeof(csPopupMGContinue));
		Child(cont.transform.Find("bg").gameObject, "bt_continue", typeof(UIButton), typeof(csBtPopup), typeof(csBtPopupMGContinue));
	}

	[Fact]
	public void TieOpensTheMiniGameAndContinueAndEndAreSettledOnTheServer()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		lock (Server.State)
			Me.Rubies = 20;
		csMyInvenData.RubyNowCnt = 20;
		BuildTieMiniGame();
		WaitForBetting();
		lock (Server.State)
			Server.State.ForcedDeals.Enqueue(9049);		// a tie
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
		decimal afterRound = csMyInvenData.GAMECHIP_CNT;
		Assert.True(afterRound > 10000m);		// the tie bet paid
		decimal serverAfterRound;
		lock (Server.State)
			serverAfterRound = Me.GameChip;
		Find("Popup_TieEventReq").transform.Find("bg/bt_ok").gameObject.SendMessage("OnClick");
		Assert.True(csPopupTieEventReq.m_Event_On);

		// started on the server: the boxes come up with the game's id
		csTieMiniGame mg = Find("TieMGMng").GetComponent<csTieMiniGame>();
		Transform tieMg = UiRoot.transform.Find("Group_TieMG");
		Transform boxes = tieMg.Find("boxes");
		Assert.True(RunUntil(() => mg.SERV_MINIGAME_ID.Length > 0 && boxes.GetChild(0).GetComponent<BoxCollider2D>().enabled, 600));
		lock (Server.State)
			Assert.Equal(mg.SERV_MINIGAME_ID, Me.MiniGameId);
		Assert.Equal(60m, mg.BatCoins);
		Assert.True(tieMg.Find("bg").gameObject.activeInHierarchy);

		// the tenth box ends the round and offers the paid continue
		typeof(csTieMiniGame).GetField("m_nOpenCnt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(mg, 9);
		boxes.GetChild(0).gameObject.SendMessage("OnClick");
		Assert.NotNull(boxes.GetChild(0).GetComponent<csMGBox>());
		Assert.True(RunUntil(() => csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.MG_CONTINUE, 600));
		Assert.True(Enumerable.Range(0, 12).All(i => boxes.GetChild(i).GetComponent<csMGBox>() != null));
		Assert.True(Find("bt_continue").GetComponent<UIButton>().isEnabled);
		Find("bt_continue").SendMessage("OnClick");
		Assert.True(RunUntil(() => mg.SERV_MINIGAME_IDX.Length > 0, 600));
		lock (Server.State)
			Assert.Equal(10, Me.Rubies);
		Assert.Equal(10, csMyInvenData.RubyNowCnt);

		// after the shuffle the boxes are opened until an ink balloon or a full gauge ends it
		GameObject ment = tieMg.Find("give_chip_ment").gameObject;
		for (int n = 0; n < 12 && !ment.activeInHierarchy; ++n)
		{
			Assert.True(RunUntil(() => ment.activeInHierarchy || boxes.GetChild(0).GetComponent<BoxCollider2D>().enabled, 1200));
			if (ment.activeInHierarchy)
				break;
			Transform box = Enumerable.Range(0, 12).Select(i => boxes.GetChild(i)).First(b => b.GetComponent<csMGBox>() == null || !b.GetComponent<csMGBox>().IsOpened);
			box.gameObject.SendMessage("OnClick");
			Frames(1);
		}
		Assert.True(RunUntil(() => ment.activeInHierarchy, 1200));
		lock (Server.State)
			Assert.Equal(string.Empty, Me.MiniGameId);
		decimal won = mg.TotalAccrueCoins;
		ment.transform.Find("bt_ok").gameObject.SendMessage("OnClick");
		Assert.True(RunUntil(() => !mg.IsPlaying && !csInGameManager.PLAYING, 3000), mg.IsPlaying + " " + csInGameManager.PLAYING + " " + csPopupMng_InGame.POPUP_KIND + " " + won);
		Assert.False(tieMg.gameObject.activeSelf);
		lock (Server.State)
			Assert.True(Me.GameChip >= serverAfterRound + won * 1000m, Me.GameChip + " " + serverAfterRound + " " + won);
		Assert.True(csMyInvenData.GAMECHIP_CNT >= afterRound + won);
	}
}
