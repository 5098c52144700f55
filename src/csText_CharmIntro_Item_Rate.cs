/*
 * Shows the CharmBuff_ReinForcePercent rate for the level in the grandparent's name; for example,
 * Item_3 with a rate of 0.45 shows 45.
 */
using UnityEngine;

public class csText_CharmIntro_Item_Rate : csTextEx
{
    protected override void SetText()
    {
        int lv = int.Parse(transform.parent.parent.name.Replace("Item_", string.Empty));

        int nVal = Mathf.RoundToInt(csNumericaDef.CharmBuff_ReinForcePercent((csFlagDef.BUFF_CHARM)lv) * 100.0f);

        Clear_AddArgs(nVal.ToString());
        base.SetText();
    }
}
