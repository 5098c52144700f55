/*
 * Shows the next level's rate doubled; for example, 0.2 shows 40.
 */
using UnityEngine;


public class csText_Charm_Card_Advance_Pct : csTextEx
{
    protected override void SetText()
    {
        int nVal = Mathf.RoundToInt(csNumericaDef.CharmBuff_ReinForcePercent(csMyInvenData.BUFF_CHARM + 1) * 100.0f * 2.0f);
        Clear_AddArgs(nVal.ToString());
        base.SetText();
    }
}
