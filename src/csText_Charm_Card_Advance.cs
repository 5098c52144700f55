/*
 * Shows the advance charm card count from csMyInvenData.
 */
using UnityEngine;


public class csText_Charm_Card_Advance : csTextEx
{
    protected override void SetText()
    {
        Clear_AddArgs(csMyInvenData.ADVCharmCardCnt.ToString());
        base.SetText();
    }
}
