/*
 * Clicking this button selects the store's DEALER tab. In the gallery or dealer-change scene it
 * then asks that scene's manager to switch to Scene_Store; in other scenes only the tab is set.
 */
using System;

public class csPopupOK_PurchaseDealer : csButtonBase
{
    #region button

    void OnClick()
    {
        base.OnClick();
        csStoreManager.SELECTED_TAP = csFlagDef.en_STORE_TAP.DEALER;
        if(UnityEngine.Application.loadedLevelName == "Scene_Gallery")
            UnityEngine.Object.FindObjectOfType<csGalleryManager>().SceneChange("Scene_Store");
        else if(UnityEngine.Application.loadedLevelName == "Scene_DealerChange")
            UnityEngine.Object.FindObjectOfType<csDealerChangeManager>().SceneChange("Scene_Store");
    }

    #endregion
}
