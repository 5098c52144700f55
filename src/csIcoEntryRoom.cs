/*
 * Picks the room icon sprite each time the object is enabled, from the selected dealer's letter
 * and the room number. The room number comes from the grandparent's name with "room" removed.
 */
using UnityEngine;

public class csIcoEntryRoom : MonoBehaviour
{
    void OnEnable()
    {
        transform.GetComponent<UISprite>().spriteName = GetSpriteName();
    }

    public string GetSpriteName()
    {
        string strDealer = string.Empty;

        switch (csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX)
        {
            // Dealer indices 1 to 6 map to the letters A to F; any other index leaves the prefix
            // empty.
            case 1: strDealer = "A"; break;
            case 2: strDealer = "B"; break;
            case 3: strDealer = "C"; break;
            case 4: strDealer = "D"; break;
            case 5: strDealer = "E"; break;
            case 6: strDealer = "F"; break;
        }

        // Example: a grandparent named "room3" with dealer 2 gives "B_levelist03". Rooms other
        // than 1 to 3 return an empty name.
        int nRoomNum = int.Parse(transform.parent.parent.name.Replace("room", string.Empty));

        switch(nRoomNum)
        {
            case 1: 
                return strDealer + "_levelist01";
            case 2:
                return strDealer + "_levelist02";
            case 3:
                return strDealer + "_levelist03";
        }
        return string.Empty;
    }
}
