/*
 * Enables or disables a room-entry button and sets its label from the player's chip total, which
 * is the inventory chip count times 1000. Init finds the room number by walking up from this
 * object to the first one whose name contains "room", and it caches a child named "txt". OnEnable
 * runs Init before ChangeSprite, so both values are ready each time the button is shown. A VIP
 * level 6 player with any chips may enter every room, while other players may enter only the room
 * whose chip band they fall in.
 */
using UnityEngine;

public class csBtEntryRoom : csBtPopup
{
    /// <summary>
    /// Zero means the room number is not found yet, so Init tries the lookup again until it gets a
    /// nonzero number.
    /// </summary>
    int m_nRoomNum = 0;
    Transform m_ObjTxt = null;
    
	void Start()
	{
        base.Start();

        Init();
    }

    void Init()
    {
        if(m_nRoomNum == 0)
        {
            // The search starts at this object itself, so either the button or any of its
            // ancestors may carry the room name.
            m_nRoomNum = GetRoomNum(transform);
            if (m_nRoomNum == 0)
                return;
        }

        if(!m_ObjTxt)
        {
            m_ObjTxt = transform.FindChild("txt");
            if (m_ObjTxt == null) return;
        }
    }

    int GetRoomNum(Transform parent)
    {
        if (parent == null)
            return 0;
        
        if(parent.name.Contains("room"))
        {
            // Example: a parent named "room2" gives 2. A name holding anything besides "room" and
            // digits makes int.Parse throw.
            return int.Parse(parent.name.Replace("room", string.Empty));
        }
        else
        {
            // Going past the root returns 0, which makes Init stop early.
            return GetRoomNum(parent.parent);
        }
    }
    
    void OnEnable()
    {
        Init();
        ChangeSprite();
    }

    void ChangeSprite()
    {
        // Example: a GAMECHIP_CNT of 1500 gives 1,500,000, which falls in room 2's band.
        decimal dcChip = csMyInvenData.GAMECHIP_CNT * 1000m;

        if (csMyInvenData.VIP_LV == 6 && dcChip > 0)
        {
            // Only this branch checks the label for null; the room branches below expect Init to
            // have found "txt".
            if (m_ObjTxt != null) m_ObjTxt.GetComponent<UILabel>().text = csLanguageMng.GetText("T_53");
            GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            // The bands are: room 1 below 1,000,000; room 2 from 1,000,000 up to but not including
            // 50,000,000; room 3 at 50,000,000 and above. Any other room number leaves the button
            // unchanged.
            if(m_nRoomNum == 1)
            {
                if (dcChip < 1000000m)
                {
                    m_ObjTxt.GetComponent<UILabel>().text = csLanguageMng.GetText("T_53");
                    GetComponent<UIButton>().isEnabled = true;
                }
                else
                {
                    m_ObjTxt.GetComponent<UILabel>().text = csLanguageMng.GetText("T_54");
                    GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (m_nRoomNum == 2)
            {
                if (dcChip >= 1000000m && dcChip < 50000000m)
                {
                    m_ObjTxt.GetComponent<UILabel>().text = csLanguageMng.GetText("T_53");
                    GetComponent<UIButton>().isEnabled = true;
                }
                else
                {
                    m_ObjTxt.GetComponent<UILabel>().text = csLanguageMng.GetText("T_54");
                    GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (m_nRoomNum == 3)
            {
                if (dcChip >= 50000000m)
                {
                    m_ObjTxt.GetComponent<UILabel>().text = csLanguageMng.GetText("T_53");
                    GetComponent<UIButton>().isEnabled = true;
                }
                else
                {
                    m_ObjTxt.GetComponent<UILabel>().text = csLanguageMng.GetText("T_54");
                    GetComponent<UIButton>().isEnabled = false;
                }
            }
        }
    }
}
