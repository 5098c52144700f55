/*
 * A description popup that shows ViewUI_CharmRFC while open, hiding it at Start and on close. Any
 * button whose name contains bt_close closes the popup. Closing sends PopupRcv, with no argument,
 * to the receiver given to ShowPopup, if there is one.
 */
using UnityEngine;


public class csPopupCharmRFCDescription : csPopupBase
{
    GameObject m_ObjViewUI_CharmRFC;


    void Start()
    {
        base.Start();

        m_ObjViewUI_CharmRFC = GameObject.Find("ViewUI_CharmRFC");

        m_ObjViewUI_CharmRFC.SetActive(false);
    }

    public override void ShowPopup(GameObject objRcv)
    {
        base.ShowPopupEx(objRcv, false);

        m_ObjViewUI_CharmRFC.SetActive(true);
    }

    public override void ClosePopup()
    {
        base.ClosePopupEx(false);

        m_ObjViewUI_CharmRFC.SetActive(false);

        if (m_ObjRcv)
        {
            m_ObjRcv.SendMessage("PopupRcv");
        }
    }

    public override void ClickButton(string btname)
    {
        if (btname.Contains("bt_close"))
        {
            ClosePopup();
        }
    }
}
