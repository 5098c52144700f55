/*
 * An OK button that calls ReqUnLockUse on the csPopupUnLockGallery found in its parents.
 */
using UnityEngine;

public class csBtPopupOK_Unlock : csButtonBase 
{
    void OnClick()
	{
		base.OnClick();
		
		transform.GetComponentInParent<csPopupUnLockGallery>().ReqUnLockUse();
	}       
}
