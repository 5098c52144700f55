using UnityEngine;
using System.Collections;

/// <summary>
/// dealer change 씬 내 팝업 관리 클래스
/// </summary>
public class csPopupMng_DealerChange : MonoBehaviour
{
    // 시작시 팝업 종류 none
    private static csFlagDef.en_DEALERCHANGE_POPUP_KIND m_enPopup = csFlagDef.en_DEALERCHANGE_POPUP_KIND.NONE;
    /// <summary>
    /// Gets the POP U p kind.
    /// 팝업 종류 접근자
    /// </summary>
    /// <value>The POP U p kind.</value>
    public static csFlagDef.en_DEALERCHANGE_POPUP_KIND POPUP_KIND
    {
        // Static, so the state carries across scene loads; Start resets it to NONE on each load.
        get{return m_enPopup;}
    }

    private csPopupBase m_ComNowPopup;
    private GameObject m_ObjRcv;
    private Transform m_ObjTouchBG;

    // Use this for initialization
    void Start ()
    {
        m_enPopup = csFlagDef.en_DEALERCHANGE_POPUP_KIND.NONE;

        TouchBGEnable(false);
    }

    /// <summary>
    /// Touchs the BG enable.
    /// 터치시 나타날 BG 스프라이트
    /// </summary>
    /// <param name="bEnable">If set to <c>true</c> b enable.</param>
    void TouchBGEnable(bool bEnable)
    {
        if(m_ObjTouchBG == null)
        {
            // Found lazily by a fixed hierarchy path; renaming Group_Touch_BG or touch_bg breaks
            // this with a null reference.
            m_ObjTouchBG = transform.parent.FindChild("Group_Touch_BG").FindChild("touch_bg");
        }

        if(bEnable)
            m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.5f;
        else
            m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.0f;
    }

    /// <summary>
    /// Shows the popup.
    /// 기예약된 팝업이 없을경우에만 가능.
    /// </summary>
    /// <param name="kind">Kind.</param>
    public void ShowPopup(csFlagDef.en_DEALERCHANGE_POPUP_KIND kind, GameObject objRcv)
    {
        // check
        if(m_enPopup != csFlagDef.en_DEALERCHANGE_POPUP_KIND.NONE)
            return;
        
        m_ObjRcv        = objRcv;
        m_ComNowPopup   = null;
        
        switch(kind)
        {
        // The kind is stored only for known kinds, so an unknown kind leaves the state NONE and
        // shows nothing.
        case csFlagDef.en_DEALERCHANGE_POPUP_KIND.PURCHASE:
            m_enPopup = kind;
            m_ComNowPopup = FindObjectOfType<csPopupPurchase>();
            break;
        case csFlagDef.en_DEALERCHANGE_POPUP_KIND.NET_ERROR:
            m_enPopup = kind;
            m_ComNowPopup = FindObjectOfType<csPopupNetError>();
            break;
        }
        
        // popup execute
        if(m_ComNowPopup != null)
        {
            TouchBGEnable(true);
            m_ComNowPopup.ShowPopup(m_ObjRcv);
            
            // The coroutine resets the state to NONE once the popup closes, which lets the next
            // ShowPopup through.
            StartCoroutine(CheckClosePopup());
        }
    }
    
    /// <summary>
    /// Checks the close popup.
    /// 팝업 닫힘 체크
    /// </summary>
    /// <returns>The close popup.</returns>
    IEnumerator CheckClosePopup()
    {
        // Polls each frame until the popup reports closed.
        while(m_ComNowPopup.IsOpen)
            yield return null;
        
        m_ComNowPopup = null;
        m_enPopup = csFlagDef.en_DEALERCHANGE_POPUP_KIND.NONE;
        
        TouchBGEnable(false);
    }
}
