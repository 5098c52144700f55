/*
 * Opens the store's VIP popup through the scene's popup manager.
 */
using UnityEngine;

public class csBtVIP_Store : csButtonBase {
    void OnClick()
    {
        base.OnClick();
        FindObjectOfType<csPopupMng_Store>().ShowPopup(csFlagDef.en_STORE_POPUP_KIND.VIP, null);                        
    }
}
