/*
 * Shows a VIP message, putting the player's current VIP level into its text before the popup
 * opens; the close button shuts it.
 */
using UnityEngine;

public class csPopupVIPMent : csPopupBase
{
    private void SetInitData()
    {
        for (int i = 0; i < m_Obj_bg.childCount; ++i)
        {
            if (m_Obj_bg.GetChild(i).name.Contains("T_"))
            {
                m_Obj_bg.GetChild(i).GetComponent<csTextEx>().AddArgs(csMyInvenData.VIP_LV.ToString());
                // Only the first child whose name contains T_ gets the level.
                break;
            }
        }
    }

    public override void ShowPopup(GameObject objRcv)
    {
        SetInitData();

        base.ShowPopup(objRcv);
    }

    public override void ClickButton(string btname)
    {
        if (btname.Contains("bt_close"))
        {
            ClosePopup();
        }
    }
}
