/*
 * Button whose click runs base handling, then opens the lobby CONFIG popup with no target.
 */
using UnityEngine;

public class csBtConfig : csButtonBase
{
	void OnClick()
	{
		base.OnClick ();
		
		FindObjectOfType<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.CONFIG, null);
	}
}
