using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Bonus parts of the in-game scene: the hidden-card reveal, the fever gauge and the tie mini game.
public class InGameBonusTests : InGameTest
{
	[Fact]
	public void MyHiddenCardsOpenIn3DAndTheOthersThirdCardOpensByItself()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.ANI_3D);
		csOption.SetCardOpenType_Other(csFlagDef.en_OPT_CARD_OPEN.SLIDE);
		WaitForBetting();
		// deal 4: player 6,4 (0) draws 9 -> 9; banker 9,3 (2) draws 3 -> 5; P
		lock (Server.State)
			Server.State.ForcedDeals.Enqueue(4);
		Press("bt_player");
		Click("bt_chip_4");		// 50
		Click("bt_ok");

		// the player's 2nd and 3rd cards each wait in the 3D view until its OK (the handler csBt3DState calls)
		List<cs3DCard> views = new List<cs3DCard>();
		for (int i = 0; i < 2; ++i)
		{
			Assert.True(RunUntil(() => Find("Group_3DCard") != null && !views.Contains(Find("Group_3DCard").GetComponent<cs3DCard>())
				&& Find("Group_3DCard").transform.Find("bg").gameObject.activeSelf, 3000));
			cs3DCard view = Find("Group_3DCard").GetComponent<cs3DCard>();
			views.Add(view);
			Assert.True(Find("bt_3DOK").activeSelf);
			Assert.True(Find("3D_Group_Score").activeSelf);
			Frames(30);
			Assert.False(view.IsOpen);		// no OK, no reveal
			if (i == 0)
			{
				// the landscape screen sets the 3D view's field of view; a drag up the screen turns the card
				Assert.Equal(56.25f, view.GetComponentInParent<Camera>().fieldOfView, 3);
				AnimationState turn = view.transform.Find("pf_CardOpen1(Clone)").GetComponent<Animation>()["M_OPEN1"];
				Assert.Equal(0f, turn.time);
				for (int y = 300; y <= 340; y += 10)
				{
					Host.SetMouse(new Vector3(640f, y, 0f), true);
					Frames(1);
				}
				Host.SetMouse(new Vector3(640f, 340f, 0f), false);
				Frames(1);
				Assert.InRange(turn.time, 0.3f, 1f);
			}
			view.ButtonClick_Child("bt_3DOK");
		}

		GameObject playerWon = Find("Result_Effects").transform.FindChild("player").gameObject;
		Assert.True(RunUntil(() => playerWon.activeSelf, 3000));
		Assert.Equal("9", Find("P_Score").GetComponent<UILabel>().text);
		Assert.Equal("5", Find("B_Score").GetComponent<UILabel>().text);
		Assert.EndsWith("_9", Find("P_Card_3").GetComponent<UISprite>().spriteName);
		string b3 = Find("B_Card_3").GetComponent<UISprite>().spriteName;
		Assert.True(b3.EndsWith("_3") && !b3.Contains("0_"), b3);
		Assert.Equal(0f, Find("H_Card").GetComponent<UISprite>().alpha);
		Assert.True(RunUntil(() => !csInGameManager.PLAYING, 3000));
		Assert.Equal(10050m, csMyInvenData.GAMECHIP_CNT);
		lock (Server.State)
			Assert.Equal(10050000m, Me.GameChip);
	}
	[Fact]
	public void FullFeverGaugeRollsABonusThatTheNextBetEarns()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		csMyInvenData.VIP_LV = 0;		// 15 steps
		GameObject gauge = Child(UiRoot, "FeverGauge", typeof(UISprite), typeof(UIProgressBar), typeof(csFeverGauge));
		gauge.GetComponent<UISprite>().spriteName = "box_fever_gage0";
		GameObject question = Popup(UiRoot, "Popup_FeverQuestion", typeof(csPopupFeverQuestion));
		Child(question.transform.Find("bg").gameObject, "bt_ok", typeof(csBtPopup));
		GameObject fever_ = Popup(null, "Popup_Fever", typeof(csPopupFever));
		GameObject bg = fever_.transform.Find("bg").gameObject;
		Child(bg, "touch_bg");
		Child(bg, "sel_rect");
		for (int v = 1; v <= 6; ++v)
		{
			GameObject items = Child(bg, "items_vip" + v);
			for (int k = 0; k < 5; ++k)
			{
				GameObject item = Child(items, (10 * (k + 1)).ToString(), typeof(UISprite));
				item.transform.localPosition = new Vector3(330 * k, 0, 0);		// the row as laid out
				Child(item, "sel_rect");
			}
		}
		UnderUiRoot(fever_);
		WaitForBetting();

		// not full: a press asks nothing
		for (int i = 0; i < 14; ++i)
			csFeverData.Increase();
		Frames(2);
		gauge.SendMessage("OnPress", true);
		Assert.Equal(csFlagDef.en_INGAME_POPUP_KIND.NONE, csPopupMng_InGame.POPUP_KIND);

		csFeverData.Increase();
		Assert.True(RunUntil(() => gauge.GetComponent<UIProgressBar>().value == 1f, 600));
		gauge.SendMessage("OnPress", true);
		Assert.Equal(csFlagDef.en_INGAME_POPUP_KIND.FEVER_QUESTION, csPopupMng_InGame.POPUP_KIND);
		question.transform.Find("bg/bt_ok").gameObject.SendMessage("OnClick");
		Assert.True(csFeverGauge.FEVER_APPLY);
		Assert.True(RunUntil(() => csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.FEVER, 10));
		Assert.False(bg.transform.Find("items_vip2").gameObject.activeSelf);

		// the roulette stops on one card, marks it and keeps its number as the bonus
		Transform row = bg.transform.Find("items_vip1");
		Func<Transform> picked = () => Enumerable.Range(0, 5).Select(k => row.GetChild(k)).SingleOrDefault(c => c.GetComponent<UISprite>().spriteName == "gold_card");
		Assert.True(RunUntil(() => picked() != null, 3000));
		Transform card = picked();
		Assert.True(card.Find("sel_rect").gameObject.activeSelf);
		Assert.True(RunUntil(() => csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NONE, 300));
		double fever = csFeverData.FEVER_PERCENT;
		Assert.Equal(int.Parse(card.name) / 100.0, fever);
		Assert.Contains(fever, new[] { 0.1, 0.2, 0.3, 0.4, 0.5 });
		Assert.False(bg.transform.Find("touch_bg").gameObject.activeSelf);

		lock (Server.State)
			Server.State.ForcedDeals.Enqueue(1);		// P
		Press("bt_player");
		Click("bt_chip_4");		// 50
		Click("bt_ok");
		Assert.True(RunUntil(() => csInGameManager.PLAYING, 100));
		Assert.True(RunUntil(() => !csInGameManager.PLAYING, 3000));
		decimal won = 50m + 50m * (decimal)fever;
		Assert.Equal(10000m + won, csMyInvenData.GAMECHIP_CNT);
		lock (Server.State)
			Assert.Equal((10000m + won) * 1000m, Me.GameChip);
		// a used fever empties the gauge
		Assert.Equal(0, csFeverData.GetGauge());
		Frames(1);
		Assert.False(csFeverGauge.FEVER_APPLY);
	}
	[Fact]
	public void MyHiddenCardOpensWhenItsCoverIsSlidAway()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.SLIDE);
		WaitForBetting();
		// deal 3: player K,8 (8) natural; banker 5,Q (5); P
		lock (Server.State)
			Server.State.ForcedDeals.Enqueue(3);
		Press("bt_player");
		Click("bt_chip_4");		// 50
		Click("bt_ok");

		// the player's 2nd card waits under the cover, face down, until it is slid away
		GameObject cover = Find("H_Card_Cover");
		csHiddenCard_Cover slide = cover.GetComponent<csHiddenCard_Cover>();
		Assert.True(RunUntil(() => cover.GetComponent<UISprite>().alpha == 1f, 3000));
		Assert.True(cover.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(1f, Find("H_Card").GetComponent<UISprite>().alpha);
		Assert.Equal("d0_8", Find("H_Card").GetComponent<UISprite>().spriteName);
		Frames(30);
		Assert.False(slide.IsOpen);
		Assert.NotEqual("8", Find("P_Score").GetComponent<UILabel>().text);

		// press, then drag sideways: the cover follows the pointer (world units, under the root's 2/640 scale) until 142 across
		Vector3 at = new Vector3(1f, 1f, 0f);
		Host.SetMouse(at, true);
		cover.SendMessage("OnPress", true);
		Frames(1);
		for (int i = 0; i < 4; ++i)
		{
			at.x += 0.05f;
			Host.SetMouse(at, true);
			Frames(1);
		}
		Assert.InRange(cover.transform.localPosition.x, 63f, 65f);
		Assert.False(slide.IsOpen);
		for (int i = 0; i < 20 && !slide.IsOpen; ++i)
		{
			at.x += 0.05f;
			Host.SetMouse(at, true);
			Frames(1);
		}
		Assert.True(slide.IsOpen);
		Assert.Equal(142f, cover.transform.localPosition.x, 3);
		cover.SendMessage("OnPress", false);
		Host.SetMouse(at, false);

		// the card on the table turns face up, the score counts it, and the round pays the player bet
		Assert.True(RunUntil(() => Find("P_Score").GetComponent<UILabel>().text == "8", 300));
		Assert.Equal("d_8", Find("P_Card_2").GetComponent<UISprite>().spriteName);
		Assert.Equal(0f, cover.GetComponent<UISprite>().alpha);
		Assert.False(cover.GetComponent<BoxCollider2D>().enabled);
		GameObject playerWon = Find("Result_Effects").transform.FindChild("player").gameObject;
		Assert.True(RunUntil(() => playerWon.activeSelf, 3000));
		Assert.Equal("5", Find("B_Score").GetComponent<UILabel>().text);
		Assert.True(RunUntil(() => !csInGameManager.PLAYING, 3000));
		Assert.Equal(10050m, csMyInvenData.GAMECHIP_CNT);
		lock (Server.State)
			Assert.Equal(10050000m, Me.GameChip);
	}

	// Built apart, then put under the root at NGUI's scale (the row rolls in world units).
	static void UnderUiRoot(GameObject obj)
	{
		obj.transform.parent = Find("UI_ROOT").transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
	}
}
