/*
 * Passes the ruby sale percent for the index in the grandparent's name to the base text. A percent
 * of zero or less adds no argument.
 */
using UnityEngine;

public class csTextEx_Sale : csTextEx {
    protected override void SetText()
    {
        int nIDX = int.Parse(transform.parent.parent.name.Replace("Item_", string.Empty));

        int nSalePercent = csNumericaDef.GetSalePercentRuby(nIDX);
        if (nSalePercent > 0)
        {
            Clear_AddArgs(nSalePercent.ToString());
        }

        base.SetText();
    }    
}
