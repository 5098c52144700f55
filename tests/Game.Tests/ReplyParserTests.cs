using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The reply parsers of the ranking and the mail box, fed fixed reply bodies: ROOT_URL points at a folder
// (file:///...), so each endpoint answers with the file of its path and a missing file is a failed request.
public class ReplyParserTests : ServerTest
{
	string m_Replies;

	public override void Dispose()
	{
		csMyInvenData.REVIEW_EDIT = false;
		base.Dispose();
	}

	void UseReplies()
	{
		LogIn();
		csLanguageMng.LoadFile();
		m_Replies = Path.Combine(DataDir, "replies");
		Directory.CreateDirectory(m_Replies);
		csFlagDef.ROOT_URL = "file://" + m_Replies + "/";
	}

	// The body an endpoint answers from now on; null: the request fails.
	void Reply(string endpoint, string body)
	{
		string path = Path.Combine(m_Replies, endpoint);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		if (body == null)
			File.Delete(path);
		else
			File.WriteAllText(path, body);
	}

	static string D(DateTime t)
	{
		return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	// ---------------------------------------------------------------------------------------
	[Fact]
	public void RankRepliesSkipThePeriodAndShortRowsAndShowThePercentOnlyInTheSeason()
	{
		csPopupRank.RANK_KIND = csFlagDef.enRANK_KIND.NONE;
		csGroupRankItems_Best.ClearAndAdd(new System.Collections.ArrayList(), default(csRankItem.st_Rank_Info));
		csGroupRankItems_OnePlay.ClearAndAdd(new System.Collections.ArrayList(), default(csRankItem.st_Rank_Info));
		UseReplies();
		const string period = "start_date=2024-03-01 00:00:00,end_date=2024-03-31 23:59:59,now_date=2024-03-15 12:00:00";
		// record 1 is mine (its nick is not used); a row of two fields is dropped; keys match in any case;
		// an empty rank_range and a field without '=' are passed over; the empty record after the last '|' adds nothing
		Reply("Ranking/Season_Total_Ranking.asp", period + "|ranking=3,rank_range=12.5,nick_name=Someone,total_chip=4200"
			+ "|ranking=1,rank_range=1,nick_name=Ace,total_chip=9000|ranking=2,nick_name=Bad"
			+ "|Ranking=2,Rank_Range=,Nick_Name=Bee,Total_Chip=8000,junk|");
		Reply("Ranking/Season_Max_Ranking.asp", period + "|ranking=7,rank_range=,nick_name=Someone,max_chip=750"
			+ "|ranking=1,rank_range=1,nick_name=Top,max_chip=2000");

		Scenes.PopupMng(typeof(csPopupMng_Lobby));
		Scenes.Make("SEM", typeof(csSoundEffectMng));
		GameObject btRank = Scenes.Make("bt_rank", typeof(csBtRank));
		GameObject popup = LobbyTests.RankPopup();
		GameObject periodText = At(popup, "bg/txt_period", typeof(UILabel), typeof(csRankPeriodText));
		Frames(1);

		// the season through the lobby button (csBtRank's own parse)
		btRank.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.RANK));
		Frames(2);
		Transform best = GameObject.Find("ViewUI_RANK_BEST").transform.FindChild("Group_Items/Offset");
		Transform onePlay = GameObject.Find("ViewUI_RANK_ONEPLAY").transform.FindChild("Group_Items/Offset");
		Assert.Equal(new[] { "1", "2", "btmore_best" }, Enumerable.Range(0, best.childCount).Select(i => best.GetChild(i).name));
		Assert.Equal("Bee", Label(best.FindChild("2").gameObject, "Info/txt_nick"));
		Assert.Equal(csNumericaDef.GetCoinsToText(8000), Label(best.FindChild("2").gameObject, "Info/txt_score"));
		Assert.Equal(new[] { "1", "btmore_oneplay" }, Enumerable.Range(0, onePlay.childCount).Select(i => onePlay.GetChild(i).name));
		Assert.Equal("3\n(12.5%)", Label(popup, "bg/Group_Best/MyInfo/pf_Item/Info/txt_rank"));
		Assert.Equal("Player1", Label(popup, "bg/Group_Best/MyInfo/pf_Item/Info/txt_nick"));
		Assert.Equal(csNumericaDef.GetCoinsToText(4200), Label(popup, "bg/Group_Best/MyInfo/pf_Item/Info/txt_score"));
		Assert.Equal("7\n(0%)", Label(popup, "bg/Group_OnePlay/MyInfo/pf_Item/Info/txt_rank"));
		DateTime start = new DateTime(2024, 3, 1), end = new DateTime(2024, 3, 31, 23, 59, 59);
		string seasonText = string.Format(csLanguageMng.GetText("T_240"), 2024, 3, 1, start.ToShortTimeString(), 2024, 3, 31, end.ToShortTimeString());
		Assert.Equal(seasonText, periodText.GetComponent<UILabel>().text);

