/*
 * Checks a new password against its confirmation and asks the enclosing csPopupPWSet to set it on
 * the server. bReqServ turns away further clicks from the moment a request starts until the
 * coroutine ends, whatever the result. A reply code of 1 updates the stored password, empties both
 * inputs and tells the popup to close.
 */
using UnityEngine;
using System.Collections;

public class csBtPopupOK_PWSet : csButtonBase {

	private bool	bReqServ	= false;
	private UIInput	ComPW;
	private UIInput	ComPWConfirm;
	private UILabel	ComAlarm;

	void OnClick()
	{
		base.OnClick();
		if(bReqServ)
			return;

		// The inputs and the alarm label are found by scene object name on the first click and
		// then reused.
		if(ComPW == null)
		{
			ComPW = GameObject.Find("pw_set").transform.FindChild("input").GetComponent<UIInput>();
		}
		if(ComPWConfirm == null)
		{
			ComPWConfirm = GameObject.Find("pw_confirm").transform.FindChild("input").GetComponent<UIInput>();
		}
		if(ComAlarm == null)
		{
			ComAlarm = GameObject.Find("txt_pw_alarm").GetComponent<UILabel>();
		}
		string StrPW		= ComPW.value;
		string StrPWCfm		= ComPWConfirm.value;

		bool bRet = true;
		// The length must be 4 to 12 inclusive, so 3 or 13 characters show T_100. Only a valid
		// length goes on to the comparison with the confirmation.
		if(StrPW.Length < 4 || StrPW.Length > 12)
		{
			ComAlarm.text = csLanguageMng.GetText("T_100");
			bRet = false;
		}
		else if(StrPW.CompareTo(StrPWCfm) != 0)
		{
			ComAlarm.text = csLanguageMng.GetText("T_101");
			bRet = false;
		}
		if(bRet)
		{
			bReqServ 	= true;
			StartCoroutine(Co_SendParent_ReqPWSet(StrPW));
		}
	}

	IEnumerator Co_SendParent_ReqPWSet(string pw)
	{
		csPopupPWSet com = transform.GetComponentInParent<csPopupPWSet>();
		if(com == null)
		{
			bReqServ	= false;
			yield break;
		}
		// Any code other than 1 leaves the inputs and the popup as they are; bReqServ is still
		// cleared below.
		int nRcvCode	= com.ReqServ_PWSet(pw);
		if(nRcvCode == 1)
		{
			//비번설정 완료
			csMyInvenData.MYINFO.ChangePW(pw);
			ComPW.value			= string.Empty;
			ComPWConfirm.value	= string.Empty;
			com.SendMessage("ClosePopup");
		}
		bReqServ 	= false;
	}

	protected virtual void SendParent_Click(Transform parent)
	{
		csPopupBase com = transform.GetComponentInParent<csPopupBase>();
		if(com == null)
		{
			return;
		}
		com.SendMessage("ClickButton", gameObject.name);
	}
}
