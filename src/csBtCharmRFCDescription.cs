/*
 * Button that, after the base click handling, finds the scene's csPopupMng_CharmRFC and asks it to
 * show the DESCRIPTION popup with no target object.
 */
using UnityEngine;

/// <summary>
/// 부적 - 확률업 버튼
/// </summary>
public class csBtCharmRFCDescription : csButtonBase {
	
    //-----------------------------------------------------------------------
    // OnClick :
    //-----------------------------------------------------------------------
    void OnClick()
    {
        base.OnClick();


        GameObject.FindObjectOfType<csPopupMng_CharmRFC>().ShowPopup( csFlagDef.en_CHARMRFC_POPUP_KIND.DESCRIPTION, null );
    }
}
