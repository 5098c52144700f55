/*
 * Button whose click runs base handling, then opens the lobby HOWTOGAME popup.
 */
using UnityEngine;

public class csBtHowToGame : csButtonBase
{
	void OnClick()
	{
		base.OnClick ();

		FindObjectOfType<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.HOWTOGAME, null);
	}
}
