/*
 * Shown through the base helper; a bt_close button quits the application, then closes the popup.
 */
using UnityEngine;

public class csPopupRepairServer : csPopupBase
{
	public override void ShowPopup( GameObject objRcv )
	{
		ShowPopupEx( objRcv , false );
	}

	public override void ClickButton( string btname )
	{
		if( btname.Contains("bt_close"))
		{
			Application.Quit();
			ClosePopupEx( false );
		}
	}
}
