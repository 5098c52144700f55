/*
 * Confirms the purchase of a functional item and sends it to the store manager. The static index
 * chooses both the text shown and the purchase call: 1 is a charm card, and 2 to 4 are potions.
 */
using UnityEngine;

public class csPopupReqItem_Functional : csPopupBase
{
    private csStoreManager m_ComStoreMng;
    private static int m_nIDX;

    private Transform m_Child_ICO;
    private Transform m_Child_Text;

    public static int REQ_IDX
    {
        set { m_nIDX = value; }
    }

    public override void ShowPopup(GameObject objRcv)
    {
        base.ShowPopup(objRcv);

        if (m_Child_ICO == null) m_Child_ICO = transform.FindChild("bg").FindChild("inner_bg").FindChild("ico");
        if (m_Child_Text == null) m_Child_Text = transform.FindChild("bg").FindChild("inner_bg").FindChild("txt");

        // An index outside 1 to 4 leaves the icon and text unchanged from the last showing.
        if (m_nIDX == 1)
        {
            m_Child_ICO.GetComponent<UISprite>().spriteName = "shoplist_charming";        
            m_Child_Text.GetComponent<UILabel>().text = csLanguageMng.GetText("T_281");
        }
        else if (m_nIDX == 2 || m_nIDX == 3)
        {
            m_Child_ICO.GetComponent<UISprite>().spriteName = "shoplist_potion";
            // Index 2 formats the text with 1 and index 3 formats it with 3.
            m_Child_Text.GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_282"), ((m_nIDX == 2) ? 1 : 3));
        }
        else if (m_nIDX == 4)
        {
            m_Child_ICO.GetComponent<UISprite>().spriteName = "shoplist_potion";
            m_Child_Text.GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_283"), 1);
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
            if (m_ComStoreMng == null) m_ComStoreMng = FindObjectOfType<csStoreManager>();
            // Only index 1 buys a charm card; every other index goes to PurchaseLiquid with the
            // same value.
            if (m_nIDX == 1) m_ComStoreMng.PurchaseCharmCard(m_nIDX);
            else m_ComStoreMng.PurchaseLiquid(m_nIDX);
        }
    }
}
