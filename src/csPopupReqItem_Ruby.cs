/*
 * Confirms a ruby purchase. The static index picks the ruby count shown in the text, and OK closes
 * the popup and passes the index to csStoreManager.PurchaseRuby.
 */
using UnityEngine;

public class csPopupReqItem_Ruby : csPopupBase
{
    private csStoreManager m_ComStoreMng;
    /// <summary>
    /// Shared by all instances and kept after close, so REQ_IDX must be set before ShowPopup.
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

        m_Child_ICO.GetComponent<UISprite>().spriteName = "shoplist_luby";
        m_Child_Text.GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_284"), csNumericaDef.GetCountRubyPurchase(m_nIDX));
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
            // Looked up on the first OK and reused afterwards.
            if (m_ComStoreMng == null) m_ComStoreMng = FindObjectOfType<csStoreManager>();

            m_ComStoreMng.PurchaseRuby(m_nIDX);
        }
    }
}