		// a further page with no rows: the page stays and nothing is added
		Reply("Ranking/Season_Total_Ranking.asp", period + "|ranking=3,rank_range=12.5,nick_name=Someone,total_chip=4200");
		csGroupRankItems_Best group = best.parent.GetComponent<csGroupRankItems_Best>();
		best.FindChild("btmore_best/bt_more").SendMessage("OnClick");
		Frames(1);
		Assert.True(RunUntil(() => csWWWiki.RECV));
		Frames(3);
		Assert.Equal(1, csGroupRankItems_Best.PAGE);
		Assert.Equal(3, best.childCount);
		// so the next page asked is still page 2
		Reply("Ranking/Season_Total_Ranking.asp", period + "|ranking=3,rank_range=12.5,nick_name=Someone,total_chip=4200|ranking=11,rank_range=80,nick_name=Late,total_chip=100");
		best.FindChild("btmore_best/bt_more").SendMessage("OnClick");
		Assert.True(RunUntil(() => best.childCount == 4));
		Assert.Equal(2, csGroupRankItems_Best.PAGE);
		Assert.Equal(-71f * 2, best.FindChild("11").localPosition.y);

		// the hall of fame fails: the season stays, with its reward button
		GameObject btReward = popup.transform.FindChild("bg/bt_RankReward").gameObject;
		popup.transform.FindChild("bg/bt_FameHall").SendMessage("OnClick");
		Assert.True(RunUntil(() => csWWWiki.RECV));
		Frames(2);
		Assert.Equal(csFlagDef.enRANK_KIND.SEASON, csPopupRank.RANK_KIND);
		Assert.True(btReward.activeSelf);

		// the hall of fame: its record 0 is not a period, my rank has no percent
		Reply("Ranking/Total_Ranking.asp", "start_date=2030-01-01 00:00:00,end_date=2030-01-31 00:00:00,now_date=2030-01-02 00:00:00"
			+ "|ranking=5,rank_range=40,nick_name=Someone,total_chip=123|ranking=1,rank_range=1,nick_name=Legend,total_chip=99999");
		Reply("Ranking/Total_Max_Ranking.asp", "x=1,y=2,z=3|ranking=6,rank_range=50,nick_name=Someone,max_chip=10|ranking=1,rank_range=1,nick_name=Big,max_chip=5000");
		popup.transform.FindChild("bg/bt_FameHall").SendMessage("OnClick");
		Assert.True(RunUntil(() => !btReward.activeSelf));
		Frames(1);
		Assert.Equal(csFlagDef.enRANK_KIND.FAMEHALL, csPopupRank.RANK_KIND);
		Assert.Equal("5", Label(popup, "bg/Group_Best/MyInfo/pf_Item/Info/txt_rank"));
		Assert.Equal("6", Label(popup, "bg/Group_OnePlay/MyInfo/pf_Item/Info/txt_rank"));
		Assert.Equal("Legend", Label(best.FindChild("1").gameObject, "Info/txt_nick"));
		Assert.Equal("Big", Label(onePlay.FindChild("1").gameObject, "Info/txt_nick"));
		Assert.Equal(csLanguageMng.GetText("T_318"), periodText.GetComponent<UILabel>().text);

