using UnityEngine;
using System.Collections;

/// <summary>
/// 게임 플레이어 ("GamePlayer"): 배팅 상태와 배팅 버튼(영역 선택, 칩, 확인, 취소, 재배팅) 처리.
/// 칩 수는 csMyInvenData.GAMECHIP_CNT 와 같은 단위(1000칩)로 가진다.
/// 플레이어/뱅커 칩(PB)과 타이 칩(TIE)을 따로 걸 수 있고, 확인 시 둘을 합쳐 최종 선택(P, B, T, PT, BT)을 만든다.
/// </summary>
public class csPlayer : MonoBehaviour
{
	private csInGameManager				m_ComInGameMng = null;

	// 지금 누른 배팅 영역 (PLAYER, BANKER, TIE) : 칩은 이 영역에 걸린다.
	private csFlagDef.en_BAT_CHOICE		m_enBatChoice_NowSel	= csFlagDef.en_BAT_CHOICE.NONE;
	// PB 칩이 걸린 쪽 (PLAYER 또는 BANKER)
	private csFlagDef.en_BAT_CHOICE		m_enBatChoice_PB		= csFlagDef.en_BAT_CHOICE.NONE;
	// 확인된 배팅 (재배팅은 이 값을 다시 건다)
	private csFlagDef.en_BAT_CHOICE		m_enBatChoice_Final		= csFlagDef.en_BAT_CHOICE.NONE;
	// 판 결과
	private csFlagDef.en_BAT_CHOICE		m_enChoiceResult		= csFlagDef.en_BAT_CHOICE.NONE;

	private decimal		m_dcBatCoin_PB			= 0;
	private decimal		m_dcBatCoin_Tie			= 0;
	private decimal		m_dcBatCoin_PB_Final	= 0;
	private decimal		m_dcBatCoin_Tie_Final	= 0;

	// 버프 (서버 응답으로 덮어씀)
	private decimal		m_dcVIPBuff		= 0;
	private decimal		m_dcCharmBuff	= 0;
	private decimal		m_dcDealerBuff	= 0;
	private decimal		m_dcLiquidBuff	= 0;
	private decimal		m_dcFever		= 0;
	private decimal		m_dcDivRate		= 0;

	// 판 결과 칩 (csInGameManager 가 계산해 넣는다)
	private decimal		m_dcGainChip_PB		= 0;
	private decimal		m_dcGainChip_Tie	= 0;
	private decimal		m_dcWinnerChip_1	= 0;
	private decimal		m_dcWinnerChip_2	= 0;

	private bool		m_bChipResultDirect	= false;

	public csFlagDef.en_BAT_CHOICE BAT_CHOICE_NOWSEL	{ get { return m_enBatChoice_NowSel; } }
	public csFlagDef.en_BAT_CHOICE BAT_CHOICE_FINAL		{ get { return m_enBatChoice_Final; } }
	public csFlagDef.en_BAT_CHOICE CHOICE_RESULT
	{
		get { return m_enChoiceResult; }
		set { m_enChoiceResult = value; }
	}

	public decimal BATCOIN_PB			{ get { return m_dcBatCoin_PB; } }
	public decimal BATCOIN_TIE			{ get { return m_dcBatCoin_Tie; } }
	public decimal BATCOIN_PB_FINAL		{ get { return m_dcBatCoin_PB_Final; } }
	public decimal BATCOIN_TIE_FINAL	{ get { return m_dcBatCoin_Tie_Final; } }

	public decimal VIPBUFF_PERCENT		{ get { return m_dcVIPBuff; }		set { m_dcVIPBuff = value; } }
	public decimal CHARMBUFF_PERCENT	{ get { return m_dcCharmBuff; }		set { m_dcCharmBuff = value; } }
	public decimal DEALERBUFF_PERCENT	{ get { return m_dcDealerBuff; }	set { m_dcDealerBuff = value; } }
	public decimal LIQUIDBUFF_PERCENT	{ get { return m_dcLiquidBuff; }	set { m_dcLiquidBuff = value; } }
	public decimal FEVER_PERCENT		{ get { return m_dcFever; }			set { m_dcFever = value; } }
	public decimal DIVRATE_PERCENT		{ get { return m_dcDivRate; }		set { m_dcDivRate = value; } }

