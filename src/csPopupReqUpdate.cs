/*
 * Shows a popup whose close button opens the app's store listing, asks the application to quit,
 * and then closes the popup.
 */
using UnityEngine;

using LitJson;

public class csPopupReqUpdate : csPopupBase
{
    public override void ShowPopup(GameObject objRcv)
    {
        base.ShowPopupEx(objRcv, false);
    }

    public override void ClickButton(string btname)
    {
        if( btname.Contains("bt_close"))
        {
            Application.OpenURL("market://details?id=com.torsara.casinobeautygirls");
            Application.Quit();
			ClosePopupEx(false);
        }
    }
}
