/*
 * Asks the player to confirm buying a dealer and starts the purchase on OK. REQ_IDX sets a dealer
 * number shared by all instances, and ShowPopup builds the icon and name from it. The OK button
 * closes the popup and passes the same number to csStoreManager.PurchaseDealer.
 */
using UnityEngine;

public class csPopupReqItem_Dealer : csPopupBase
{
    private csStoreManager m_ComStoreMng;
    /// <summary>
    /// Static dealer number; it is cleared to 0 on close but left as it is after OK.
    /// </summary>
    private static int m_nIDX;

    private Transform m_Child_ICO;
    private Transform m_Child_Text;
    private Transform m_Child_Name;

    public static int REQ_IDX
    {
        set { m_nIDX = value; }
    }

    public override void ShowPopup(GameObject objRcv)
    {
        base.ShowPopup(objRcv);

        if (m_Child_ICO == null) m_Child_ICO = transform.FindChild("bg").FindChild("inner_bg").FindChild("ico");
        if (m_Child_Name == null) m_Child_Name = m_Child_ICO.FindChild("txt_name");
        if (m_Child_Text == null) m_Child_Text = transform.FindChild("bg").FindChild("inner_bg").FindChild("txt");

        int nidx = m_nIDX;
        // The sprite name is built from the number, so dealer 3 shows btn_Deller3_01.
        m_Child_ICO.GetComponent<UISprite>().spriteName = "btn_Deller" + nidx + "_01";
        m_Child_Text.GetComponent<UILabel>().text = csLanguageMng.GetText("T_280");

        // Only numbers 1 to 6 set a name; any other value leaves the label's previous text.
        switch (m_nIDX)
        { 
            case 1:
                m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText("T_2001");
                break;
            case 2:
                m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText("T_2002");
                break;
            case 3:
                m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText("T_2003");
                break;
            case 4:
                m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText("T_2004");
                break;
            case 5:
                m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText("T_2005");
                break;
            case 6:
                m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText("T_2006");
                break;
        }
    }

    public override void ClickButton(string btname)
    {
        if (btname.Contains("bt_close"))
        {
            m_nIDX = 0;
            ClosePopup();
        }
        else if (btname.Contains("bt_ok"))
        {
            ClosePopupEx(false);
            // The store manager is found once in the scene and cached for later clicks.
            if (m_ComStoreMng == null) m_ComStoreMng = FindObjectOfType<csStoreManager>();

            m_ComStoreMng.PurchaseDealer(m_nIDX);
        }
    }
}
