// Charm reinforce through the scene's state machine and Charm_Up_Level.asp.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a charm reinforce from button click to result and checks that the client and the test
/// server agree on the outcome. OpenCharmScene logs a member in and fixes the server's dice. It
/// gives the server member and the client inventory the same two normal cards at level 1, builds
/// the named objects the scene looks up, and loads Scene_CharmRFC. Reinforce clicks the normal-card
/// button, confirms the popup and waits for csCharmRFCMng.SCENE_STATE to leave TRY. A dice of 0.0
/// must succeed and raise the level, 0.99 must fail and keep it, and both spend one card on each
/// side.
/// </summary>
public class CharmTests : ServerTest
{
	// The server's dice: a fixed NextDouble picks the outcome of a normal card.
	class FixedRng : System.Random
	{
		/// <summary>
		/// The value every NextDouble call returns; the facts pass 0.0 for a success and 0.99 for a
		/// fail.
		/// </summary>
		readonly double m_Value;
		public FixedRng(double v) { m_Value = v; }
		public override double NextDouble() { return m_Value; }
	}

	/// <summary>
	/// The logged-in member; its server-side fields are read and written only inside lock
	/// (Server.State).
	/// </summary>
	GameServer.Member m_Member;
	/// <summary>
	/// Views whose active flags the facts check: the default group, the try, success and fail
	/// children of Group_CharmRFC, and the back button.
	/// </summary>
	GameObject m_Default, m_Try, m_Success, m_Fail, m_Back;

	GameObject OpenCharmScene(double dice)
	{
		// Resets the dealer info and reloads the language table before the login, so nothing
		// carries over from an earlier fact.
		ResetStatics();
		m_Member = LogIn();
		lock (Server.State)
		{
			// The dice must be in place before the first request reaches the server, so it is set
			// here before the scene loads.
			Server.State.Rng = new FixedRng(dice);
			// The server count matches the client count set just after, so a spent card shows as 1
			// on both sides.
			m_Member.CharmCards = 2;
		}
		csMyInvenData.CharmCardCnt = 2;
		// Starting at level 1 makes a success read 2, with RESULT_LV_PREV keeping 1.
		csMyInvenData.BUFF_CHARM = (csFlagDef.BUFF_CHARM)1;
		Scenes.Make("SEM", typeof(csSoundEffectMng));
		Scenes.Make("Cam_Default", typeof(Camera));
		Scenes.Make("Cam_Movie", typeof(Camera));
		Scenes.Make("VideoManager");
		m_Default = Scenes.Make("Group_Default");
		GameObject rfc = Scenes.Make("Group_CharmRFC");
		// Only the try view gets its state component; the success and fail views are plain
		// objects, and the facts read only their active flag.
		m_Try = Child(rfc, "Try", typeof(csCharmRFCState_Try));
		m_Success = Child(rfc, "RFC_Success");
		m_Fail = Child(rfc, "RFC_Fail");
		Scenes.Make("Group_Movie", typeof(csCharmRFCMovie));
		m_Back = Scenes.Make("bt_back");
		// The button sits under Group_Default, so the default view's flag and the button are
		// checked together in Reinforce.
		GameObject bt = At(m_Default, "bt_normal", typeof(UIButton), typeof(csBtCharmRFC_Normal));
		// The popups are made after the scene load and registered by name, and two frames pass
		// before the button is returned for clicking.
		Scenes.Load("Scene_CharmRFC");
		Popup<csPopupCharmRFC_UseCard_Normal>("csPopupCharmRFC_UseCard_Normal");
		Popup<csPopupNetError>("csPopupNetError");
		Frames(2);
		return bt;
	}

