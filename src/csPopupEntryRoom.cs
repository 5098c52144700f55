/*
 * Handles the room entry popup's buttons. The close button clears the receiver and closes the
 * popup. An enter button sets the baccarat room size from its exact name and then closes the
 * popup.
 */
using UnityEngine;

public class csPopupEntryRoom : csPopupBase
{
    public override void ClickButton(string btname)
    {
        if (btname.Contains("bt_close"))
        {
            m_ObjRcv = null;
            ClosePopup();
        }
        else if (btname.Contains("bt_enter"))
        {
            // Names must match exactly. A name that contains "bt_enter" but matches none of these
            // closes the popup without changing the room.
            switch (btname)
            {
                case "bt_enter1":
                    csInGameManager.BACCARAT_ROOM = csFlagDef.en_BACCARATROOM.MINI;
                    break;
                case "bt_enter2":
                    csInGameManager.BACCARAT_ROOM = csFlagDef.en_BACCARATROOM.MIDDLE;
                    break;
                case "bt_enter3":
                    csInGameManager.BACCARAT_ROOM = csFlagDef.en_BACCARATROOM.LARGE;
                    break;
            }

            ClosePopup();
        }
    }
}
