/*
 * Sets this label to the dealer's localized name. The index comes from the grandparent's
 * "Item_<n>" name, so "Item_4" shows text T_2004. An index outside 1 to 6 leaves the label
 * unchanged.
 */
using System;
using UnityEngine;

/// <summary>
/// cs text dealer name.
/// 딜러체인지 말풍선의 딜러 이름별 표시
/// </summary>
public class csTextDealerName : MonoBehaviour
{
    private int m_DealerIDX = -1;

    // Use this for initialization
    void Start()
    {
        m_DealerIDX = int.Parse(transform.parent.parent.name.Replace("Item_", string.Empty));
        switch(m_DealerIDX)
        {
        case 1:     GetComponent<UILabel>().text = csLanguageMng.GetText("T_2001");     break;
        case 2:     GetComponent<UILabel>().text = csLanguageMng.GetText("T_2002");     break;
        case 3:     GetComponent<UILabel>().text = csLanguageMng.GetText("T_2003");     break;
        case 4:     GetComponent<UILabel>().text = csLanguageMng.GetText("T_2004");     break;
        case 5:     GetComponent<UILabel>().text = csLanguageMng.GetText("T_2005");     break;
        case 6:     GetComponent<UILabel>().text = csLanguageMng.GetText("T_2006");     break;
        }
    }
}
