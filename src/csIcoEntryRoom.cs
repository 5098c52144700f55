using UnityEngine;

/// <summary>
/// Room icon picks a sprite from the selected dealer letter and the room number.
/// </summary>
public class csIcoEntryRoom : MonoBehaviour
{
    void OnEnable()
    {
        transform.GetComponent<UISprite>().spriteName = GetSpriteName();
    }

    public string GetSpriteName()
    {
        string strDelaer = string.Empty;

        // Dealer indices outside 1 to 6 give an empty prefix.
        switch (csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX)
        {
            case 1: strDelaer = "A"; break;
            case 2: strDelaer = "B"; break;
            case 3: strDelaer = "C"; break;
            case 4: strDelaer = "D"; break;
            case 5: strDelaer = "E"; break;
            case 6: strDelaer = "F"; break;
        }

        // The room number comes from the grandparent's name, e.g. "room3", so the hierarchy depth
        // is fixed.
        int nRoomNum = int.Parse(transform.parent.parent.name.Replace("room", string.Empty));

        switch(nRoomNum)
        {
            case 1: 
                return strDelaer + "_levelist01";
            case 2:
                return strDelaer + "_levelist02";
            case 3:
                return strDelaer + "_levelist03";
        }
        // Rooms other than 1 to 3 get an empty sprite name.
        return string.Empty;
    }
}
