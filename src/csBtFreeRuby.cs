/*
 * Opens the free-ruby charge popup through the lobby or the store popup manager, chosen by a
 * case-insensitive substring match on the loaded scene name; in any other scene the click does
 * only base handling.
 */
using UnityEngine;

public class csBtFreeRuby : csButtonBase
{
	void OnClick()
	{
		base.OnClick ();

		if (Application.loadedLevelName.ToLower ().Contains ("scene_lobby")) 
		{
			FindObjectOfType<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.FREE_RUBY_CHARGE, null);
		}
		else if (Application.loadedLevelName.ToLower ().Contains ("scene_store")) 
		{
			FindObjectOfType<csPopupMng_Store>().ShowPopup (csFlagDef.en_STORE_POPUP_KIND.FREE_RUBY_CHARGE, null);
		}
	}

}
