/*
 * Opens the BUFF popup outside a round when no popup is open; base.OnClick runs even when refused.
 */
using UnityEngine;

public class csBtBuff : csButtonBase {
	void OnClick()
	{
		base.OnClick();
		
		if(csInGameManager.PLAYING == true)
			return;
		
		// 버튼 액션 제한 
		// 1. 팝업등이 떠있을 때
		if(csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE)
			return;

		FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.BUFF);
	}
}