	// Click the normal card, OK the popup, and wait for the result view.
	void Reinforce(GameObject bt)
	{
		// The button is enabled here only because a card is in hand and the level is below 20.
		Assert.True(bt.GetComponent<UIButton>().isEnabled);
		Assert.True(m_Default.activeSelf);
		bt.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_CHARMRFC_POPUP_KIND.USE_NORMAL_CARD, csPopupMng_CharmRFC.POPUP_KIND);
		GameObject popup = UnityEngine.Object.FindObjectOfType<csPopupCharmRFC_UseCard_Normal>().gameObject;
		Click(popup, "bg/bt_ok");
		Frames(2);
		// After OK and two frames the state is TRY: the try view is up, back is hidden and the try
		// movie is queued.
		Assert.Equal(csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY, csCharmRFCMng.SCENE_STATE);
		Assert.True(m_Try.activeSelf);
		Assert.False(m_Back.activeSelf);
		Assert.EndsWith("/ingame_mv_charm_rfc_try.mp4", GameObject.Find("VideoManager").GetComponent<MediaPlayerCtrl>().m_strFileName);
		// RunUntil steps frames up to its default cap of 3000 and returns false if the state never
		// leaves TRY, which fails the assert.
		Assert.True(RunUntil(() => csCharmRFCMng.SCENE_STATE != csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY));
		// One more frame lets the result view switch on before the facts read it.
		Frames(1);
	}

	[Fact]
	public void NormalCardThatSucceedsRaisesTheCharmLevel()
	{
		GameObject bt = OpenCharmScene(0.0);
		Reinforce(bt);
		Assert.Equal(csFlagDef.en_CHARM_RFC_SCENE_STATE.RFC_SUCCESS, csCharmRFCMng.SCENE_STATE);
		Assert.True(m_Success.activeSelf);
		Assert.False(m_Fail.activeSelf);
		Assert.EndsWith("/ingame_mv_charm_rfc_success.mp4", GameObject.Find("VideoManager").GetComponent<MediaPlayerCtrl>().m_strFileName);
		Assert.Equal((csFlagDef.BUFF_CHARM)1, csCharmRFCMng.RESULT_LV_PREV);
		Assert.Equal((csFlagDef.BUFF_CHARM)2, csMyInvenData.BUFF_CHARM);
		// One of the two cards was spent on the client, and the lock block below checks the same
		// on the server.
		Assert.Equal(1, csMyInvenData.CharmCardCnt);
		lock (Server.State)
		{
			Assert.Equal(2, m_Member.CharmLevel);
			Assert.Equal(1, m_Member.CharmCards);
		}
	}

	[Fact]
	public void NormalCardThatFailsKeepsTheLevelAndSpendsTheCard()
	{
		// 0.99 as the dice makes the normal card fail.
		GameObject bt = OpenCharmScene(0.99);
		Reinforce(bt);
		Assert.Equal(csFlagDef.en_CHARM_RFC_SCENE_STATE.RFC_FAIL, csCharmRFCMng.SCENE_STATE);
		Assert.True(m_Fail.activeSelf);
		Assert.False(m_Success.activeSelf);
		Assert.Equal((csFlagDef.BUFF_CHARM)1, csMyInvenData.BUFF_CHARM);
		Assert.Equal(1, csMyInvenData.CharmCardCnt);
		lock (Server.State)
		{
			Assert.Equal(1, m_Member.CharmLevel);
			Assert.Equal(1, m_Member.CharmCards);
		}

		// back to the default view; with no card left the button goes off
		lock (Server.State)
			m_Member.CharmCards = 0;
		// The client count is cleared too, since the button reads the client inventory, not the
		// server.
		csMyInvenData.CharmCardCnt = 0;
		// Writing the state directly returns to the default view without a click, and the next
		// frame shows it.
		csCharmRFCMng.SCENE_STATE = csFlagDef.en_CHARM_RFC_SCENE_STATE.DEFAULT;
		Frames(1);
		Assert.True(m_Default.activeSelf);
		Assert.True(m_Back.activeSelf);
		Assert.False(bt.GetComponent<UIButton>().isEnabled);
	}
}

