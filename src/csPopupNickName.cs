/*
 * Popup that closes itself when ClickButton receives a name containing "bt_signup" or "bt_close";
 * any other name is ignored.
 */
using UnityEngine;

public class csPopupNickName : csPopupBase {
	
	public override void		ShowPopup(GameObject objRcv)
	{
		base.ShowPopupEx(objRcv, false);
	}
	public override void		ClosePopup()
	{
		base.ClosePopupEx (false);
	}
	
	public override void		ClickButton(string btname)
	{
		if(btname.Contains("bt_signup"))
		{
			ClosePopup();
		}
		else if(btname.Contains("bt_close"))
		{
			ClosePopup();
		}
	}
}