		// closed and opened again on the season: the period is still the season's
		popup.transform.FindChild("bg/bt_close").SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NONE));
		UnityEngine.Object.FindObjectOfType<csPopupMng_Lobby>().ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.RANK, null);
		Frames(2);
		Assert.Equal(seasonText, periodText.GetComponent<UILabel>().text);
	}

	// ---------------------------------------------------------------------------------------
	[Fact]
	public void MailRepliesCountEightFieldRecordsAndShowEachRewardKind()
	{
		UseReplies();
		csMyInvenData.MAIL_COUNT = -1;
		csMyInvenData.REVIEW_EDIT = true;
		csBtLinkApp.m_ArrLinkInfo.Clear();
		((System.Collections.Queue)typeof(csLobbyManager).GetField("m_QPopup", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		csGroupPostItems.ClearAndAdd(new System.Collections.ArrayList());
		csMyInvenData.MYDEALER_INFO.SelectedDealer(1);
		Bundle(Server, PATCHINFO_KIND.MAINMENU, "dealer_a", "linkapp");

		// the server's clock runs a day ahead of the phone's
		DateTime now = DateTime.Now, serv = now.AddDays(1);
		string times = "," + D(now) + "," + D(serv.AddDays(2).AddHours(2).AddMinutes(30)) + "," + D(serv);
		var mails = new List<string>();
		for (int kind = 1; kind <= 7; ++kind)
			mails.Add((100 + kind) + ",9" + kind + "," + (kind + 1) + "," + kind + "," + (kind == 1 ? 5000 : kind * 10) + times);
		mails.Add("108,98,1,1,100," + D(now) + "," + D(serv));		// 7 fields
		Reply("Post_Box_Read.asp", string.Join("|", mails));

		// the lobby's start asks for the badge count (Co_PostCheck)
		Scenes.Make("SEM", typeof(csSoundEffectMng));
		Application.LoadLevel("Scene_Lobby");
		Frames(1);
		Scenes.Make("LobbyDealer", typeof(UISprite), typeof(csLobbyDealerImg));
		GameObject btPost = Scenes.Make("bt_post", typeof(csBtPost));
		GameObject txtCnt = At(btPost, "bg_cnt/txt_cnt", typeof(UILabel));
		Child(Scenes.Make("Popup_Post", typeof(csPopupPost)), "bg");
		At(Scenes.Make("Post"), "bg/Background", typeof(BoxCollider));
		GameObject empty = Scenes.Make("post_empty");
		GameObject cam = Scenes.Make("Cam_Scroll_Post", typeof(Camera), typeof(UIDraggableCamera), typeof(UIViewportEx));
		cam.GetComponent<UIViewportEx>().sourceCamera = cam.GetComponent<Camera>();
		GameObject view = Scenes.Make("ViewUI_POST");
		Child(view, "Offset");
		view.AddComponent<csGroupPostItems>();
		GameObject gain = Scenes.Make("PopupGainItem", typeof(csPopupGainItemInfo));
		At(gain, "Group_Post_GainItem/bg/touch_bg");
		GameObject ico = At(gain, "Group_Post_GainItem/bg/inner_bg/ico", typeof(UISprite));
		GameObject context2 = At(gain, "Group_Post_GainItem/bg/inner_bg/context2", typeof(UILabel));
		GameObject btOk = At(gain, "Group_Post_GainItem/bg/inner_bg/bt_ok", typeof(csBtOkGainItem));
		Assert.True(RunUntil(() => csMyInvenData.MAIL_COUNT >= 0));
		Assert.Equal(7, csMyInvenData.MAIL_COUNT);
		Frames(1);
		Assert.Equal("+7", txtCnt.GetComponent<UILabel>().text);

		// the list (csBtPost's parse): one row a mail, its kind's text and icon
		btPost.SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.POST));
		Transform offset = view.transform.FindChild("Offset");
		Assert.True(RunUntil(() => offset.childCount == 7, 60));
		Frames(2);
		string[] texts = { "T_193", "T_194", "T_195", "T_196", "T_197", "T_198", "T_199" };
		string[] icons = { "mailpopup_chip", "mailpopup_luby", "shoplist_potion", "shoplist_potion", "shoplist_charming", "shoplist_charming02", "mailpopup_key" };
		for (int kind = 1; kind <= 7; ++kind)
		{
			Transform row = offset.FindChild((100 + kind).ToString());
			string count = (kind == 1) ? csNumericaDef.GetCoinsToText(5000) : (kind * 10).ToString();
			Assert.Equal(string.Format(csLanguageMng.GetText(texts[kind - 1]), count), Label(row.gameObject, "info/txt_context2"));
			Assert.Equal(icons[kind - 1], row.FindChild("bt_reward/ico").GetComponent<UISprite>().spriteName);
		}
		Assert.Equal(csLanguageMng.GetText("T_186"), Label(offset.FindChild("101").gameObject, "info/txt_context1"));
		Assert.Equal(csLanguageMng.GetText("T_192"), Label(offset.FindChild("107").gameObject, "info/txt_context1"));
		// time left on the server's clock; a ruby mail (context 3) has no limit
		Assert.Equal(string.Format(csLanguageMng.GetText("T_200"), "2" + csLanguageMng.GetText("T_201") + " 2" + csLanguageMng.GetText("T_202")), Label(offset.FindChild("101").gameObject, "time"));
		Assert.Equal(string.Format(csLanguageMng.GetText("T_200"), csLanguageMng.GetText("T_330")), Label(offset.FindChild("102").gameObject, "time"));
		Assert.False(empty.activeSelf);

		// a ruby mail claimed: its count shown as a plain number
		offset.FindChild("102/bt_reward").SendMessage("OnClick");
		Assert.True(RunUntil(() => context2.activeInHierarchy));
		Assert.Equal(string.Format(csLanguageMng.GetText("T_194"), "20"), context2.GetComponent<UILabel>().text);
		Assert.Equal("mailpopup_luby", ico.GetComponent<UISprite>().spriteName);

		// OK reloads the list (csGroupPostItems' parse): the short record is dropped
		Reply("Post_Box_Read.asp", "201,99,9,7,1" + times + "|202,1,2");
		btOk.SendMessage("OnClick");
		Assert.True(RunUntil(() => offset.childCount == 1 && csMyInvenData.MAIL_COUNT == 1));
		Frames(2);
		Assert.Equal(csLanguageMng.GetText("T_334"), Label(offset.FindChild("201").gameObject, "info/txt_context1"));
		Assert.Equal("+1", txtCnt.GetComponent<UILabel>().text);

		// an empty box answers "none": no rows, the empty notice, a 0 badge
		Reply("Post_Box_Read.asp", "none");
		offset.FindChild("201/bt_reward").SendMessage("OnClick");
		Assert.True(RunUntil(() => context2.activeInHierarchy));
		btOk.SendMessage("OnClick");
		Assert.True(RunUntil(() => offset.childCount == 0 && csMyInvenData.MAIL_COUNT == 0));
		Frames(1);
		Assert.True(empty.activeSelf);
		Assert.Equal("0", txtCnt.GetComponent<UILabel>().text);
	}
}

