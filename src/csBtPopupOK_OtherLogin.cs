using UnityEngine;
using System.Collections;

/// <summary>
/// Confirms a device reset for the current account, then quits the app.
/// </summary>
public class csBtPopupOK_OtherLogin : csButtonBase {

	private bool	bReqServ	= false;
	private UIInput	ComID;
	private UIInput ComPW;
	private UILabel	ComAlarm;

	void OnClick()
	{
		base.OnClick();
		if(this.bReqServ)
			return;
		this.bReqServ = true;
		StartCoroutine(Co_SendParent_ReqOtherLogin());
	}

	IEnumerator Co_SendParent_ReqOtherLogin()
	{
		yield return 0;
		bool bSuccess = false;

		// Tries the reset up to three times and stops at the first S_OK.
		for(int i=0; i<3; i++)
		{
			csLoginManager.ReqServ_ResetDevice(csMyInvenData.MYINFO.ID, 
			                                   csMyInvenData.MYINFO.USER_TOKEN);
			while(!csWWWiki.RECV)
			{
				yield return 0;
			}
			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
			{
				bSuccess = true;
				break;
			}
		}
		// If all three tries fail it just stops; the app stays open and nothing is shown, and the
		// button can be pressed again.
		if(!bSuccess)
		{
			this.bReqServ = false;
			yield break;
		}
		Application.Quit();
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
