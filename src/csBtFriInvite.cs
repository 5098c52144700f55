/*
 * Button that asks csDeviceInfo whether the com.kakao.talk app is present, stores the answer in
 * csPopupFriInvite.m_bIsInstallKakao, then opens the friend-invite popup.
 */
using UnityEngine;
using System.Collections;

public class csBtFriInvite : csButtonBase
{
	private bool m_bRet = false;
	
	void OnClick()
	{
		// m_bRet blocks repeat clicks until the coroutine finishes, and ignored clicks skip base
		// handling too.
		if (m_bRet == true) {
			return;
		}

		base.OnClick ();

		m_bRet = true;
		StartCoroutine (Co_IsInstallKakaoTalk());
	}
	
	private IEnumerator Co_IsInstallKakaoTalk()
	{
		//로컬 kakao talk 설치여부 요청
		csDeviceInfo device_info = GameObject.Find ("DeviceInfo").GetComponent<csDeviceInfo> ();
		device_info.GetExistApp ("com.kakao.talk");
		// Polls once per frame for the device reply; only the exact string "true" counts as
		// installed.
		while(device_info.IS_RCV == false) {
			yield return null;
		}
		
		if (device_info.RCV_VAL == "true") 
		{
			csPopupFriInvite.m_bIsInstallKakao = true;
		}
		else
		{
			csPopupFriInvite.m_bIsInstallKakao = false;
		}
		
		m_bRet = false;
		FindObjectOfType<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.FRI_INVITE, null);

		yield return null;
	}
}