	public decimal GAINCHIP_PB			{ get { return m_dcGainChip_PB; }	set { m_dcGainChip_PB = value; } }
	public decimal GAINCHIP_TIE			{ get { return m_dcGainChip_Tie; }	set { m_dcGainChip_Tie = value; } }
	public decimal WINNERCHIP_1			{ get { return m_dcWinnerChip_1; }	set { m_dcWinnerChip_1 = value; } }
	public decimal WINNERCHIP_2			{ get { return m_dcWinnerChip_2; }	set { m_dcWinnerChip_2 = value; } }

	// 결과 칩 연출 중
	public bool IS_CHIP_RESULT_DIRECT	{ get { return m_bChipResultDirect; } }

	void Start()
	{
		m_ComInGameMng = FindObjectOfType<csInGameManager>();

		m_enBatChoice_Final		= csFlagDef.en_BAT_CHOICE.NONE;
		m_dcBatCoin_PB_Final	= 0;
		m_dcBatCoin_Tie_Final	= 0;

		ResetGame();
	}

	/********
	 * 배팅 영역 선택 (버튼 이름에 player, banker, tie)
	 ********/
	public void SelectBatChoice(string StrName)
	{
		if(csInGameManager.PLAYING)
			return;

		csFlagDef.en_BAT_CHOICE choice = GetBatChoice_Name(StrName);
		if(choice == csFlagDef.en_BAT_CHOICE.NONE)
			return;

		// 플레이어 <-> 뱅커를 바꾸면 걸어둔 PB 칩은 새로 고른 쪽으로 간다.
		if(choice != csFlagDef.en_BAT_CHOICE.TIE)
			m_enBatChoice_PB = choice;

		m_enBatChoice_NowSel = choice;
	}

	/********
	 * 칩 걸기 (버튼 이름의 숫자 1~5 = 칩 종류, max = 걸 수 있는 만큼)
	 ********/
	public void BattingChip(string StrName)
	{
		if(csInGameManager.PLAYING)
			return;

		// 배팅 영역을 먼저 골라야 한다.
		if(m_enBatChoice_NowSel == csFlagDef.en_BAT_CHOICE.NONE)
			return;

		csFlagDef.enCHIP_KIND enKind;
		if(!GetChipKind_Name(StrName, out enKind))
			return;

		int nMax = 0, nMin = 0, nTieMax = 0, nTieMin = 0;
		csNumericaDef.GetBatCoinRange(csInGameManager.BACCARAT_ROOM, ref nMax, ref nMin, ref nTieMax, ref nTieMin);

		bool bTie			= (m_enBatChoice_NowSel == csFlagDef.en_BAT_CHOICE.TIE);
		decimal dcNow		= bTie ? m_dcBatCoin_Tie : m_dcBatCoin_PB;
		int nLimit			= bTie ? nTieMax : nMax;		// -1 : 한도 없음
		decimal dcFree		= csMyInvenData.GAMECHIP_CNT - (m_dcBatCoin_PB + m_dcBatCoin_Tie);	// 아직 안 건 칩

		decimal dcAdd = 0;
		if(enKind == csFlagDef.enCHIP_KIND.CHIP_MAX)
		{
			// 방 한도와 가진 칩 안에서 최대로
			dcAdd = dcFree;
			if(nLimit >= 0 && dcNow + dcAdd > nLimit)
				dcAdd = nLimit - dcNow;
			dcAdd = decimal.Floor(dcAdd);
		}
		else
		{
			// 칩은 통째로만: 한도를 넘거나 가진 칩보다 많으면 안 걸린다.
			dcAdd = csNumericaDef.GetChipKindToCoin(csInGameManager.BACCARAT_ROOM, enKind);
			if(nLimit >= 0 && dcNow + dcAdd > nLimit)
				dcAdd = 0;
			if(dcAdd > dcFree)
				dcAdd = 0;
		}

		if(dcAdd <= 0)
			return;

		if(bTie)
			m_dcBatCoin_Tie += dcAdd;
		else
			m_dcBatCoin_PB += dcAdd;

		Debug.Log("[Player] bat " + csFlagDef.GetString_BatChoice(m_enBatChoice_PB) + ":" + m_dcBatCoin_PB + " T:" + m_dcBatCoin_Tie);
	}

