/*
 * Popup using the base show and close helpers; any button name containing bt_close closes it.
 */
using UnityEngine;

public class csPopupOtherDevice : csPopupBase
{
	public override void ShowPopup( GameObject objRcv )
	{
		ShowPopupEx( objRcv , false );
	}

	public override void ClosePopup( )
	{
		ClosePopupEx( false );
	}


	public override void ClickButton( string btname )
	{
		if( btname.Contains("bt_close"))
		{
			ClosePopup();
		}
	}
}
