/*
 * Shows one charm-scene popup at a time. ShowPopup maps a kind to the popup component found in the
 * scene, dims the touch background and starts CheckClosePopup. That coroutine polls IsOpen, then
 * clears the current popup and kind and undims the background. The static POPUP_KIND lets other
 * code, such as the attempt coroutine, wait for a popup to close.
 */
using UnityEngine;
using System.Collections;


public class csPopupMng_CharmRFC : MonoBehaviour
{
    private csPopupBase m_ComNowPopup;
    private GameObject m_ObjRcv;
    private Transform m_ObjTouchBG;

    /// <summary>
    /// NONE means no popup is open; Start resets it because a static keeps its value beyond this
    /// component.
    /// </summary>
    private static csFlagDef.en_CHARMRFC_POPUP_KIND m_enPopup = csFlagDef.en_CHARMRFC_POPUP_KIND.NONE;
    public static csFlagDef.en_CHARMRFC_POPUP_KIND POPUP_KIND
    {
        get
        {
            return m_enPopup;
        }
    }

    void Start()
    {
        m_enPopup = csFlagDef.en_CHARMRFC_POPUP_KIND.NONE;
        TouchBGEnable(false);
    }

    private void TouchBGEnable(bool bEnable)
    {
        if (!m_ObjTouchBG)
        {
            // Looked up lazily under the parent's Group_Touch_BG child, so the hierarchy must
            // contain that path.
            m_ObjTouchBG = transform.parent.FindChild("Group_Touch_BG").FindChild("touch_bg");
        }

        if (bEnable)
        {
            m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.5f;
        }
        else
        {
            m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.0f;
        }
    }

    /// <summary>
    /// 팝업 보여주기
    /// </summary>
    public void ShowPopup(csFlagDef.en_CHARMRFC_POPUP_KIND kind, GameObject objRcv)
    {
        // A request made while another popup is open is ignored, not queued.
        if (m_enPopup != csFlagDef.en_CHARMRFC_POPUP_KIND.NONE)
            return;

        m_ObjRcv = objRcv;
        m_ComNowPopup = null;

        // A kind not listed here leaves m_enPopup at NONE and shows nothing.
        switch (kind)
        {
            case csFlagDef.en_CHARMRFC_POPUP_KIND.NET_ERROR:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupNetError>();
                break;

            case csFlagDef.en_CHARMRFC_POPUP_KIND.DESCRIPTION:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupCharmRFCDescription>();
                break;

            case csFlagDef.en_CHARMRFC_POPUP_KIND.USE_NORMAL_CARD:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupCharmRFC_UseCard_Normal>();
                break;

            case csFlagDef.en_CHARMRFC_POPUP_KIND.USE_ADVANCE_CARD:
                m_enPopup = kind;
                m_ComNowPopup = FindObjectOfType<csPopupCharmRFC_UseCard_Advance>();
                break;
        }

        if (m_ComNowPopup != null)
        {
            TouchBGEnable(true);
            m_ComNowPopup.ShowPopup(m_ObjRcv);

            StartCoroutine(CheckClosePopup());
        }
    }

    IEnumerator CheckClosePopup()
    {
        while (m_ComNowPopup.IsOpen)
            yield return null;

        m_ComNowPopup = null;
        m_enPopup = csFlagDef.en_CHARMRFC_POPUP_KIND.NONE;

        TouchBGEnable(false);
    }
}
