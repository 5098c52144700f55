/*
 * Button that opens the in-game history popup after the base click handling, but only when no
 * round is playing and no other popup is showing.
 */
using UnityEngine;

public class csBtHistory : csButtonBase 
{
    //*&&&&&&&&&&&&&&&&&&&&&*** 이벤트함수 ***&&&&&&&&&&&&&&&&&&&&&&&&
    //*-----------------------------------------------------------------------
    void OnClick()
    {
        base.OnClick();

        if (csInGameManager.PLAYING)
            return;

        if (csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE)
            return;

        FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.HISTORY, null);
    }
}