/// <summary>
/// Card rules tested apart from the full scene: button gates by card count and level, and the
/// advance card against the server.
/// </summary>
public class CharmRulesTests : ServerTest
{
	[Fact]
	public void CardButtonsNeedACardAndALevelBelow20()
	{
		csMyInvenData.CharmCardCnt = 1;
		csMyInvenData.ADVCharmCardCnt = 0;
		// Level 19 with one normal and no advance card: only the normal button is on.
		csMyInvenData.BUFF_CHARM = (csFlagDef.BUFF_CHARM)19;
		GameObject normal = Scenes.Make("bt_normal", typeof(UIButton), typeof(csBtCharmRFC_Normal));
		GameObject adv = Scenes.Make("bt_advance", typeof(UIButton), typeof(csBtCharmRFC_Advance));
		Frames(1);
		Assert.True(normal.GetComponent<UIButton>().isEnabled);
		Assert.False(adv.GetComponent<UIButton>().isEnabled);

		csMyInvenData.ADVCharmCardCnt = 1;
		csMyInvenData.BUFF_CHARM = (csFlagDef.BUFF_CHARM)20;
		// Deactivating and reactivating makes each button check its state again, with no frame in
		// between.
		normal.SetActive(false); normal.SetActive(true);
		adv.SetActive(false); adv.SetActive(true);
		Assert.False(normal.GetComponent<UIButton>().isEnabled);
		Assert.False(adv.GetComponent<UIButton>().isEnabled);
		csCharmRFCMng.SCENE_STATE = csFlagDef.en_CHARM_RFC_SCENE_STATE.DEFAULT;
		normal.SendMessage("OnClick");					// refused before any popup
		adv.SendMessage("OnClick");
		// The state is still DEFAULT, so neither disabled button opened a popup.
		Assert.Equal(csFlagDef.en_CHARM_RFC_SCENE_STATE.DEFAULT, csCharmRFCMng.SCENE_STATE);
	}

	[Fact]
	public void AdvanceCardAlwaysSucceedsAndACardTheServerLacksFails()
	{
		ResetStatics();
		GameServer.Member m = LogIn();
		lock (Server.State)
		{
			// A seeded Random as the dice; the fact expects the advance card to succeed whatever
			// it rolls.
			Server.State.Rng = new System.Random(1);
			m.AdvCharmCards = 1;
			// Level 12, so a success reads 13.
			m.CharmLevel = 12;
		}
		GameObject tryObj = Scenes.Make("Try", typeof(csCharmRFCState_Try));
		Frames(1);

		// The try view is driven by hand: kind and state set, then ShowView starts the try.
		csCharmRFCMng.RFC_KIND = csFlagDef.en_CHARM_RFC_KIND.ADVANCE;
		csCharmRFCMng.SCENE_STATE = csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY;
		tryObj.GetComponent<csCharmRFCState_Try>().ShowView();
		Assert.True(RunUntil(() => csCharmRFCMng.SCENE_STATE != csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY));
		Assert.Equal(csFlagDef.en_CHARM_RFC_SCENE_STATE.RFC_SUCCESS, csCharmRFCMng.SCENE_STATE);
		Assert.Equal((csFlagDef.BUFF_CHARM)13, csMyInvenData.BUFF_CHARM);
		// The server's single advance card is spent, and the client count reads 0.
		Assert.Equal(0, csMyInvenData.ADVCharmCardCnt);

		// a second try with no card left on the server: the server says fail, the level stays
		csCharmRFCMng.SCENE_STATE = csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY;
		// Same state and call again, but the server now has no advance card.
		tryObj.GetComponent<csCharmRFCState_Try>().ShowView();
		Assert.True(RunUntil(() => csCharmRFCMng.SCENE_STATE != csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY));
		Assert.Equal(csFlagDef.en_CHARM_RFC_SCENE_STATE.RFC_FAIL, csCharmRFCMng.SCENE_STATE);
		Assert.Equal((csFlagDef.BUFF_CHARM)13, csMyInvenData.BUFF_CHARM);
		// RESULT_LV_PREV keeps 13, the level before this failed try, and the server level stays
		// 13.
		Assert.Equal((csFlagDef.BUFF_CHARM)13, csCharmRFCMng.RESULT_LV_PREV);
		lock (Server.State)
			Assert.Equal(13, m.CharmLevel);
	}
}
