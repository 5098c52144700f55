/*
 * Chip button that, outside a round, is enabled as soon as a bet side is chosen, with no coin
 * condition; during a round it stays enabled but clicks are ignored. A click outside a round
 * passes this object's name to csPlayer.BattingChip.
 */
using UnityEngine;

public class csBtChip : MonoBehaviour {

	private csPlayer m_ComPlayer;
	private UIButton m_ComBt;

	void Start () {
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
			if(m_ComPlayer.BAT_CHOICE_NOWSEL == csFlagDef.en_BAT_CHOICE.NONE)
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

		m_ComPlayer.BattingChip(gameObject.name);
	}
}
