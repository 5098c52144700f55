/*
 * Text for a liquid store item. It takes the item index from the grandparent's name and passes a
 * percent argument to the base text for indices 2, 3 and 4. It also refreshes when a CHIP_G_CHANGE
 * event is pending.
 */
using UnityEngine;

public class csTextEx_Liquid : csTextEx {
    protected override void SetText()
    {
        int nIDX = int.Parse(transform.parent.parent.name.Replace("Item_", string.Empty));
        string strPercent = string.Empty;

        switch (nIDX)
        {
            case 2:
                strPercent = "1";
                break;
            case 3:
                strPercent = "3";
                break;
            case 4:
                strPercent = "1";
                break;
        }

        // Any other index leaves the argument list as it was before this call.
        if (strPercent.Length > 0)
        {
            Clear_AddArgs(strPercent);
        }

        base.SetText();
    }

    void Update()
    {
        if (csEventMng.GetInstance().GetComponent<csEventMng>().IsEvent())
        {
            if (csEventMng.GetInstance().GetComponent<csEventMng>().HaveEvent(csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE))
            {
                SetText();
                // The event is deleted once handled, so only the first component whose Update sees
                // it refreshes. csTextEx_Ruby polls the same event kind.
                csEventMng.GetInstance().GetComponent<csEventMng>().DeleteEvent(csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE);
            }
        }
    }
}
