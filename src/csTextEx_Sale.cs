using UnityEngine;

public class csTextEx_Sale : csTextEx {
    protected override void SetText()
    {
        int nIDX = int.Parse(transform.parent.parent.name.Replace("Item_", string.Empty));

        int nSelPercent = csNumericaDef.GetSalePercentRuby(nIDX);
        // A sale of zero or less adds no argument, so the text keeps whatever was set before.
        if (nSelPercent > 0)
        {
            Clear_AddArgs(nSelPercent.ToString());
        }

        base.SetText();
    }    
}
