/*
 * Forwards a popup button click to the withdrawal handler, using this object's name as the button
 * id.
 */
using UnityEngine;

public class csBtWithDrawal_InPopup : csButtonBase
{
	void OnClick()
	{
		base.OnClick();
		
		// The name must be "bt_close" or "bt_ok" for InPopupButtonClick to act; any other name
		// does nothing.
		FindObjectOfType<csBtConfig_WithDrawal>().SendMessage("InPopupButtonClick", this.gameObject.name);

	}
}
