using System.Collections;
using UnityEngine;
using Xunit;

public class DealerRulesTests : EngineTest
{
	static csDealer_IMSI Deal(params int[] nums)
	{
		csDealer_IMSI dealer = Scenes.Make("Dealer", typeof(csDealer_IMSI)).GetComponent<csDealer_IMSI>();
		ArrayList cards = new ArrayList();
		foreach (int n in nums)
			cards.Add(new csCard.st_Card_Info(n, csFlagDef.en_CARD_SHAPE.SPADE));
		dealer.IMSI_Card_Shuffle(cards);
		dealer.IMSI_CalcScorePlayer(2);
		dealer.IMSI_CalcScoreBanker(2);
		return dealer;
	}

	[Fact]
	public void BankerThirdCardFollowsThePlayersThirdCard()
	{
		// player 2+3=5 draws an 8; banker 1+2=3 stands on a player's 8, whatever its own third card
		csDealer_IMSI dealer = Deal(2, 3, 8, 1, 2, 4);
		Assert.False(dealer.CheckNaturalNum());
		Assert.True(dealer.IsGetThirdCard_Player());
		Assert.False(dealer.IMSI_IsGetThirdCard_Banker());
		Assert.False(dealer.IsGetThirdCard_Banker());

		// banker 4 draws on a player's 2..7 and stands on 8, 9, 1 and faces
		Assert.True(Deal(2, 3, 7, 1, 3, 8).IMSI_IsGetThirdCard_Banker());
		Assert.False(Deal(2, 3, 1, 1, 3, 5).IMSI_IsGetThirdCard_Banker());
	}

	[Fact]
	public void PlayerStandingOnSixOrSevenLeavesTheBankerOnFiveOrLess()
	{
		Assert.False(Deal(3, 4, 9, 2, 3, 9).IsGetThirdCard_Player());
		Assert.True(Deal(3, 4, 9, 2, 3, 9).IMSI_IsGetThirdCard_Banker());
		Assert.False(Deal(3, 3, 9, 3, 3, 9).IMSI_IsGetThirdCard_Banker());
	}

	[Fact]
	public void NaturalScoresAndFaceCardsCountZero()
	{
		csDealer_IMSI dealer = Deal(13, 8, 1, 12, 11, 1);
		Assert.True(dealer.CheckNaturalNum());
		Assert.Equal(csFlagDef.en_BAT_CHOICE.PLAYER, dealer.GameResult());
		Assert.Equal(csFlagDef.en_BAT_CHOICE.TIE, Deal(10, 7, 1, 3, 4, 1).GameResult());
	}
}
