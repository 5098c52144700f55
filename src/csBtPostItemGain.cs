/*
 * Claims one mail item. It sends a read request carrying the parent row's name, which is the row's
 * mail index set by csGroupPostItems, then waits for the reply. On success it plays a sound,
 * refreshes member info and shows the gain popup with the item's icon and formatted count. The
 * popup's OK button then reloads the whole mail list.
 */
using UnityEngine;
using System.Collections;

public class csBtPostItemGain : MonoBehaviour {
	
	private bool m_bReqServ = false;
	
	private csPopupGainItemInfo m_ComPostGainItem;
	private csSoundEffectMng m_ComSEM;
	
	public string m_SND_Name_POST_ITEM = "EFF_post_item";
	
	void Start()
	{
		m_ComSEM = FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();
		m_ComPostGainItem = FindObjectOfType<csPopupGainItemInfo>();
	}
	
	void OnClick()
	{
		// Clicks are ignored while a request is pending; the flag clears as soon as any reply
		// arrives, OK or not.
		if(m_bReqServ) return;
		m_bReqServ = true;
		
		// 메일 호출
		csLoginManager.ReqServ_PostRead(csMyInvenData.MYINFO.ID,
		                                csMyInvenData.MYINFO.USER_TOKEN,
		                                transform.parent.name);
		StartCoroutine(Co_ReqServ());
	}
	
	IEnumerator Co_ReqServ()
	{
		yield return null;
		
		while(!csWWWiki.RECV)
		{
			yield return null;
		}
		m_bReqServ = false;
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			m_ComSEM.PlaySound(m_SND_Name_POST_ITEM, csFlagDef.en_SOUND_KIND.EFFECT);
			csPostItem ComInfo = transform.GetComponentInParent<csPostItem>();
			
			string StrCnt = string.Empty;
			// A context 2 of 1 formats the count as coins; any other value shows the plain number.
			if(ComInfo.POST_INFO.m_nContext_2 == 1)
				StrCnt = csNumericaDef.GetCoinsToText(ComInfo.POST_INFO.m_nCount);
			else
				StrCnt = ComInfo.POST_INFO.m_nCount.ToString();
			
			// 메인 화면의 정보 갱신
			csLoginManager.ReqServ_MemberInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);
			while(!csWWWiki.RECV)
			{
				yield return null;
			}
			
			// 업데이트 후, 시스템 메시지 없으면 갱신
			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				csLoginManager.SetMemberInfo(csWWWiki.RECV_VAL);
			}
			
			// 몇번 이벤트 지급이었는지 확인 후. 메인 화면에 보여줌
			m_ComPostGainItem.Show(ComInfo.GetString_RewardSpriteName(ComInfo.POST_INFO.m_nContext_2),
			                       string.Format(ComInfo.GetStringContext2(ComInfo.POST_INFO.m_nContext_2), StrCnt));
		}
	}
}
