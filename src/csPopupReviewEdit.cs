using UnityEngine;
using System.Collections;

/// <summary>
/// 리뷰 작성 요청 팝업 (로비). 확인을 누르면 스토어 페이지를 열고 서버에 리뷰 작성을 알린 뒤 닫는다. 닫기는 그냥 닫는다.
/// </summary>
public class csPopupReviewEdit : csPopupBase {

	private bool m_bReq = false;

	public override void ShowPopup(GameObject objRcv)
	{
		m_bReq = false;
		base.ShowPopup(objRcv);
	}

	public override void ClickButton (string btname)
	{
		// 요청 중에는 버튼 무시
		if(m_bReq) return;

		if(btname.Contains("bt_ok"))
		{
			m_bReq = true;
			// 스토어 리뷰 페이지로 보낸 뒤 서버에 알린다.
			Application.OpenURL("market://details?id=com.torsara.casinobeautygirls");
			StartCoroutine(Co_ReqReviewEdit());
		}
		else if(btname.Contains("bt_close"))
		{
			ClosePopup();
		}
	}

	private IEnumerator Co_ReqReviewEdit()
	{
		bool bSuccess = false;

		for(int i=0; i<3; ++i)
		{
			csLoginManager.ReqServ_ReviewEdit(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);
			while(!csWWWiki.RECV) { yield return null; }

			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				bSuccess = true;
				break;
			}
		}

		// 작성했으면 다시 묻지 않는다.
		if(bSuccess)
			csMyInvenData.REVIEW_EDIT = true;

		m_bReq = false;
		ClosePopup();
	}
}
