/*
 * Store button for a liquid item. Each frame it is enabled only when the player's rubies reach the
 * price parsed from its lb_cnt label. Clicking asks the store manager for a LIQUID purchase popup
 * keyed by the parent object's name.
 */
using UnityEngine;

public class csBtPurLiquid : csButtonBase {
    Transform m_ObjStoreMng;
    csStoreManager m_ComStoreMng;

    string              m_StrIDX = string.Empty;
    UILabel             m_ComLabel;
    UIButton            m_ComBt;
    int                 m_nNeedRuby = -1;

    void Start()
    {
        base.Start();

        m_ObjStoreMng = GameObject.Find("StoreMng").transform;
        m_ComStoreMng = m_ObjStoreMng.GetComponent<csStoreManager>();

        m_ComLabel = transform.FindChild("lb_cnt").GetComponent<UILabel>();
        // Parsed once at Start, so the label text must be an integer.
        m_nNeedRuby = int.Parse(m_ComLabel.text);

        m_ComBt = transform.GetComponent<UIButton>();
        
        m_StrIDX = transform.parent.name;
    }

    void Update()
    {
        if (csMyInvenData.RubyNowCnt >= m_nNeedRuby)
        {
            if (!m_ComBt.isEnabled)
                m_ComBt.isEnabled = true;
        }
        else
        {
            if (m_ComBt.isEnabled)
                m_ComBt.isEnabled = false;
        }
    }

    void OnClick()
    {
        base.OnClick();
        m_ComStoreMng.ReqPurchasePopup(csFlagDef.en_STORE_PURCHASE_KIND.LIQUID, transform.parent.name, null);
    }

    void RecvPurchase(bool bPurchesed)
    {
        // This only lasts until the next Update, which sets the button again from the ruby check.
        m_ComBt.isEnabled = !bPurchesed;
    }
}
