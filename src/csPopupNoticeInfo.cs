/*
 * Fills a notice popup's title and body from a static notice value that must be set before
 * showing, and closes the popup on the close button.
 */
using UnityEngine;

public class csPopupNoticeInfo : csPopupBase
{
	// static 연결 - 공지 정보
	static csPatchManager.st_Notice m_stInfo;
	public static csPatchManager.st_Notice NOTICE_INFO { set { m_stInfo = value; } get { return m_stInfo; } }

	public override void ShowPopup (GameObject objRcv)
	{
		base.ShowPopupEx (objRcv, false);

		m_Obj_bg.FindChild("inner_bg").FindChild("txt_title").GetComponent<UILabel>().text = m_stInfo.TITLE;
		// Literal backslash-n pairs become real line breaks for the label.
		m_Obj_bg.FindChild("inner_bg").FindChild("txt_contents").GetComponent<UILabel>().text = m_stInfo.CONTENTS.Replace("\\n","\n");
	}

	public override void ClickButton(string btname)
	{
		if( btname.Contains("bt_close") == true )
		{
			ClosePopupEx(false);
		}
	}
}
