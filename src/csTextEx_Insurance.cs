/*
 * Fills the text argument with the insurance amount, scaled by 1000 and formatted as coins.
 */
using UnityEngine;

public class csTextEx_Insurance : csTextEx
{
    protected override void SetText()
    {
        Clear_AddArgs(csNumericaDef.GetCoinsToText(csMyInvenData.INSURANCE_CNT * 1000.0m));
        base.SetText();
    }
}
