/*
 * Opens the GO_LOBBY popup on every click, with no round or popup checks.
 */
using UnityEngine;

public class csBtGoBackLobby : csButtonBase {
	void OnClick()
	{
		base.OnClick();

		// 로비씬으로 갈 수 있다.
		
		FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.GO_LOBBY);
	}
}
