/*
 * Shows one gallery popup at a time. ShowPopup maps a popup kind to the single scene instance of
 * the matching csPopupBase subclass, dims a shared touch background and opens the popup with a
 * receiver object. A coroutine then polls the popup's IsOpen each frame, and once it turns false
 * it clears the current kind and hides the background. The kind is static, so other code can read
 * POPUP_KIND to learn which popup is up.
 */
using UnityEngine;
using System.Collections;

public class csPopupMng_Gallery : MonoBehaviour 
{
	/// <summary>
	/// Static so POPUP_KIND can be read without a reference; NONE means no popup is showing. Start
	/// resets it because it persists across scene loads.
	/// </summary>
	static csFlagDef.en_GALLERY_POPUP_KIND	m_enPopup = csFlagDef.en_GALLERY_POPUP_KIND.NONE;
	public static csFlagDef.en_GALLERY_POPUP_KIND	POPUP_KIND
	{
		get{return m_enPopup;}
	}
	
	csPopupBase 	m_ComNowPopup = null;
	GameObject		m_ObjRcv = null;
	
	Transform		m_ObjTouchBG = null;

	void Start()
	{
		m_enPopup = csFlagDef.en_GALLERY_POPUP_KIND.NONE;
		
		TouchBGEnable(false);
	}
	
	void TouchBGEnable(bool bEnable)
	{
		// Unity's bool conversion on an Object is false when it is null or destroyed, so the
		// background is looked up again under the sibling Group_Touch_BG in either case.
		if(m_ObjTouchBG == false)
		{
			m_ObjTouchBG = transform.parent.FindChild("Group_Touch_BG").FindChild("touch_bg");
		}
		
		if(bEnable)
		{
			// Half alpha dims the screen behind an open popup; zero alpha hides it.
			m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.5f;
		}
		else
		{
			m_ObjTouchBG.GetComponent<UISprite>().alpha = 0f;
		}
	}
	
	public void ShowPopup(csFlagDef.en_GALLERY_POPUP_KIND kind, GameObject objRcv)
	{
		// A second request while a popup is open is ignored rather than queued.
		if(m_enPopup != csFlagDef.en_GALLERY_POPUP_KIND.NONE)	return;
		
		m_ObjRcv = objRcv;
		m_ComNowPopup = null;
		
		switch(kind)
		{
		case csFlagDef.en_GALLERY_POPUP_KIND.NET_ERROR:						
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupNetError>();
			}
			break;
		case csFlagDef.en_GALLERY_POPUP_KIND.RES_LOADING:
			{	
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupResourceLoading>();
			}
			break;	
		case csFlagDef.en_GALLERY_POPUP_KIND.PURCHASE:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupPurchase>();
			}
			break;			
		case csFlagDef.en_GALLERY_POPUP_KIND.UNLOCK:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupUnLockGallery>();
			}
			break;
		case csFlagDef.en_GALLERY_POPUP_KIND.NOHAVE_UNLOCK:		
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupNoHaveUnLockGallery>();
			}
			break;			
		case csFlagDef.en_GALLERY_POPUP_KIND.MOVIE:		
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupMovieGallery>();
			}
			break;
		case csFlagDef.en_GALLERY_POPUP_KIND.MOVIE_DOWNLOAD_REQUEST:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupMovieGalleryDownLoad_Request>();
			}
			break;
		case csFlagDef.en_GALLERY_POPUP_KIND.MOVIE_DOWNLOAD:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupMovieGalleryDownLoad>();
			}
			break;
			
		}
		
		// Nothing is shown, and no close watcher starts, when the kind is unhandled or no instance
		// of its popup class is in the scene.
		if(m_ComNowPopup != null)
		{
			TouchBGEnable(true);
			
			m_ComNowPopup.ShowPopup(m_ObjRcv);
			
			StartCoroutine(CheckClosePopup());
		}
	}
	
	/// <summary>
	/// Runs once per ShowPopup and waits a frame at a time until the popup reports it is closed,
	/// then frees the manager for the next request.
	/// </summary>
	IEnumerator CheckClosePopup()
	{
		while(m_ComNowPopup.IsOpen)	yield return null;
				
		m_ComNowPopup = null;
		m_enPopup = csFlagDef.en_GALLERY_POPUP_KIND.NONE;
	
		TouchBGEnable(false);
	}
}
