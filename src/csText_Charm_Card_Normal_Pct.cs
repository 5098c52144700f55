/*
 * Shows the next level's rate as a whole percent; for example, 0.2 shows 20.
 */
using UnityEngine;


public class csText_Charm_Card_Normal_Pct : csTextEx
{
    protected override void SetText()
    {
        int nVal = Mathf.RoundToInt(csNumericaDef.CharmBuff_ReinForcePercent(csMyInvenData.BUFF_CHARM + 1) * 100.0f);
        Clear_AddArgs(nVal.ToString());
        base.SetText();
    }
}