	/********
	 * 배팅 확인 : 최종 배팅을 정하고 판을 시작한다.
	 ********/
	public void BatOKClick()
	{
		if(csInGameManager.PLAYING)
			return;

		// 배팅 버튼이 들어오는 중
		if(m_ComInGameMng == null)
			m_ComInGameMng = FindObjectOfType<csInGameManager>();
		if(m_ComInGameMng == null || m_ComInGameMng.ENABLE_BAT)
			return;

		if(m_enBatChoice_NowSel == csFlagDef.en_BAT_CHOICE.NONE)
			return;
		if(m_dcBatCoin_PB == 0 && m_dcBatCoin_Tie == 0)
			return;

		// 방의 최소 배팅
		int nMax = 0, nMin = 0, nTieMax = 0, nTieMin = 0;
		csNumericaDef.GetBatCoinRange(csInGameManager.BACCARAT_ROOM, ref nMax, ref nMin, ref nTieMax, ref nTieMin);
		if(m_dcBatCoin_PB > 0 && m_dcBatCoin_PB < nMin)
			return;
		if(m_dcBatCoin_Tie > 0 && m_dcBatCoin_Tie < nTieMin)
			return;

		// 가진 칩보다 많이 걸 수 없다.
		if(m_dcBatCoin_PB + m_dcBatCoin_Tie > csMyInvenData.GAMECHIP_CNT)
			return;

		if(m_dcBatCoin_PB > 0 && m_dcBatCoin_Tie > 0)
		{
			m_enBatChoice_Final = (m_enBatChoice_PB == csFlagDef.en_BAT_CHOICE.BANKER) ?
				csFlagDef.en_BAT_CHOICE.BANKER_TIE : csFlagDef.en_BAT_CHOICE.PLAYER_TIE;
		}
		else if(m_dcBatCoin_PB > 0)
		{
			m_enBatChoice_Final = m_enBatChoice_PB;
		}
		else
		{
			m_enBatChoice_Final = csFlagDef.en_BAT_CHOICE.TIE;
		}

		m_dcBatCoin_PB_Final	= m_dcBatCoin_PB;
		m_dcBatCoin_Tie_Final	= m_dcBatCoin_Tie;

		Debug.Log("[Player] bat ok " + csFlagDef.GetString_BatChoice(m_enBatChoice_Final) + " PB:" + m_dcBatCoin_PB_Final + " T:" + m_dcBatCoin_Tie_Final);

		// 판 시작 (서버 요청 -> 카드 배분)
		m_ComInGameMng.SendMessage("StartGiveCard");
	}

	/********
	 * 배팅 취소
	 ********/
	public void BatCancelClick()
	{
		if(csInGameManager.PLAYING)
			return;

		ClearBat();
	}

	/********
	 * 재배팅 : 지난 판의 최종 배팅을 다시 건다. (확인은 따로)
	 ********/
	public void RebatClick()
	{
		if(csInGameManager.PLAYING)
			return;

		if(m_enBatChoice_Final == csFlagDef.en_BAT_CHOICE.NONE)
			return;

		// 가진 칩이 모자라면 안 걸린다.
		if(m_dcBatCoin_PB_Final + m_dcBatCoin_Tie_Final > csMyInvenData.GAMECHIP_CNT)
			return;

		switch(m_enBatChoice_Final)
		{
		case csFlagDef.en_BAT_CHOICE.PLAYER:
		case csFlagDef.en_BAT_CHOICE.PLAYER_TIE:
			m_enBatChoice_PB = csFlagDef.en_BAT_CHOICE.PLAYER;
			break;
		case csFlagDef.en_BAT_CHOICE.BANKER:
		case csFlagDef.en_BAT_CHOICE.BANKER_TIE:
			m_enBatChoice_PB = csFlagDef.en_BAT_CHOICE.BANKER;
			break;
		default:
			m_enBatChoice_PB = csFlagDef.en_BAT_CHOICE.NONE;
			break;
		}

		m_dcBatCoin_PB	= m_dcBatCoin_PB_Final;
		m_dcBatCoin_Tie	= m_dcBatCoin_Tie_Final;

		m_enBatChoice_NowSel = (m_dcBatCoin_PB > 0) ? m_enBatChoice_PB : csFlagDef.en_BAT_CHOICE.TIE;

		Debug.Log("[Player] rebat " + csFlagDef.GetString_BatChoice(m_enBatChoice_Final) + " PB:" + m_dcBatCoin_PB + " T:" + m_dcBatCoin_Tie);
	}

