/*
 * Fills the text argument with the number of rubies that using insurance requires.
 */
using UnityEngine;

public class csTextEx_UseRubyNeedCntForInsurance : csTextEx
{
    protected override void SetText()
    {
        Clear_AddArgs(csNumericaDef.INSURANCE_USE_RUBY_NEED_CNT.ToString());
        base.SetText();
    }
}
