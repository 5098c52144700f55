/*
 * Enables the normal-card button only while csMyInvenData has at least one charm card and
 * BUFF_CHARM is below LV_20. It checks this in Start, in OnEnable and again on click. A click
 * opens the USE_NORMAL_CARD popup with this object as the receiver. A true answer to PopupRcv sets
 * csCharmRFCMng to TRY with the NORMAL kind, and its Update then switches screens.
 */
using UnityEngine;


public class csBtCharmRFC_Normal : csButtonBase
{
    void Start()
    {
        base.Start();


        // 재단 카드가 없거나 포션 룬이 20레벨 이상이면
        if( csMyInvenData.CharmCardCnt == 0 || (int)csMyInvenData.BUFF_CHARM >= (int)csFlagDef.BUFF_CHARM.LV_20)
        {
            this.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            this.GetComponent<UIButton>().isEnabled = true;
        }
    }

    void OnEnable()
    {
        // 재단 카드가 없거나 포션 룬이 20레벨 이상이면
        if( csMyInvenData.CharmCardCnt == 0 || (int)csMyInvenData.BUFF_CHARM >= (int)csFlagDef.BUFF_CHARM.LV_20)
        {
            this.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            this.GetComponent<UIButton>().isEnabled = true;
        }
    }

    void OnClick()
    {
        // 재단 카드가 없거나 포션 룬이 20레벨 이상이면
        if( csMyInvenData.CharmCardCnt == 0 || (int)csMyInvenData.BUFF_CHARM >= (int)csFlagDef.BUFF_CHARM.LV_20)
            return;

        base.OnClick();

        FindObjectOfType<csPopupMng_CharmRFC>().ShowPopup(csFlagDef.en_CHARMRFC_POPUP_KIND.USE_NORMAL_CARD, gameObject);
    }

    public void PopupRcv(bool bReq)
    {
        if(bReq == true)
        {
            csCharmRFCMng.SCENE_STATE = csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY;
            csCharmRFCMng.RFC_KIND = csFlagDef.en_CHARM_RFC_KIND.NORMAL;
        }
    }
}
