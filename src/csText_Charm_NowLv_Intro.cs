/*
 * Shows two arguments: the current level, then its apply percent rounded; for example, 0.15 gives
 * 15.
 */
using UnityEngine;
using System.Collections;

public class csText_Charm_NowLv_Intro : csTextEx
{
    protected override void SetText()
    {
        int nLv = (int)csMyInvenData.BUFF_CHARM;
        Clear_AddArgs(nLv.ToString());
        AddArgs(Mathf.RoundToInt(csNumericaDef.GetCharmBuffApplyPercent(csMyInvenData.BUFF_CHARM) * 100.0f).ToString());

        base.SetText();
    }
}
