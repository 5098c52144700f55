using UnityEngine;
using System.Collections;

/// <summary>
/// Shows at most one patch popup at a time for a given kind, dims the screen behind it, and clears
/// that state once the popup reports it has closed. The current popup kind is a static field, so
/// every instance shares it and outside code can read it through POPUP_KIND. ShowPopup starts a
/// coroutine that polls the popup each frame and resets the kind and the dimming when it closes.
/// </summary>
public class csPopupMng_Patch : MonoBehaviour 
{
	csPopupBase				m_ComNowPopup = null;

    /// <summary>
    /// Static, so it survives across instances; Start and OnDestroy reset it to NONE so a stale
    /// kind does not block the next popup.
    /// </summary>
    static csFlagDef.en_PATCH_POPUP_KIND m_enPopup = csFlagDef.en_PATCH_POPUP_KIND.NONE;
    public static csFlagDef.en_PATCH_POPUP_KIND POPUP_KIND { get { return m_enPopup; } }

    GameObject m_ObjRcv = null;

    Transform m_ObjTouchBG = null;

	void Start()
	{
        m_enPopup = csFlagDef.en_PATCH_POPUP_KIND.NONE;
        TouchBGEnable(false);
    }

    void OnDestroy()
    {
        m_enPopup = csFlagDef.en_PATCH_POPUP_KIND.NONE;
    }

    /// <summary>
    /// Finds the backdrop once, on first use; alpha 0.5 half-dims the screen and 0.0 makes it
    /// invisible.
    /// </summary>
    void TouchBGEnable(bool bEnable)
    {
        if (!m_ObjTouchBG)
        {
            m_ObjTouchBG = this.transform.parent.FindChild("Group_Touch_BG").FindChild("touch_bg");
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

	public void ShowPopup(csFlagDef.en_PATCH_POPUP_KIND kind, GameObject objRcv)
	{
		// A request made while another popup is open is dropped, not queued.
		if(m_enPopup != csFlagDef.en_PATCH_POPUP_KIND.NONE)
		{
			return;
		}

        m_ObjRcv = objRcv;
        m_ComNowPopup = null;

		// A kind with no case here leaves the stored kind and the backdrop unchanged, and no popup
		// is shown.
		switch(kind)
		{
		case csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR:
            m_enPopup = kind;
            m_ComNowPopup = FindObjectOfType<csPopupNetError>();
			break;
		case csFlagDef.en_PATCH_POPUP_KIND.REQ_UPDATE:
            m_enPopup = kind;
            m_ComNowPopup = FindObjectOfType<csPopupReqUpdate>();			
			break;
        case csFlagDef.en_PATCH_POPUP_KIND.SVR_CHECK:
            m_enPopup = kind;
            m_ComNowPopup = FindObjectOfType<csPopupServerCheck>();
            break;
        }

        if (m_ComNowPopup != null)
		{
            TouchBGEnable(true);                      
            m_ComNowPopup.ShowPopup(m_ObjRcv);
            StartCoroutine(CheckClosePopup());
        }
	}

	/// <summary>
	/// Checks IsOpen once per frame.
	/// </summary>
	IEnumerator CheckClosePopup()
	{
        while (m_ComNowPopup.IsOpen)
        {
            yield return null;
        }

        m_ComNowPopup = null;
        m_enPopup = csFlagDef.en_PATCH_POPUP_KIND.NONE;

        TouchBGEnable(false);
    }
}
