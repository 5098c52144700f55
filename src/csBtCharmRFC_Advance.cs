/*
 * Button that opens the USE_ADVANCE_CARD popup and, on a true answer, switches csCharmRFCMng into
 * the TRY state with the ADVANCE kind. The same gate is checked in Start, OnEnable and OnClick:
 * the button works only while csMyInvenData.ADVCharmCardCnt is nonzero and BUFF_CHARM is below
 * LV_20. The popup receives this button's GameObject, and PopupRcv takes its answer.
 */
using UnityEngine;

/// <summary>
/// 진급 버튼
/// </summary>
public class csBtCharmRFC_Advance : csButtonBase {

    //-----------------------------------------------------------------------
    // Start : 
    //-----------------------------------------------------------------------
    void Start()
    {
        base.Start();

        // Disabled when no advance cards are left or the charm is already at LV_20 or above,
        // compared as the enums' integer values.
        if( csMyInvenData.ADVCharmCardCnt == 0 || (int)csMyInvenData.BUFF_CHARM >= (int)csFlagDef.BUFF_CHARM.LV_20 ) {
            GetComponent<UIButton>().isEnabled = false;
        }
        else {
            GetComponent<UIButton>().isEnabled = true;
        }
    }

    //-----------------------------------------------------------------------
    // OnEnable :
    //-----------------------------------------------------------------------
    void OnEnable()
    {
        // Repeats the check each time the object is re-enabled, so the button state follows
        // changes made while it was hidden.
        if( csMyInvenData.ADVCharmCardCnt == 0 || (int)csMyInvenData.BUFF_CHARM >= (int)csFlagDef.BUFF_CHARM.LV_20 ) {
            GetComponent<UIButton>().isEnabled = false;
        }
        else {
            GetComponent<UIButton>().isEnabled = true;
        }
    }

    //-----------------------------------------------------------------------
    // OnClick :
    //-----------------------------------------------------------------------
    void OnClick()
    {
        // The same gate is repeated here, so a click arriving while the gate fails does nothing,
        // not even the base click handling.
        if( csMyInvenData.ADVCharmCardCnt == 0 || (int)csMyInvenData.BUFF_CHARM >= (int)csFlagDef.BUFF_CHARM.LV_20 ) return;

        base.OnClick();


        GameObject.FindObjectOfType<csPopupMng_CharmRFC>().ShowPopup( csFlagDef.en_CHARMRFC_POPUP_KIND.USE_ADVANCE_CARD, this.gameObject );
    }

    //-----------------------------------------------------------------------
    // PopupRcv : 팝업에서 양방향으로 보냄.
    //-----------------------------------------------------------------------
    public void PopupRcv( bool bReq )
    {
        // A false answer leaves the scene state unchanged.
        if( bReq ) {
            csCharmRFCMng.SCENE_STATE   =   csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY;
            csCharmRFCMng.RFC_KIND      =   csFlagDef.en_CHARM_RFC_KIND.ADVANCE;
        }
    }
}
