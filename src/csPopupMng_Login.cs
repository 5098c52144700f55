/*
 * Opens at most one login popup at a time and tracks which kind is showing. ShowPopup maps a kind
 * to the matching popup component found in the scene, dims the touch background, shows the popup
 * with the given receiver, and starts a coroutine. The coroutine polls each frame until the popup
 * reports closed, then clears the state and hides the background. The current kind is static, so
 * other code can read POPUP_KIND without a reference to this component.
 */
using UnityEngine;
using System.Collections;

public class csPopupMng_Login : MonoBehaviour
{
	private static csFlagDef.en_LOGIN_POPUP_KIND m_enPopup = csFlagDef.en_LOGIN_POPUP_KIND.NONE;
	public static csFlagDef.en_LOGIN_POPUP_KIND POPUP_KIND { get { return m_enPopup; } }

	csPopupBase m_ComNowPopup = null;
	GameObject	m_ObjRcv = null;

	Transform	m_ObjTouchBG = null;

	void Start()
	{
		// Reset here because a static field outlives scene loads; a kind left from an earlier
		// scene would block every ShowPopup.
		m_enPopup = csFlagDef.en_LOGIN_POPUP_KIND.NONE;

		TouchBGEnable( false );
	}

	void TouchBGEnable( bool bEnable )
	{
		// Looked up once and cached; needs a sibling Group_Touch_BG with a child touch_bg.
		if( m_ObjTouchBG == null )
		{
			m_ObjTouchBG = transform.parent.FindChild( "Group_Touch_BG" ).FindChild( "touch_bg" );
		}


		if( bEnable == true )
		{
			m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.5f;
		}
		else
		{
			m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.0f;
		}
	}

	public void ShowPopup( csFlagDef.en_LOGIN_POPUP_KIND kind , GameObject objRcv = null )
	{
		// Requests made while another popup is open are dropped, not queued.
		if( m_enPopup != csFlagDef.en_LOGIN_POPUP_KIND.NONE )
			return;

		m_ObjRcv = objRcv;
		m_ComNowPopup = null;

		switch( kind)
		{
		case csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupNetError>();
			}
			break;

		case csFlagDef.en_LOGIN_POPUP_KIND.GOOGLE_ID_SELECT:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupIDSelect>();
			}
			break;

		case csFlagDef.en_LOGIN_POPUP_KIND.NO_ID:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupNoID>();
			}
			break;

		case csFlagDef.en_LOGIN_POPUP_KIND.ACCESSTERMS:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupAccessTerms>();
			}
			break;

		case csFlagDef.en_LOGIN_POPUP_KIND.NICKNAME:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupNickName>();
			}
			break;

		case csFlagDef.en_LOGIN_POPUP_KIND.OTHER_DEVICE:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupOtherDevice>();
			}
			break;

		case csFlagDef.en_LOGIN_POPUP_KIND.NOTICE_INFO:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupNoticeInfo>();
			}
			break;
			
		case csFlagDef.en_LOGIN_POPUP_KIND.NOTICE_NEWS:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupNoticeWebEvent>();
			}
			break;

		case csFlagDef.en_LOGIN_POPUP_KIND.REPAIR_SERVER:
			{
				m_enPopup = kind;
				m_ComNowPopup = FindObjectOfType<csPopupRepairServer>();
			}
			break;
		}

		// An unmatched kind leaves m_ComNowPopup null, so nothing is shown.
		if( m_ComNowPopup != null )
		{
			TouchBGEnable( true );
			m_ComNowPopup.ShowPopup( m_ObjRcv );

			StartCoroutine( CheckClosePopup() );
		}
	}

	IEnumerator CheckClosePopup()
	{
		while( m_ComNowPopup.IsOpen == true )
		{
			yield return null;
		}

		m_ComNowPopup = null;

		m_enPopup = csFlagDef.en_LOGIN_POPUP_KIND.NONE;

		TouchBGEnable( false );
	}
}
