/*
 * Shows the apply percent for the level in the grandparent's name; for example, Item_7 gives level
 * 7, and a rate of 0.3 shows as 30.
 */
using UnityEngine;

public class csText_CharmIntro_Item_Content : csTextEx
{
    protected override void SetText()
    {
        int lv = int.Parse(transform.parent.parent.name.Replace("Item_", string.Empty));

        int nVal = Mathf.RoundToInt(csNumericaDef.GetCharmBuffApplyPercent((csFlagDef.BUFF_CHARM)lv) * 100.0f);

        Clear_AddArgs(nVal.ToString());
        base.SetText();
    }
}
