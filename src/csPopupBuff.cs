/*
 * Closes the popup when the clicked button's name contains bt_close.
 */
using UnityEngine;

public class csPopupBuff : csPopupBase {
	public override void ClickButton(string btname) {
		if(btname.Contains("bt_close"))
			ClosePopup();
	}
}
