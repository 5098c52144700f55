/*
 * A loading popup that ignores buttons and closes only through EndResourceLoading.
 */
using UnityEngine;

public class csPopupResourceLoading : csPopupBase {
		
	public void	EndResourceLoading()
	{
			ClosePopup ();
	}

	public override void ClickButton(string btname){}
}
