using UnityEngine;

/// <summary>
/// VIP button: opens the VIP popup in the lobby.
/// </summary>
public class csBtVIP : csButtonBase
{
	// childes 포함한 모든 오브젝트들 Click
	void OnClick()
	{
		base.OnClick();
		
		csPopupMng_Lobby popUP = FindObjectOfType<csPopupMng_Lobby>();
		popUP.ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.VIP);
	}
}
