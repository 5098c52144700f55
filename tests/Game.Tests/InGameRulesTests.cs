/*
 * Checks baccarat rules by reading csDealer after a known deal, and table values from
 * csNumericaDef, csFeverData and csMyInvenData. Dealer loads the in-game scene and waits until
 * ch_dealer carries its dealer component and collider. Deal then lays six card numbers as the
 * player's three and the banker's three, and counts both two-card scores. The facts cover the
 * mod-10 scoring, naturals, both third-card rules, the result and which bet choices win it, and
 * which cards stay hidden for a bet and open option. InGameTableRulesTests needs no scene: chip
 * values, bet ranges, buff percentages, the fever cap and the insurance.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class InGameRulesTests : InGameTest
{
	// The scene's dealer, once its Start has linked the cards and score labels.
	csDealer Dealer()
	{
		LoadInGame(csFlagDef.en_BACCARATROOM.MINI);
		// ch_dealer is built bare in LoadInGame, so this waits up to 600 frames until the loaded
		// scene has added both components.
		Assert.True(RunUntil(() => Find("ch_dealer").GetComponent<csDealer>() != null && Find("ch_dealer").GetComponent<BoxCollider2D>() != null, 600));
		return Find("ch_dealer").GetComponent<csDealer>();
	}

	// Player 1..3 then banker 1..3; both two-card scores counted, as Co_GiveCard does.
	static csDealer Deal(csDealer dealer, params int[] nums)
	{
		ArrayList cards = new ArrayList();
		foreach (int n in nums)
			cards.Add(new csCard.st_Card_Info(n, csFlagDef.en_CARD_SHAPE.HEART));
		dealer.Card_Shuffle(cards);
		// Only the first two cards of each side are counted here; a fact counts the player's third
		// with CalcScorePlayer(3).
		dealer.CalcScorePlayer(2);
		dealer.CalcScoreBanker(2);
		return dealer;
	}

	[Fact]
	public void ScoresCountFacesAsZeroAndKeepTheLastDigit()
	{
		// Player 7+8 = 15 -> 5; banker 13 and 10 count as 0 each -> 0; 9 and 12 are the third
		// cards.
		csDealer d = Deal(Dealer(), 7, 8, 9, 13, 10, 12);
		Assert.Equal(5, d.SCORE_PLAYER);
		Assert.Equal(0, d.SCORE_BANKER);
		d.CalcScorePlayer(3);
		Assert.Equal(4, d.SCORE_PLAYER);				// (7+8)%10 + 9 -> 4
		// The player score label under Group_Score shows the recount.
		Assert.Equal("4", UiRoot.transform.Find("Group_Score/P_Score").GetComponent<UILabel>().text);
		// SCORE_PLAYER_2TH keeps the two-card score 5 after the third card is counted.
		Assert.Equal(5, d.SCORE_PLAYER_2TH);
		Assert.Equal(9, d.GetCardNumToScore(9));
		Assert.Equal(0, d.GetCardNumToScore(11));
		// Player 4 against banker 0 gives PLAYER.
		Assert.Equal(csFlagDef.en_BAT_CHOICE.PLAYER, d.GameResult());
	}

	[Fact]
	public void NaturalAndThePlayersThirdCard()
	{
		csDealer d = Dealer();
		Assert.True(Deal(d, 4, 4, 1, 1, 1, 1).CheckNaturalNum());		// player 8
		Assert.True(Deal(d, 1, 1, 1, 9, 10, 1).CheckNaturalNum());		// banker 9
		// Player 3+4 = 7 and banker 1+1 = 2: neither is a natural.
		Assert.False(Deal(d, 3, 4, 1, 1, 1, 1).CheckNaturalNum());
		Assert.True(Deal(d, 2, 3, 1, 1, 1, 1).IsGetThirdCard_Player());	// 5 draws
		Assert.False(Deal(d, 3, 3, 1, 1, 1, 1).IsGetThirdCard_Player());	// 6 stands
		Assert.False(Deal(d, 3, 4, 1, 1, 1, 1).IsGetThirdCard_Player());	// 7 stands
	}

	[Fact]
	public void BankersThirdCardFollowsThePlayersThirdCard()
	{
		csDealer d = Dealer();
		// player stood on 6/7: banker draws on 5, stands on 6
		Assert.True(Deal(d, 3, 3, 9, 2, 3, 1).IsGetThirdCard_Banker());
		Assert.False(Deal(d, 3, 4, 9, 3, 3, 1).IsGetThirdCard_Banker());
		// player drew: banker 3 stands only on an 8
		Assert.False(Deal(d, 1, 1, 8, 1, 2, 1).IsGetThirdCard_Banker());
		// The same banker 3 draws when the player's third card is 9.
		Assert.True(Deal(d, 1, 1, 9, 1, 2, 1).IsGetThirdCard_Banker());
		// banker 4 draws on 2..7, stands on a 10 (the raw card number)
		Assert.True(Deal(d, 1, 1, 2, 1, 3, 1).IsGetThirdCard_Banker());
		// A 10 counts as 10 here, outside 2..7, so banker 4 stands.
		Assert.False(Deal(d, 1, 1, 10, 1, 3, 1).IsGetThirdCard_Banker());
		// banker 5 draws on 4..7; banker 6 only on 6/7; banker 7 stands
		Assert.True(Deal(d, 1, 1, 4, 2, 3, 1).IsGetThirdCard_Banker());
		Assert.False(Deal(d, 1, 1, 3, 2, 3, 1).IsGetThirdCard_Banker());
		// Banker 3+3 = 6 draws on a 7 and stands on a 5 in the next line.
		Assert.True(Deal(d, 1, 1, 7, 3, 3, 1).IsGetThirdCard_Banker());
		Assert.False(Deal(d, 1, 1, 5, 3, 3, 1).IsGetThirdCard_Banker());
		// Banker 3+4 = 7 stands even after the player drew a 6.
		Assert.False(Deal(d, 1, 1, 6, 3, 4, 1).IsGetThirdCard_Banker());
	}

	[Fact]
	public void ResultAndWhichBetsWinIt()
	{
		// Player 3+4 = 7 against banker 2+5 = 7 is a tie.
		csDealer d = Deal(Dealer(), 3, 4, 1, 2, 5, 1);
		Assert.Equal(csFlagDef.en_BAT_CHOICE.TIE, d.GameResult());
		// Player 1+1 = 2 against banker 7 gives BANKER; d keeps this last deal.
		Assert.Equal(csFlagDef.en_BAT_CHOICE.BANKER, Deal(d, 1, 1, 1, 2, 5, 1).GameResult());
		// A combined choice paired with one of its own sides counts as good; two different single
		// sides do not.
		Assert.True(d.IsGoodChoicePlayer(csFlagDef.en_BAT_CHOICE.TIE, csFlagDef.en_BAT_CHOICE.BANKER_TIE));
		Assert.True(d.IsGoodChoicePlayer(csFlagDef.en_BAT_CHOICE.PLAYER, csFlagDef.en_BAT_CHOICE.PLAYER_TIE));
		Assert.False(d.IsGoodChoicePlayer(csFlagDef.en_BAT_CHOICE.BANKER, csFlagDef.en_BAT_CHOICE.PLAYER));
		Assert.False(d.IsGoodChoicePlayer(csFlagDef.en_BAT_CHOICE.PLAYER, csFlagDef.en_BAT_CHOICE.TIE));
	}

	[Fact]
	public void HiddenCardsFollowTheBetAndTheOpenOption()
	{
		csDealer d = Dealer();
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.SLIDE);
		// With SLIDE and a player bet, only the player's second card is hidden.
		d.SetFinalChoice(csFlagDef.en_BAT_CHOICE.PLAYER);
		Assert.False(d.CheckHiddenCard("player", 1));
		Assert.True(d.CheckHiddenCard("player", 2));
		Assert.False(d.CheckHiddenCard("banker", 2));
		// a tie bet hides the banker's second card against a natural player, and its third card
		Deal(d, 4, 4, 1, 1, 1, 1);
		d.SetFinalChoice(csFlagDef.en_BAT_CHOICE.TIE);
		Assert.True(d.CheckHiddenCard("banker", 2));
		Assert.True(d.CheckHiddenCard("banker", 3));
		Assert.False(d.CheckHiddenCard("player", 3));
		// Under AUTO the banker's third card is no longer hidden.
		csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.AUTO);
		Assert.False(d.CheckHiddenCard("banker", 3));
	}
}

public class InGameTableRulesTests
{
	[Fact]
	public void ChipValuesAndBetRangesByRoom()
	{
		// The coin value depends on both room and chip kind; room NONE or CHIP_MAX gives 0.
		Assert.Equal(10m, csNumericaDef.GetChipKindToCoin(csFlagDef.en_BACCARATROOM.MINI, csFlagDef.enCHIP_KIND.CHIP_3));
		Assert.Equal(5000m, csNumericaDef.GetChipKindToCoin(csFlagDef.en_BACCARATROOM.MIDDLE, csFlagDef.enCHIP_KIND.CHIP_5));
		Assert.Equal(100000000000m, csNumericaDef.GetChipKindToCoin(csFlagDef.en_BACCARATROOM.LARGE, csFlagDef.enCHIP_KIND.CHIP_5));
		Assert.Equal(0m, csNumericaDef.GetChipKindToCoin(csFlagDef.en_BACCARATROOM.NONE, csFlagDef.enCHIP_KIND.CHIP_1));
		Assert.Equal(0m, csNumericaDef.GetChipKindToCoin(csFlagDef.en_BACCARATROOM.MINI, csFlagDef.enCHIP_KIND.CHIP_MAX));

		int max = 0, min = 0, tieMax = 0, tieMin = 0;
		// The four results come back through ref in the order max, min, tieMax, tieMin.
		csNumericaDef.GetBatCoinRange(csFlagDef.en_BACCARATROOM.MIDDLE, ref max, ref min, ref tieMax, ref tieMin);
		Assert.Equal(new[] { 5000, 50, 500, 50 }, new[] { max, min, tieMax, tieMin });
		csNumericaDef.GetBatCoinRange(csFlagDef.en_BACCARATROOM.LARGE, ref max, ref min, ref tieMax, ref tieMin);
		// The large room returns -1 for both maxima.
		Assert.Equal(new[] { -1, 1000, -1, 100 }, new[] { max, min, tieMax, tieMin });
	}

	[Fact]
	public void CharmAndLiquidBuffTables()
	{
		Assert.Equal(0.5f, csNumericaDef.GetCharmBuffApplyPercent(csFlagDef.BUFF_CHARM.LV_20));
		Assert.Equal(0.12f, csNumericaDef.GetCharmBuffApplyPercent(csFlagDef.BUFF_CHARM.LV_11));
		Assert.Equal(0.05f, csNumericaDef.CharmBuff_ReinForcePercent(csFlagDef.BUFF_CHARM.LV_19));
		Assert.Equal(0f, csNumericaDef.CharmBuff_ReinForcePercent(csFlagDef.BUFF_CHARM.LV_1));
		// A time an hour ahead, as an OLE Automation date, gives 0.1; an hour past gives 0.
		Assert.Equal(0.1f, csNumericaDef.GetLiquidBuffApplyPercent(DateTime.Now.AddHours(1).ToOADate()));
		Assert.Equal(0f, csNumericaDef.GetLiquidBuffApplyPercent(DateTime.Now.AddHours(-1).ToOADate()));
	}

	[Fact]
	public void FeverGaugeStopsAtTheVipCap()
	{
		// VIP 6 caps the gauge at 5, so eight increases stop at 5; VIP 0 allows 15.
		csMyInvenData.VIP_LV = 6;
		csFeverData.Reset();
		for (int i = 0; i < 8; ++i)
			csFeverData.Increase();
		Assert.Equal(5, csFeverData.GetGauge());
		csMyInvenData.VIP_LV = 0;
		Assert.Equal(15, csFeverData.GetMaxGauge());
	}

	[Fact]
	public void ChipsRaiseTheInsuranceAndNeverGoBelowZero()
	{
		csMyInvenData.INSURANCE_CNT = 0;
		csMyInvenData.GAMECHIP_CNT = 25000;				// 25000/1000*100 = 2500 -> 2000
		Assert.Equal(2000m, csMyInvenData.INSURANCE_CNT);
		csMyInvenData.GAMECHIP_CNT = 9000;				// 900 is below what it holds
		Assert.Equal(2000m, csMyInvenData.INSURANCE_CNT);

		csMyInvenData.RANKCHIP_CNT = 100;
		// A change of -10000 against 2000 game chips and 100 rank chips leaves both at 0.
		csMyInvenData.ChangeValueChip(-10000);
		Assert.Equal(0m, csMyInvenData.GAMECHIP_CNT);
		Assert.Equal(0m, csMyInvenData.RANKCHIP_CNT);
	}
}
