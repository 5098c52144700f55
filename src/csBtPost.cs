/*
 * Button that shows the mail count and, on click, reads the post list from the server into
 * csGroupPostItems before opening the post popup. Update relabels the count only when
 * csMyInvenData.MAIL_COUNT changes or the label is empty. The request is sent once with no
 * retries, and Co_ReqServ waits for the shared csWWWiki reply.
 */
using UnityEngine;
using System.Collections;

public class csBtPost : csButtonBase
{
	private bool m_bReqServ = false;

	private int m_nMailCount = 0;
	private Transform m_ChildTxtCnt = null;
	private void Start()
	{
		m_ChildTxtCnt = transform.FindChild ("bg_cnt").FindChild ("txt_cnt");
	}
	
	private void Update()
	{
		if (m_ChildTxtCnt != null) {
			// The empty-text check forces a first draw even when the count is already 0; positive
			// counts show as "+N", so 3 becomes "+3".
			if (m_nMailCount != csMyInvenData.MAIL_COUNT ||
			    m_ChildTxtCnt.GetComponent<UILabel> ().text.Length == 0) {
				m_nMailCount =  csMyInvenData.MAIL_COUNT;
				if (m_nMailCount > 0) {
					m_ChildTxtCnt.GetComponent<UILabel> ().text = "+" + m_nMailCount.ToString ();
				} else {
					m_ChildTxtCnt.GetComponent<UILabel> ().text = "0";
				}
			}
		}
	}

	void OnClick()
	{
		base.OnClick ();

		if (m_bReqServ == true) 
		{
			return;
		}

		m_bReqServ = true;

		csLoginManager.ReqServ_PostRead (csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, string.Empty);
		StartCoroutine (Co_ReqServ ());
	}

	private IEnumerator Co_ReqServ()
	{
		yield return null;
		
		while (csWWWiki.RECV == false) 
		{
			yield return null;
		}
		
		m_bReqServ = false;

		ArrayList arr_data = new ArrayList ();
		if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK) 
		{
			string[] rets = csWWWiki.RECV_VAL.Split ('|');
			for (int i = 0; i < rets.Length; i++) 
			{
				// Entries without exactly eight fields are skipped; the second field is not
				// stored, and the device clock is kept next to the server time.
				string[] vals = rets [i].Split (',');

				//nIDX, nMail_Index, nContext_1, nContext_2, nCount, dtStart, dtEnd, dtNow
				if (vals.Length == 8)
				{
					csGroupPostItems.st_Post_Info info = default(csGroupPostItems.st_Post_Info);
					info.m_nIDX = int.Parse (vals [0]);
					info.m_nContext_1 = int.Parse (vals [2]);
					info.m_nContext_2 = int.Parse (vals [3]);
					info.m_nCount = int.Parse (vals [4]);
					info.m_dtTimeStart = System.Convert.ToDateTime (vals [5]);
					info.m_dtTimeEnd = System.Convert.ToDateTime (vals [6]);
					info.m_dtTimeNowServ = System.Convert.ToDateTime (vals [7]);
					info.m_dtTimeNowDevice = System.DateTime.Now;

					arr_data.Add (info);
				}
			}

			csGroupPostItems.ClearAndAdd (arr_data);
			// The count becomes the number of parsed entries, so Update relabels the button on the
			// next frame.
			csMyInvenData.MAIL_COUNT = arr_data.Count;
			
			FindObjectOfType<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.POST, null);
		}
		else
		{	//Net Error
			FindObjectOfType<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR, null);
			
			while(csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR)
			{
				yield return null;
			}
		}
	}

}
