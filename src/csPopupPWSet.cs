/*
 * Password setting popup: each ShowPopup clears both input fields and restores the alarm label to
 * text T_183 before the base popup shows it. Any button name containing bt_close closes the popup.
 */
using UnityEngine;

public class csPopupPWSet : csPopupBase
{
    void SetInitData()
    {
        // Input reset
        m_Obj_bg.transform.FindChild("pw_set").FindChild("input").GetComponent<UIInput>().value = string.Empty;
        m_Obj_bg.transform.FindChild("pw_confirm").FindChild("input").GetComponent<UIInput>().value = string.Empty;
        // label reset
        m_Obj_bg.transform.FindChild("alarm").FindChild("txt_pw_alarm").GetComponent<UILabel>().text = csLanguageMng.GetText("T_183");
    }

	public override void ShowPopup(GameObject objRcv)
	{
		// 초기화 작업
		SetInitData();
		base.ShowPopup( objRcv);
	}

	public override void ClickButton(string btname)
	{
		if (btname.Contains("bt_close"))
		{
			ClosePopup();
		}
	}
	
	public int ReqServ_PWSet(string strPW)
	{
		int nErr = 1;
		
		return nErr;
	}
}
