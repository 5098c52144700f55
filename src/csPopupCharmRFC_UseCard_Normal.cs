/*
 * Confirmation popup for the normal card: bt_ok or bt_close stores true or false in bRet and
 * closes the popup. SendRcvData passes that value on as PopupRcv(bRet) to the receiver, such as
 * csBtCharmRFC_Normal.
 */
using UnityEngine;

public class csPopupCharmRFC_UseCard_Normal : csPopupBase
{
    private bool bRet;


    public override void ClickButton(string btname)
    {
        if (btname.Contains("bt_close"))
        {
            bRet = false;
            ClosePopup();
        }
        else if (btname.Contains("bt_ok"))
        {
            bRet = true;
            ClosePopup();
        }
    }

    public override void SendRcvData()
    {
        if (m_ObjRcv)
        {
            m_ObjRcv.SendMessage("PopupRcv", bRet);
        }
    }
}
