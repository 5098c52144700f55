/*
 * Popup whose "bt_close" button calls Application.Quit and then ClosePopup; it passes false to
 * both base Ex methods.
 */
using UnityEngine;

public class csPopupNoID : csPopupBase {

	public override void	ShowPopup(GameObject objRcv)
	{
		base.ShowPopupEx(objRcv, false);
	}

	public override void	ClosePopup ()
	{
		base.ClosePopupEx (false);
	}

	public override void		ClickButton(string btname)
	{
		if(btname.Contains("bt_close"))
		{
			Application.Quit();
			ClosePopup();
		}
	}
}
