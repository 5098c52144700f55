/*
 * Shows at most one in-game popup at a time. ShowPopup maps the requested kind to a popup
 * component already in the scene, sets touch_bg's alpha to 0.5 and opens that popup.
 * CheckClosePopup then polls the popup's IsOpen once a frame, and when it turns false it clears
 * the kind and hides the background again. The current kind is static, so it is shared by every
 * instance and readable through POPUP_KIND; Start and OnDestroy both put it back to NONE.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 게임 씬 팝업 관리: 한 번에 팝업 하나만 열고, 열려 있는 동안 뒤 배경을 어둡게 한다.
/// </summary>
public class csPopupMng_InGame : MonoBehaviour {

	/// <summary>
	/// The popup opened by the last successful ShowPopup, kept so CheckClosePopup can poll it; null
	/// when nothing is open.
	/// </summary>
	private csPopupBase		m_ComNowPopup;
	/// <summary>
	/// Whatever object the caller passed; it is only handed on to the popup's own ShowPopup.
	/// </summary>
	private GameObject		m_ObjRcv;

	// 지금 열린 팝업 종류 (씬 시작과 끝에 NONE 으로)
	private static csFlagDef.en_INGAME_POPUP_KIND		m_enPopup = csFlagDef.en_INGAME_POPUP_KIND.NONE;
	public static csFlagDef.en_INGAME_POPUP_KIND			POPUP_KIND{ get{return m_enPopup;}}

	/// <summary>
	/// Cached touch_bg transform, looked up lazily by TouchBGEnable rather than in Start.
	/// </summary>
	private Transform		m_ObjTouchBG;

	// Use this for initialization
	void Start () {
		m_enPopup = csFlagDef.en_INGAME_POPUP_KIND.NONE;
		TouchBGEnable(false);
	}

	void OnDestroy()
	{
		m_enPopup = csFlagDef.en_INGAME_POPUP_KIND.NONE;
	}

	private void TouchBGEnable(bool bEnable)
	{
		// The lookup runs only while nothing is cached, so if the sibling group is absent it is
		// tried again on every call.
		if(m_ObjTouchBG == null && transform.parent != null)
		{
			Transform group = transform.parent.FindChild("Group_Touch_BG");
			if(group != null)
				m_ObjTouchBG = group.FindChild("touch_bg");
		}

		// 배경이 없는 씬이면 건너뛴다.
		if(m_ObjTouchBG == null || m_ObjTouchBG.GetComponent<UISprite>() == null)
			return;

		if(bEnable)
		{
			m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.5f;
		}
		else
		{
			m_ObjTouchBG.GetComponent<UISprite>().alpha = 0.0f;
		}
	}

	public void	ShowPopup(csFlagDef.en_INGAME_POPUP_KIND kind, GameObject objRcv = null)
	{
		// 다른 팝업이 열려 있으면 무시 (대기열 없음)
		if(m_enPopup != csFlagDef.en_INGAME_POPUP_KIND.NONE)
			return;

		m_ObjRcv = objRcv;
		m_ComNowPopup = null;

		// A kind with no case here leaves m_enPopup at NONE and m_ComNowPopup null, so nothing
		// opens and the call has no effect.
		switch(kind)
		{
		case csFlagDef.en_INGAME_POPUP_KIND.FEVER_QUESTION :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupFeverQuestion>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.FEVER :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupFever>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.MG_CONTINUE :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupMGContinue>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.CONFIG :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupConfig>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.HISTORY :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupHistory>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.INSURANCE_INTRO :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupInsurance>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.RANKP_INTRO :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupRankP>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.BUFF :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupBuff>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.MISSION_CLEAR :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupMissionClear>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.MG_DEALER_SEL :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupMGDealerSel>();
			break;

		// NOCOIN and GO_LOBBY open the same csPopupGoLobby, but m_enPopup keeps the kind that was
		// asked for, so POPUP_KIND still tells them apart.
		case csFlagDef.en_INGAME_POPUP_KIND.NOCOIN :	// 칩 부족 : 로비로 가기 팝업
		case csFlagDef.en_INGAME_POPUP_KIND.GO_LOBBY :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupGoLobby>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.LINETIP :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupLineTip>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.TIE_EVENT_REQ :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupTieEventReq>();
			break;

		case csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR :
			m_enPopup = kind;
			m_ComNowPopup = FindObjectOfType<csPopupNetError>();
			break;
		};

		// 팝업이 씬에 없으면 종류만 남는다 (다른 로비/상점 관리자와 같음)
		if(m_ComNowPopup != null)
		{
			// When no component was found, no coroutine is started to clear the kind, so every
			// later ShowPopup returns early until Start or OnDestroy resets it.
			TouchBGEnable(true);
			m_ComNowPopup.ShowPopup(m_ObjRcv);
			StartCoroutine(CheckClosePopup());
		}
	}

	// 팝업이 닫히면 종류와 배경을 돌려놓는다.
	IEnumerator		CheckClosePopup()
	{
		while(m_ComNowPopup.IsOpen)
		{
			yield return null;
		}

		// The popup reference and kind are cleared before the background is hidden, so a ShowPopup
		// started by a later call is no longer blocked.
		m_ComNowPopup = null;
		m_enPopup = csFlagDef.en_INGAME_POPUP_KIND.NONE;
		TouchBGEnable(false);
	}
}
