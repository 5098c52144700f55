/*
 * Runs the lobby start-up as one coroutine. It loads the dealer and link-app bundles, shows the
 * dealer image and counts mail from the server. It then shows queued popups one at a time, offers
 * the review popup once and adds the link-app button. Each stage waits on a flag or step value
 * that the stage's own coroutine sets. Popups can be queued through the static ENQUEUE_POPUP, and
 * SceneChange unloads image bundles before loading the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csLobbyManager : MonoBehaviour {

	/// <summary>
	/// Static, so it outlives lobby instances and scene loads; it holds boxed en_LOBBY_POPUP_KIND
	/// values that Co_QPopupShow casts back.
	/// </summary>
	private static Queue		m_QPopup = new Queue();
	public static csFlagDef.en_LOBBY_POPUP_KIND	ENQUEUE_POPUP{set{m_QPopup.Enqueue(value);}}

	private csFlagDef.LOBBY_INIT_STEP	m_enStep;

	private bool			m_bAB_Loaded;
	private bool			m_bReqServPost;
	/// <summary>
	/// Static, so the review popup is offered at most once per application run, even if the lobby
	/// loads again.
	/// </summary>
	private static bool		m_bReviewTry = false;
	
	// Use this for initialization
	void Start () {
		m_enStep = csFlagDef.LOBBY_INIT_STEP.NONE;
		StartCoroutine(Co_Init());
	}
	IEnumerator	Co_Init()
	{
		// Asset Bundle SetDealer IMG Load
		StartCoroutine(Co_LoadAssetBundle());
		while(m_bAB_Loaded == false)
		{
			yield return null;
		}
		
		FindObjectOfType<csLobbyDealerImg>().Show();

		// PostCheck Request
		m_enStep = csFlagDef.LOBBY_INIT_STEP.POSTCHECK_START;
		PostCheck();
		// Co_ReqServ_POST sets POSTCHECK_END when the reply arrives, which ends this wait.
		while(m_enStep == csFlagDef.LOBBY_INIT_STEP.POSTCHECK_START)
		{
			yield return null;
		}
		
		// Q에 담긴 팝업 Show
		if(m_QPopup.Count > 0)
		{
			StartCoroutine(Co_QPopupShow());
			// Co_QPopupShow sets QPOPUP_START before its first yield, so this wait covers the
			// whole queue.
			while(m_enStep == csFlagDef.LOBBY_INIT_STEP.QPOPUP_START)
			{
				yield return null;
			}
		}

		if(csMyInvenData.REVIEW_EDIT == false && m_bReviewTry == false)
		{
			m_bReviewTry = true;
			FindObjectOfType<csPopupMng_Lobby>().ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.REVIEW_EDIT, null);
	
			while(csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.REVIEW_EDIT)
			{
				yield return null;
			}
		}
		
		CreateLinkApp();
	}

	void CreateLinkApp()
	{
		if(csBtLinkApp.m_ArrLinkInfo.Count == 0)
			return;

		AssetBundle ab_bundle = csUpdateInfo.GetAssetBundle("linkapp", PATCHINFO_KIND.MAINMENU);
		if(ab_bundle == null) return;

		UIAtlas atlLinkApp = (UIAtlas)ab_bundle.Load("ngui_atl_linkapp", typeof(UIAtlas));
		UnityEngine.Object obj = ab_bundle.Load("pf_BtLinkApp", typeof(UnityEngine.Object));
		
		GameObject objLinkApp = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
		objLinkApp.transform.parent = GameObject.Find("Group_Buttons").transform;
		objLinkApp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		objLinkApp.transform.localPosition = new Vector3(570f, -165f, 0f);
		
		Transform transBG = objLinkApp.transform.FindChild("bg");
		Transform transIco = transBG.FindChild("ico");
		Transform transEff = transIco.FindChild("effect");

		transBG.GetComponent<UISprite>().atlas = atlLinkApp;
		transBG.GetComponent<UISprite>().spriteName = "LinkBtn01";
		transIco.GetComponent<UISprite>().atlas = atlLinkApp;
		transEff.GetComponent<UISprite>().atlas = atlLinkApp;
		transEff.GetComponent<UISprite>().spriteName = "LinkBtn_Eff01";

		objLinkApp.transform.FindChild("bg").gameObject.AddComponent<csBtLinkApp>();
	}

	IEnumerator		Co_LoadAssetBundle()
	{
		m_bAB_Loaded = false;
		// Both bundles are queued and then loaded in one batch, and IsLoaded is polled each frame.
		csABLoadManager.Instance().Add(csFlagDef.GetBundleName_SelDealerIDX(csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX), PATCHINFO_KIND.MAINMENU);
		csABLoadManager.Instance().Add("linkapp", PATCHINFO_KIND.MAINMENU);
		csABLoadManager.Instance().Load();

		while(!csABLoadManager.Instance().IsLoaded)
		{
			yield return null;
		}
		m_bAB_Loaded = true;
	}
	
	private void UnLoadAssetBundle()
	{
		System.GC.Collect();
		csABLoadManager.Instance().UnLoadAll_IMG();
	}	
	
	public void	SceneChange(string StrScene)
	{
		// 타 씬 전환. IEnumerator로 해야만 UnloadUnusedAssets 가능하다
		StartCoroutine(Co_SceneChange(StrScene));
	}
	IEnumerator Co_SceneChange(string StrSceneName)
	{
		// False를 하면 에러가 난다. 한 구간을 만들어 주어야한다 (한 프레임 딜레이)
		yield return new WaitForSeconds(0.1f);
		
		GameObject.Find ("0_Cam_Main").GetComponent<Camera>().enabled = false;
		
		// AssetBundle UnLoad
		UnLoadAssetBundle();
		Application.LoadLevel(StrSceneName);
	}
	
	IEnumerator		Co_QPopupShow()
	{
		m_enStep = csFlagDef.LOBBY_INIT_STEP.QPOPUP_START;
		// Shows one popup at a time. After each one it waits until csPopupMng_Lobby.POPUP_KIND
		// returns to NONE, plus one extra frame, before the next dequeue. A kind the manager
		// ignores is still dequeued and skipped.
		while(m_QPopup.Count > 0)
		{
			csFlagDef.en_LOBBY_POPUP_KIND kind = (csFlagDef.en_LOBBY_POPUP_KIND)m_QPopup.Dequeue();
			GameObject.Find("PopupMng").GetComponent<csPopupMng_Lobby>().ShowPopup(kind, null);
			
	        while(csPopupMng_Lobby.POPUP_KIND != csFlagDef.en_LOBBY_POPUP_KIND.NONE)
			{
				yield return null;
			}
			yield return null;
		}
		m_enStep = csFlagDef.LOBBY_INIT_STEP.QPOPUP_END;

		yield return null;
	}

	public void PostCheck()
	{
		StartCoroutine(Co_PostCheck());
	}
	IEnumerator		Co_PostCheck()
	{
		// m_bReqServPost blocks a second request while one is pending; Co_ReqServ_POST clears it.
		if(false == m_bReqServPost)
		{
			m_bReqServPost = true;
			csLoginManager.ReqServ_PostRead(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, string.Empty);
			StartCoroutine(Co_ReqServ_POST());
		}

		yield return null;
	}
	IEnumerator		Co_ReqServ_POST()
	{
		yield return null;

		while(csWWWiki.RECV == false)
		{
			yield return null;
		}
		
		int nCnt = 0;
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			// 받아온 우편함 리스트 [구분자 : |]
			string[] rets = csWWWiki.RECV_VAL.Split(new char[]{'|'});
			foreach(string ret in rets)
			{
				// 우편함 정보 [구분자 : ,]
				string[] vals = ret.Split(new char[]{','});
				// Only entries with exactly eight comma-separated fields count as mail, e.g.
				// "a,b,c,d,e,f,g,h|" gives one eight-field entry plus one empty entry, so
				// MAIL_COUNT is 1. A failed receive code stores 0.
				if(vals.Length == 8)
				{
					nCnt++;
				}
			}
		}
		
		csMyInvenData.MAIL_COUNT = nCnt;

		m_bReqServPost = false;
		m_enStep = csFlagDef.LOBBY_INIT_STEP.POSTCHECK_END;
	}
}