	/********
	 * 결과 칩 연출 (IS_CHIP_RESULT_DIRECT 가 꺼질 때까지 csInGameManager 가 기다린다)
	 ********/
	public void ChipsResultDirect()
	{
		m_bChipResultDirect = true;
		StartCoroutine(Co_ChipsResultDirect());
	}

	private IEnumerator Co_ChipsResultDirect()
	{
		// 이긴 칩 = 배당(WINNERCHIP, 커미션 뺀 값) + 버프(GAINCHIP 에서 건 칩을 뺀 만큼), 진 칩은 딜러에게
		decimal dcGain = m_dcWinnerChip_1 + m_dcWinnerChip_2;
		if(m_dcGainChip_PB > 0)	dcGain += m_dcGainChip_PB - m_dcBatCoin_PB_Final;
		if(m_dcGainChip_Tie > 0)	dcGain += m_dcGainChip_Tie - m_dcBatCoin_Tie_Final;

		Debug.Log("[Player] result " + csFlagDef.GetString_BatChoice(m_enChoiceResult) + " / bat " + csFlagDef.GetString_BatChoice(m_enBatChoice_Final)
			+ " gain:" + dcGain + " (buff " + (m_dcDivRate * 100) + "%)");

		// 피버 게이지 : 피버를 쓴 판이면 비우고, 아니면 한 칸 올린다.
		if(csFeverGauge.FEVER_APPLY)
			csFeverData.Reset();
		else
			csFeverData.Increase();

		yield return new WaitForSeconds(1.0f);

		m_bChipResultDirect = false;
	}

	/********
	 * 판 리셋 (최종 배팅은 재배팅을 위해 남긴다)
	 ********/
	public void ResetGame()
	{
		ClearBat();

		m_enChoiceResult	= csFlagDef.en_BAT_CHOICE.NONE;

		m_dcVIPBuff			= 0;
		m_dcCharmBuff		= 0;
		m_dcDealerBuff		= 0;
		m_dcLiquidBuff		= 0;
		m_dcFever			= 0;
		m_dcDivRate			= 0;

		m_dcGainChip_PB		= 0;
		m_dcGainChip_Tie	= 0;
		m_dcWinnerChip_1	= 0;
		m_dcWinnerChip_2	= 0;
	}

	private void ClearBat()
	{
		m_enBatChoice_NowSel	= csFlagDef.en_BAT_CHOICE.NONE;
		m_enBatChoice_PB		= csFlagDef.en_BAT_CHOICE.NONE;
		m_dcBatCoin_PB			= 0;
		m_dcBatCoin_Tie			= 0;
	}

	private csFlagDef.en_BAT_CHOICE GetBatChoice_Name(string StrName)
	{
		string StrLow = StrName.ToLower();

		if(StrLow.Contains("player"))
			return csFlagDef.en_BAT_CHOICE.PLAYER;
		else if(StrLow.Contains("banker"))
			return csFlagDef.en_BAT_CHOICE.BANKER;
		else if(StrLow.Contains("tie"))
			return csFlagDef.en_BAT_CHOICE.TIE;

		return csFlagDef.en_BAT_CHOICE.NONE;
	}

	private bool GetChipKind_Name(string StrName, out csFlagDef.enCHIP_KIND enKind)
	{
		enKind = csFlagDef.enCHIP_KIND.CHIP_1;
		string StrLow = StrName.ToLower();

		if(StrLow.Contains("max"))
		{
			enKind = csFlagDef.enCHIP_KIND.CHIP_MAX;
			return true;
		}

		// 이름 속의 숫자 (chip_1, bt_chip_05 ...)
		string StrNum = string.Empty;
		for(int i = 0; i < StrLow.Length; ++i)
		{
			if(char.IsDigit(StrLow[i]))
				StrNum += StrLow[i];
		}
		if(StrNum.Length == 0 || StrNum.Length > 2)
			return false;

		int nNum = int.Parse(StrNum);
		if(nNum < (int)csFlagDef.enCHIP_KIND.CHIP_1 || nNum > (int)csFlagDef.enCHIP_KIND.CHIP_5)
			return false;

		enKind = (csFlagDef.enCHIP_KIND)nNum;
		return true;
	}
}
