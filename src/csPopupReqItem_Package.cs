/*
 * Confirms a package purchase. ShowPopup writes the ruby, gold and charm card counts for the
 * static package index, and OK closes the popup and calls csStoreManager.PurchasePackage with that
 * index.
 */
using UnityEngine;

public class csPopupReqItem_Package : csPopupBase
{
    private csStoreManager m_ComStoreMng;
    /// <summary>
    /// Set through REQ_IDX before showing; unlike the dealer and functional popups, closing does
    /// not reset it.
    /// </summary>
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

        m_Child_ICO.GetComponent<UISprite>().spriteName = "shoplist_lubycoin";
        // Gold goes through GetCoinsToText before formatting, while rubies and cards are passed as
        // plain numbers.
        m_Child_Text.GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_338"), csNumericaDef.GetCountRubyPurchase_Package(m_nIDX), csNumericaDef.GetCoinsToText(csNumericaDef.GetCountGoldPurchase_Package(m_nIDX)), csNumericaDef.GetCountADVCharmCardPurchase_Package(m_nIDX));
    }

    public override void ClickButton(string btname)
    {
        if (btname.Contains("bt_close"))
        {
            ClosePopup();
        }
        else if (btname.Contains("bt_ok"))
        {
            ClosePopupEx(false);
            if (m_ComStoreMng == null) m_ComStoreMng = FindObjectOfType<csStoreManager>();

            m_ComStoreMng.PurchasePackage(m_nIDX);
        }
    }
}
