/*
 * Opens lobby popups one at a time. ShowPopup maps a popup kind to the scene's matching
 * csPopupBase component, records the kind in a static field and dims the touch background. It then
 * starts a coroutine that clears the kind once the popup reports it is closed. csLobbyManager
 * polls POPUP_KIND to wait for a popup to finish.
 */
using UnityEngine;
using System.Collections;

public class csPopupMng_Lobby : MonoBehaviour {

	private csPopupBase		m_ComNowPopup;
	private GameObject		m_ObjRcv;
	
	/// <summary>
	/// Static, so callers can read it without a reference; Start and OnDestroy reset it to NONE so
	/// a value left by a destroyed lobby does not block new popups.
	/// </summary>
	private static csFlagDef.en_LOBBY_POPUP_KIND		m_enPopup = csFlagDef.en_LOBBY_POPUP_KIND.NONE;
	public static csFlagDef.en_LOBBY_POPUP_KIND			POPUP_KIND{ get{return m_enPopup;}}

	private Transform		m_ObjTouchBG;

	// Use this for initialization
	void Start () {
		m_enPopup = csFlagDef.en_LOBBY_POPUP_KIND.NONE;
		TouchBGEnable(false);
	}

	void OnDestroy()
	{
		m_enPopup = csFlagDef.en_LOBBY_POPUP_KIND.NONE;
	}

	private void TouchBGEnable(bool bEnable)
	{
		if(m_ObjTouchBG == null)
		{
			// Looked up on first use, from the sibling group under this object's parent.
			m_ObjTouchBG = transform.parent.FindChild("Group_Touch_BG").FindChild("touch_bg");
		}

		if(bEnable)
		{
			// Alpha 0.5 dims the screen behind an open popup, and 0 makes the background
			// invisible.
			m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.5f;	
		}
		else
		{
			m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.0f;
		}
	}

	public void	ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND kind, GameObject objRcv = null)
	{
		// A request made while any popup is open is dropped, not queued; callers that need
		// ordering wait on POPUP_KIND themselves.
		if(m_enPopup != csFlagDef.en_LOBBY_POPUP_KIND.NONE)
			return;

		m_ObjRcv = objRcv;
		m_ComNowPopup = null;

		switch(kind)
		{
		case csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupNetError>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.VIP_MENT :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupVIPMent>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.VIP :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupVIP>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.ROULETTE :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupRoulette>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.ENTRY_ROOM :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupEntryRoom>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.CARD_OPEN :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupCardOpen>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.CONFIG :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupConfig>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.COIN_CHARGE :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupCoinCharge>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.POST :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupPost>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.RANK :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupRank>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.RANK_REWARD :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupRankReward>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.HOWTOGAME :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupHowToGame>();
			break;
				
		case csFlagDef.en_LOBBY_POPUP_KIND.LINETIP :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupLineTip>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.FREE_RUBY_CHARGE :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupFreeRubyCharge>();
			break;
				
		case csFlagDef.en_LOBBY_POPUP_KIND.FRI_INVITE :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupFriInvite>();
			break;

		case csFlagDef.en_LOBBY_POPUP_KIND.REVIEW_EDIT :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupReviewEdit>();
			break;

		};
	
		// A kind with no matching case shows nothing and leaves POPUP_KIND at NONE.
		if(m_ComNowPopup != null)
		{
			TouchBGEnable(true);
			m_ComNowPopup.ShowPopup(m_ObjRcv);
			StartCoroutine(CheckClosePopup());
		}
	}
	IEnumerator		CheckClosePopup()
	{
		// Polls the popup's IsOpen each frame; only after it turns false are the kind and the dim
		// background reset, which lets the next ShowPopup through.
		while(m_ComNowPopup.IsOpen)
		{
			yield return null;
		}
	
		m_ComNowPopup = null;
		m_enPopup = csFlagDef.en_LOBBY_POPUP_KIND.NONE;
		TouchBGEnable(false);
	}
}