// A round whose reply carries buffs: the client adds the same bonus to the win as the server pays.
public class PayoutBuffTests : InGameTest
{
	static readonly FieldInfo FeverApply = typeof(csFeverGauge).GetField("m_bFeverApply", BindingFlags.NonPublic | BindingFlags.Static);

	public override void Dispose()
	{
		FeverApply.SetValue(null, false);
		csFeverData.Reset();
		csMyInvenData.VIP_LV = 0;
		base.Dispose();
	}

	[Fact]
	public void BuffsFromTheReplyRaiseTheWinAsTheServerPaysIt()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MIDDLE);
		csMyInvenData.VIP_LV = 0;
		lock (Server.State)
		{
			Me.RubiesCharged = 200;		// VIP 3 on the server: 3%
			Me.BuffStart = DateTime.Now.AddHours(-1);
			Me.BuffEnd = DateTime.Now.AddHours(1);		// the drink: 10%
			Me.CharmLevel = 20;		// 50% on the 10% roll
		}
		// a fever roll of 20% as csPopupFever leaves it
		csFeverData.FEVER_PERCENT = 0.2;
		FeverApply.SetValue(null, true);
		UILabel chips = Child(UiRoot, "txt_gamechip", typeof(UILabel), typeof(csGameChipCnt)).GetComponent<UILabel>();
		WaitForBetting();
		lock (Server.State)
		{
			Server.State.ForcedDeals.Enqueue(4463);		// B
			// a seed whose first roll of 100 lands in the charm's 10%
			int seed = 0;
			while (new System.Random(seed).Next(100) >= 10)
				++seed;
			Server.State.Rng = new System.Random(seed);
		}

		Press("bt_banker");
		Click("bt_chip_3");		// 500
		Press("bt_tie");
		Click("bt_chip_1");		// 50
		Click("bt_ok");
		GameObject bankerWon = Find("Result_Effects").transform.FindChild("banker").gameObject;
		Assert.True(RunUntil(() => bankerWon.activeSelf, 3000));

		// the percents are the reply's
		Assert.Equal(0.03m, Player.VIPBUFF_PERCENT);
		Assert.Equal(0.1m, Player.LIQUIDBUFF_PERCENT);
		Assert.Equal(0.2m, Player.FEVER_PERCENT);
		Assert.Equal(0.5m, Player.CHARMBUFF_PERCENT);
		Assert.Equal(0m, Player.DEALERBUFF_PERCENT);
		Assert.Equal(0.83m, Player.DIVRATE_PERCENT);
		string reply;
		lock (Server.State)
			reply = Server.State.LastBetReply;
		decimal serverWin = decimal.Parse(reply.Split('|').First(f => f.StartsWith("winner_chip_01=")).Split('=')[1], CultureInfo.InvariantCulture) / 1000m;
		// banker 500 less 5% is 475 on both sides; 83% of the stake (415) on top; the tie 50 lost
		Assert.Equal(475m, serverWin);
		Assert.Equal(serverWin, Player.WINNERCHIP_1);
		Assert.Equal(915m, Player.GAINCHIP_PB);
		Assert.Equal(-50m, Player.GAINCHIP_TIE);

		Assert.True(RunUntil(() => !csInGameManager.PLAYING, 3000));
		decimal serverChips;
		lock (Server.State)
			serverChips = Me.GameChip / 1000m;
		Assert.Equal(10000m + 475m + 415m - 50m, serverChips);
		Assert.Equal(serverChips, csMyInvenData.GAMECHIP_CNT);
		Frames(1);
		Assert.Equal(csNumericaDef.GetCoinsToText(serverChips * 1000m) + csLanguageMng.GetText("T_178"), chips.text);
	}
}
