/*
 * Opens one popup at a time on this screen and dims the background while it is open. ShowPopup
 * records the kind in a static field, finds the popup component and shows it with the receiver
 * object. CheckClosePopup then polls until the popup closes, and resets the kind and the dimming.
 */
using UnityEngine;
using System.Collections;

public class csPopupMng_MyInfo : MonoBehaviour {

	private  static csFlagDef.en_MYINFO_POPUP_KIND 	m_enPopup	= csFlagDef.en_MYINFO_POPUP_KIND.NONE;
	public static csFlagDef.en_MYINFO_POPUP_KIND 	POPUP_KIND
	{
		get{return m_enPopup;}
	}

	private csPopupBase		m_ComNowPopup;

	private GameObject		m_ObjRcv;
	private Transform		m_ObjTouchBG;

	void Start () 
	{
		m_enPopup	= csFlagDef.en_MYINFO_POPUP_KIND.NONE;
		TouchBGEnable(false);
	}
	void TouchBGEnable(bool bEnable)
	{
		// The backdrop is looked up by path under the parent on first use and then cached.
		if(!m_ObjTouchBG)
		{
			m_ObjTouchBG = transform.parent.FindChild("Group_Touch_BG").FindChild("touch_bg");
		}

		if(bEnable)
		{
			m_ObjTouchBG.GetComponent<UISprite>().alpha		= 0.5f;
		}
		else
		{
			m_ObjTouchBG.GetComponent<UISprite>().alpha		= 0.0f;
		}
	}

	public void ShowPopup(csFlagDef.en_MYINFO_POPUP_KIND kind, GameObject objRcv)
	{
		// Any request while a popup is open is ignored.
		if(m_enPopup != csFlagDef.en_MYINFO_POPUP_KIND.NONE)
		{
			return;
		}
		m_ObjRcv	= objRcv;
		m_ComNowPopup	= null;

		// Only OTHER_LOGIN is handled; another kind leaves m_enPopup at NONE and shows nothing.
		switch(kind)
		{
		case csFlagDef.en_MYINFO_POPUP_KIND.OTHER_LOGIN:
			m_enPopup	= kind;
			m_ComNowPopup 	= FindObjectOfType<csPopupOtherLogin>();
			break;
		}

		if(m_ComNowPopup != null)
		{
			TouchBGEnable(true);
			m_ComNowPopup.ShowPopup(m_ObjRcv);
			StartCoroutine(CheckClosePopup());
		}
	}

	/// <summary>
	/// Polls IsOpen every frame, so the kind stays set and new requests are refused until the popup
	/// reports closed.
	/// </summary>
	IEnumerator CheckClosePopup()
	{
		while(m_ComNowPopup.IsOpen)
		{
			yield return 0;
		}
		m_ComNowPopup = null;
		m_enPopup = csFlagDef.en_MYINFO_POPUP_KIND.NONE;
		TouchBGEnable(false);
	}
}
