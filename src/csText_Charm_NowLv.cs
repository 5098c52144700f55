/*
 * Shows the current BUFF_CHARM level as its integer value.
 */
using UnityEngine;


public class csText_Charm_NowLv : csTextEx
{
    protected override void SetText()
    {
        Clear_AddArgs(((int)csMyInvenData.BUFF_CHARM).ToString());
        base.SetText();
    }
}
