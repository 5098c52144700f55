/*
 * Opens the INSURANCE_INTRO popup when clicked outside a round with no popup open; base.OnClick
 * runs before these checks.
 */
using UnityEngine;

public class csBtInsurance_Intro : csButtonBase {
	void OnClick()
	{
		base.OnClick();
		
		if(csInGameManager.PLAYING == true)
			return;
		
		// 버튼 액션 제한 
		// 1. 팝업등이 떠있을 때
		if(csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE)
			return;

		FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.INSURANCE_INTRO);
	}
}
