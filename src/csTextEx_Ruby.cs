/*
 * Shows how many rubies a ruby pack gives, looked up by the index in the grandparent's name
 * (Item_2 gives 2). It recomputes the value when a CHIP_G_CHANGE event is pending.
 */
using UnityEngine;

public class csTextEx_Ruby : csTextEx {
    protected override void SetText()
    {
        int nIDX = int.Parse(transform.parent.parent.name.Replace("Item_", string.Empty));

        int nGetRuby = csNumericaDef.GetCountRubyPurchase(nIDX);
        
        Clear_AddArgs(nGetRuby.ToString());

        base.SetText();
    }

    void Update()
    {
        if (csEventMng.GetInstance().GetComponent<csEventMng>().IsEvent())
        {
            if (csEventMng.GetInstance().GetComponent<csEventMng>().HaveEvent(csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE))
            {
                SetText();
                // Deleting the event right after refreshing means other components polling the
                // same kind, such as csTextEx_Liquid, may miss it.
                csEventMng.GetInstance().GetComponent<csEventMng>().DeleteEvent(csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE);
            }
        }
    }
}
