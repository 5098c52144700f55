/*
 * Closes this popup for any clicked button whose name contains bt_close.
 */
using UnityEngine;

public class csPopupOtherLogin : csPopupBase {

	public override void ClickButton(string btname)
	{
		if(btname.Contains("bt_close"))
		{
			ClosePopup();
		}
	}
}
