/*
 * Shows the level in the grandparent's name; for example, Item_12 shows 12.
 */
using UnityEngine;

public class csText_CharmIntro_Item_LV : csTextEx
{
    protected override void SetText()
    {
        int lv = int.Parse(transform.parent.parent.name.Replace("Item_", string.Empty));

        Clear_AddArgs(lv.ToString());
        base.SetText();
    }
}
