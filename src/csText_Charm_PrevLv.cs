/*
 * Shows the level recorded before the last attempt as a number.
 */
using UnityEngine;


public class csText_Charm_PrevLv : csTextEx
{
    protected override void SetText()
    {
        Clear_AddArgs(((int)csCharmRFCMng.RESULT_LV_PREV).ToString());
        base.SetText();
    }
}
