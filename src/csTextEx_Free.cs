/*
 * Builds the arguments for the free charge text: the charge amount for the player's VIP level, the
 * number of free charges left, and the maximum.
 */
using UnityEngine;

public class csTextEx_Free : csTextEx
{
    protected override void SetText()
    {
        int nCharge = 100;
        switch (csMyInvenData.VIP_LV)
        {
            case 0: nCharge = 100; break;
            case 1: nCharge = 200; break;
            case 2: nCharge = 500; break;
            case 3: nCharge = 1000; break;
            case 4: nCharge = 3000; break;
            case 5: nCharge = 5000; break;
            case 6: nCharge = 10000; break;
            default: nCharge = 100; break;
        }

        // Example: VIP level 3 gives 1000, which is scaled to 1,000,000 before formatting. Levels
        // outside 0 to 6 use 100.
        Clear_AddArgs(csNumericaDef.GetCoinsToText(Mathf.FloorToInt(nCharge * 1000f)));
        AddArgs(csMyInvenData.FreeChargeCnt.ToString());
        AddArgs(csMyInvenData.FreeChargeMAX.ToString());

        base.SetText();
    }
}
