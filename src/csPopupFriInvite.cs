using UnityEngine;
using System.Collections;

public class csPopupFriInvite : csPopupBase {

	public static bool m_bIsInstallKakao = false;
	private bool m_bReq = false;

	public override void ShowPopup(GameObject objRcv)
	{
		base.ShowPopup(objRcv);
	}

	public override void ClickButton (string btname)
	{
		if(m_bReq) return;

		if(btname.Contains("bt_close"))
		{
			ClosePopup();
		}
		else if(btname.Contains("bt_katalk"))
		{
			m_bReq = true;
			StartCoroutine(Co_ReqLinkURL("kakao"));
		}
		else if(btname.Contains("bt_share"))
		{
			m_bReq = true;
			StartCoroutine(Co_ReqLinkURL("share"));
		}
		else if(btname.Contains("bt_sms"))
		{
			m_bReq = true;
			StartCoroutine(Co_ReqLinkURL("sms"));
		}
	}


	private IEnumerator Co_ReqLinkURL(string StrKind)
	{
		bool bSuccess = false;

		for(int i=0; i<3; ++i)
		{
			csLoginManager.ReqServ_FriInviteURL(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, StrKind);
			while(!csWWWiki.RECV) { yield return null; }

			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				bSuccess = true;
				break;
			}
		}

		if(bSuccess)
		{
			string StrURL = csWWWiki.RECV_VAL;

			if(StrKind == "kakao")
			{
				if(m_bIsInstallKakao)
				{
					csDeviceInfo device_info = GameObject.Find("DeviceInfo").GetComponent<csDeviceInfo>();
					string strmesg = string.Format("{0} @link {1}", csLanguageMng.GetText("T_180"), StrURL);
					device_info.LinkKaKao(strmesg, csFlagDef.ROOT_URL + "game_patch/baccarat/BAC_ICONC_kakao.png");
				}
				else
				{
					Application.OpenURL("market://details?id=com.kakao.talk");
				}
			}
			else if(StrKind == "share")
			{
				string msg = string.Format("{0} @link {1}", csLanguageMng.GetText("T_180"), StrURL);

				#if UNITY_EDITOR
				Debug.Log(msg);

				#else
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				intentObject.Call<AndroidJavaObject>("setType", "text/plain");
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), csLanguageMng.GetText("T_181"));
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), msg);
				
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				currentActivity.Call("startActivity", intentObject);
				#endif

			}
			else if(StrKind == "sms")
			{
				string msg = string.Format("{0} @link {1}", csLanguageMng.GetText("T_180"), StrURL);

				csDeviceInfo device_info = GameObject.Find("DeviceInfo").GetComponent<csDeviceInfo>();
				device_info.SmsSend(msg);
			}
		}

		m_bReq = false;
		yield return null;
	}
}
