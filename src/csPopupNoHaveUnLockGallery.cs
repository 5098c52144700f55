/*
 * @Created		: 2014. 5. 05 
 */
using UnityEngine;

public class csPopupNoHaveUnLockGallery : csPopupBase 
{
		
		/// <summary>
		/// Only button names containing "bt_close" are handled.
		/// </summary>
		public override void ClickButton(string btname)
		{
				if(btname.Contains("bt_close"))
				{
						ClosePopup ();
				}
		}
}
