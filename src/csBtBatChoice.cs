/*
 * Bet-side sprite whose side (player, banker or tie) comes from a substring of the object's name.
 * A press outside a round asks csPlayer to select it, and each frame outside a round the sprite
 * mirrors csPlayer's current choice as highlighted or dimmed. When a round starts it switches once
 * to dimmed and stops following the choice.
 */
using UnityEngine;

public class csBtBatChoice : MonoBehaviour {
	private UISprite			m_Com_Sp;

	private csPlayer			m_Com_Player;

	/// <summary>
	/// Last choice copied from csPlayer; the sprite is rewritten only when this differs from the
	/// player's current choice.
	/// </summary>
	private csFlagDef.en_BAT_CHOICE m_enSel;

	/// <summary>
	/// Last seen PLAYING value, so the switch to the dimmed sprite happens once per round start.
	/// </summary>
	private bool m_bPlaying;

	// Use this for initialization
	void Start () {
		GameObject goGamePlayer;
		
		goGamePlayer = GameObject.Find("GamePlayer");
		if(!goGamePlayer)
		{
			Debug.LogError("Error GamePlayer == null");
			return;
		}
		
		m_Com_Player = goGamePlayer.GetComponent<csPlayer>();
		if(!m_Com_Player)
		{
			Debug.LogError("Error m_Com_Player == null");
			return;
		}

		m_Com_Sp = GetComponent<UISprite>();
		if(!m_Com_Sp)
		{
			Debug.LogError("Error m_Com_Sp == null");
			return;
		}
	}

	void Update () {
		if(csInGameManager.PLAYING != m_bPlaying)
		{
			m_bPlaying = csInGameManager.PLAYING;
			if(m_bPlaying == true)
			{	// 게임이 시작되면 선택된 표시는 꺼준다.
				m_Com_Sp.spriteName = GetSpriteName_Release();
				return;
			}
		}

		if(m_bPlaying == true)
			return;

		if(m_enSel != m_Com_Player.BAT_CHOICE_NOWSEL)
		{
			m_enSel = m_Com_Player.BAT_CHOICE_NOWSEL;

			m_Com_Sp.spriteName = GetSpriteName_Choice(m_enSel);
		}
	}

	/********
	 * 선택 여부 표시
	 ********/
	public void Active_Focus(bool bActive)
	{
		// Sets the look directly, without csPlayer; Update overwrites it the next time the choice
		// changes outside a round.
		m_Com_Sp.spriteName = (bActive == true) ?  GetSpriteName_Active() : GetSpriteName_Release();
	}

	void OnPress(bool isPressed)
	{
		if(csInGameManager.PLAYING == true)
			return;

		if(isPressed == true)
		{	// 선택 요청
			// Only the press-down edge selects, and csPlayer receives the object's name, not the
			// enum.
			m_Com_Player.SelectBatChoice(gameObject.name);
		}
	}

	/// <summary>
	/// Names are tested in the order player, banker, tie; a name with none of them gives an empty
	/// sprite name.
	/// </summary>
	string GetSpriteName_Choice(csFlagDef.en_BAT_CHOICE choice)
	{
		if(gameObject.name.Contains("player"))
		{
			return (choice == csFlagDef.en_BAT_CHOICE.PLAYER) ? "Baccarat_GameUI_SelectP" : "Baccarat_GameUI_SelectP02";
		}
		else if(gameObject.name.Contains("banker"))
		{
			return (choice == csFlagDef.en_BAT_CHOICE.BANKER) ? "Baccarat_GameUI_SelectB" : "Baccarat_GameUI_SelectB02";
		}
		else if(gameObject.name.Contains("tie"))
		{
			return (choice == csFlagDef.en_BAT_CHOICE.TIE) ? "Baccarat_GameUI_SelectT" : "Baccarat_GameUI_SelectT02";
		}

		return string.Empty;
	}

	string GetSpriteName_Release()
	{
		if(gameObject.name.Contains("player"))
		{
			return "Baccarat_GameUI_SelectP02";
		}
		else if(gameObject.name.Contains("banker"))
		{
			return "Baccarat_GameUI_SelectB02";
		}
		else if(gameObject.name.Contains("tie"))
		{
			return "Baccarat_GameUI_SelectT02";
		}

		return string.Empty;
	}

	string GetSpriteName_Active()
	{
		if(gameObject.name.Contains("player"))
		{
			return "Baccarat_GameUI_SelectP";
		}
		else if(gameObject.name.Contains("banker"))
		{
			return "Baccarat_GameUI_SelectB";
		}
		else if(gameObject.name.Contains("tie"))
		{
			return "Baccarat_GameUI_SelectT";
		}
		
		return string.Empty;
	}
}
