/*
 * Fills a package item's text with three arguments in order: the ruby count, the gold count as
 * coin text, and the charm card count. All three come from csNumericaDef by the index in the
 * grandparent's name.
 */
using UnityEngine;

public class csTextEx_Package : csTextEx {
    protected override void SetText()
    {
        int nIDX = int.Parse(transform.parent.parent.name.Replace("Item_", string.Empty));

        // 각각 루비, 골드, CC 를 구한다.
        int nGetRuby = csNumericaDef.GetCountRubyPurchase_Package(nIDX);
        string strGetCoins = csNumericaDef.GetCoinsToText(csNumericaDef.GetCountGoldPurchase_Package(nIDX));
        int nGetCharmCard = csNumericaDef.GetCountADVCharmCardPurchase_Package(nIDX);

        // Clear_AddArgs starts a fresh list and AddArgs appends, so these three calls fix the
        // argument order.
        Clear_AddArgs(nGetRuby.ToString());
        AddArgs(strGetCoins);
        AddArgs(nGetCharmCard.ToString());

        base.SetText();
    }
}
