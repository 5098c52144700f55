/*
 * Shows and closes the tip popup through the Ex variants with false, and ignores every button
 * click.
 */
using UnityEngine;

public class csPopupLineTip : csPopupBase {

	public override void ShowPopup(GameObject objRcv)
	{
		base.ShowPopupEx(objRcv, false);
	}

	public override void ClosePopup()
	{
		base.ClosePopupEx(false);
	}

	public override void ClickButton (string btname)
	{
	}
}
