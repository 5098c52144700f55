/*
 * Popup whose "bt_close" button calls Application.Quit and then closes it; other button names do
 * nothing.
 */
using UnityEngine;

public class csPopupNetError : csPopupBase {
	
	public override void	ShowPopup(GameObject objRcv)
	{
		base.ShowPopupEx(objRcv, false);
	}
	
	public override void		ClickButton(string btname)
	{
		if(btname.Contains("bt_close"))
		{
			Application.Quit();	
			ClosePopupEx(false);
		}
	}
}
