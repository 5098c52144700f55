/*
 * Bet-confirm button that, outside a round, is enabled only when a side is chosen and PB or tie
 * holds some coin; during a round it stays enabled while OnClick ignores clicks. A popup on screen
 * or fever applying at zero percent also blocks the click; otherwise it goes to
 * csPlayer.BatOKClick.
 */
using UnityEngine;

public class csBtBatOK : csButtonBase {

	private csPlayer m_ComPlayer;
	private UIButton m_ComBt;
	
	void Start () {
		base.Start();

		// Skipped when OnEnable has already set the fields.
		if(m_ComPlayer == null)
			m_ComPlayer = FindObjectOfType<csPlayer>();
		if(m_ComBt == null)
			m_ComBt = GetComponent<UIButton>();
	}
	
	void OnEnable()
	{	// 소환 시 혹시 Start전에 호출될 수 있으니 이곳에도 코드를 배치해준다.
		if(m_ComPlayer == null)
			m_ComPlayer = FindObjectOfType<csPlayer>();
		if(m_ComBt == null)
			m_ComBt = GetComponent<UIButton>();
	}
	
	void Update () {
		if(csInGameManager.PLAYING == false)
		{
			if((m_ComPlayer.BAT_CHOICE_NOWSEL == csFlagDef.en_BAT_CHOICE.NONE) ||
				(m_ComPlayer.BATCOIN_PB == 0 && m_ComPlayer.BATCOIN_TIE == 0)) 
			{
				if(m_ComBt.isEnabled == true)
					m_ComBt.isEnabled = false;
			}
			else
			{
				if(m_ComBt.isEnabled == false)
					m_ComBt.isEnabled = true;
			}
		}
		else
		{
			if(m_ComBt.isEnabled == false)
				m_ComBt.isEnabled = true;
		}
	}
	
	void OnClick()
	{
		if(csInGameManager.PLAYING == true)
			return;
		
		// 버튼 액션 제한 
		// 1. 팝업등이 떠있을 때
		if(csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE)
			return;
		// 2. 피버파워 타임인지
		if(csFeverGauge.FEVER_APPLY && csFeverData.FEVER_PERCENT == 0)
			return;

		base.OnClick();
		
		m_ComPlayer.BatOKClick();
	}
}
