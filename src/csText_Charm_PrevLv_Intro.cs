/*
 * Shows the level recorded before the last attempt and that level's apply percent; for example,
 * level 4 at 0.2 gives 4 and 20.
 */
using UnityEngine;


public class csText_Charm_PrevLv_Intro : csTextEx
{
    protected override void SetText()
    {
        csFlagDef.BUFF_CHARM PREV_LV = csCharmRFCMng.RESULT_LV_PREV;

        Clear_AddArgs(((int)PREV_LV).ToString());
        AddArgs(Mathf.RoundToInt(csNumericaDef.GetCharmBuffApplyPercent(PREV_LV) * 100.0f).ToString());

        base.SetText();
    }
}
