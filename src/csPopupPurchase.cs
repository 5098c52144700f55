/*
 * Closes the purchase popup on any button whose name contains "bt_close"; other buttons do
 * nothing.
 */
using System;

public class csPopupPurchase : csPopupBase
{
    public override void ClickButton(string btname)
    {
        if (btname.Contains("bt_close"))
        {
            ClosePopup();
        }
    }
}
