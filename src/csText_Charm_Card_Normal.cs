/*
 * Shows the normal charm card count from csMyInvenData.
 */
using UnityEngine;


public class csText_Charm_Card_Normal : csTextEx
{
    protected override void SetText()
    {
        Clear_AddArgs(csMyInvenData.CharmCardCnt.ToString());
        base.SetText();
    }
}
