/*
 * Game start button that shows btn_start02 while the player's chips are below the value of one
 * CHIP_1 in a MINI room, and btn_start otherwise. A click makes the same test and opens the coin
 * charge popup or the room entry popup, passing this object along. PopupRcv then refreshes the
 * sprite after a coin charge, or opens the card-open popup once the entry popup has gone.
 */
using UnityEngine;
using System.Collections;


public class csBtGameStart : csButtonBase
{
	private void Start()
	{
		SpriteChange ();
	}

	/// <summary>
	/// Re-checked every frame so the sprite follows chip changes made anywhere else.
	/// </summary>
	private void Update()
	{
		SpriteChange ();
	}

	private void SpriteChange()
	{
		if ( csMyInvenData.GAMECHIP_CNT < (long)csNumericaDef.GetChipKindToCoin(
			csFlagDef.en_BACCARATROOM.MINI, csFlagDef.enCHIP_KIND.CHIP_1) )
		{
			GetComponent<UIButton> ().normalSprite = "btn_start02";
			GetComponent<UIButton> ().hoverSprite = "btn_start02";
			GetComponent<UIButton> ().pressedSprite = "btn_start02";
			GetComponent<UIButton> ().disabledSprite = "btn_start02";
		}
		else
		{
			GetComponent<UIButton> ().normalSprite = "btn_start";
			GetComponent<UIButton> ().hoverSprite = "btn_start";
			GetComponent<UIButton> ().pressedSprite = "btn_start";
			GetComponent<UIButton> ().disabledSprite = "btn_start";
		}
	}

	//Popup Button Event EntryRoom - Game Start
	void OnClick()
	{
		base.OnClick ();

		if ( csMyInvenData.GAMECHIP_CNT < (long)csNumericaDef.GetChipKindToCoin(
			csFlagDef.en_BACCARATROOM.MINI, csFlagDef.enCHIP_KIND.CHIP_1) )
		{
			GameObject.Find ("PopupMng").GetComponent<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.COIN_CHARGE, base.gameObject);
		}
		else
		{
			GameObject.Find ("PopupMng").GetComponent<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.ENTRY_ROOM, base.gameObject);
		}
	}
	
	void PopupRcv()
	{
		if (csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.ENTRY_ROOM) 
		{
			StartCoroutine (Co_ShowPopupCardOpen());
		}
		else if (csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.COIN_CHARGE) 
		{
			SpriteChange();
		}
	}

	private IEnumerator Co_ShowPopupCardOpen()
	{
		// Waits frame by frame until POPUP_KIND is NONE, so CARD_OPEN only opens once the
		// entry-room popup has closed.
		while (csPopupMng_Lobby.POPUP_KIND != csFlagDef.en_LOBBY_POPUP_KIND.NONE) 
		{
			yield return null;
		}

		GameObject.Find ("PopupMng").GetComponent<csPopupMng_Lobby> ().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.CARD_OPEN, null);
	}
}
