/*
 * Shows at most one store popup at a time. ShowPopup picks the popup component matching the
 * requested kind, dims the touch background and starts a coroutine that waits for the popup to
 * close. That coroutine then clears the current kind and hides the background again. The current
 * kind is static and exposed as POPUP_KIND, so other scripts poll it to tell whether a popup is
 * open or to wait for one to close.
 */
using UnityEngine;
using System.Collections;

public class csPopupMng_Store : MonoBehaviour {
    /// <summary>
    /// Being static, it outlives scene loads, so Start resets it to NONE for each new manager.
    /// </summary>
    static csFlagDef.en_STORE_POPUP_KIND m_enPopup = csFlagDef.en_STORE_POPUP_KIND.NONE;
    public static csFlagDef.en_STORE_POPUP_KIND POPUP_KIND { get { return m_enPopup; } }

    csPopupBase m_ComNowPopup;
    GameObject m_ObjRcv;

    Transform m_ObjTouchBG;

	void Start () 
    {
        m_enPopup = csFlagDef.en_STORE_POPUP_KIND.NONE;
        TouchBGEnable(false);
	}

    /// <summary>
    /// Finds the touch background on first use under the parent's Group_Touch_BG child. It is only
    /// faded by alpha, 0.5 when shown and 0 when hidden, never deactivated.
    /// </summary>
    void TouchBGEnable(bool bEnable)
    {
        if (!m_ObjTouchBG)
            m_ObjTouchBG = transform.parent.FindChild("Group_Touch_BG").FindChild("touch_bg");

        if(bEnable)
        {
            m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.5f;
        }
        else
        {
            m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.0f;
        }
    }

    public void ShowPopup(csFlagDef.en_STORE_POPUP_KIND kind, GameObject objRcv = null)
    {
        // A request made while another popup is open is dropped, not queued.
        if (m_enPopup != csFlagDef.en_STORE_POPUP_KIND.NONE)
            return;

        m_ObjRcv = objRcv;
        // A kind not listed in the switch leaves the popup null and the state NONE, so nothing is
        // shown.
        m_ComNowPopup = null;

        switch (kind)
        {
            case csFlagDef.en_STORE_POPUP_KIND.VIP:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupVIP>();
                break;

            case csFlagDef.en_STORE_POPUP_KIND.NET_ERROR:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupNetError>();
                break;
            case csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_DEALER:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupGainItem_Dealer>();
                break;
            case csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_FUNCTIONAL:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupGainItem_Functional>();
                break;
            case csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_RUBY:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupGainItem_Ruby>();
                break;
            case csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_PACKAGE:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupGainItem_Package>();
                break;
            case csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_DEALER:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupReqItem_Dealer>();
                break;
            case csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_FUNCTIONAL:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupReqItem_Functional>();
                break;
            case csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_RUBY:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupReqItem_Ruby>();
                break;
            case csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_PACKAGE:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupReqItem_Package>();
                break;
            case csFlagDef.en_STORE_POPUP_KIND.FREE_RUBY_CHARGE:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupFreeRubyCharge>();
                break;
        }

        // If no component of the chosen type exists, m_enPopup keeps the new kind, because only
        // CheckClosePopup sets it back to NONE.
        if(m_ComNowPopup != null)
        {
            TouchBGEnable(true);
            m_ComNowPopup.ShowPopup(m_ObjRcv);
            StartCoroutine(CheckClosePopup());
        }
    }

    IEnumerator CheckClosePopup()
    {
        // Polls IsOpen once per frame. This is the only place that returns the state to NONE and
        // removes the dimming.
        while(m_ComNowPopup.IsOpen)
        {
            yield return null;
        }

        m_ComNowPopup = null;
        m_enPopup = csFlagDef.en_STORE_POPUP_KIND.NONE;
        TouchBGEnable(false);
    }    
}
