/*
 * Store button for a charm card. It is enabled only while the player's current ruby count covers
 * the price on its lb_cnt label. On click it asks the StoreMng object's csStoreManager to open a
 * CHARM_CARD purchase popup keyed by the parent object's name.
 */
using UnityEngine;

public class csBtPurCharmCard : csButtonBase {
    Transform   m_ObjStoreMng;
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
        // Parsed once here, so the label must hold a plain integer. It stays -1 until Start runs.
        m_nNeedRuby = int.Parse(m_ComLabel.text);

        m_ComBt = transform.GetComponent<UIButton>();
        
        m_StrIDX = transform.parent.name;        
    }

    void Update()
    {
        // Checked every frame, and isEnabled is written only when it changes.
        if(csMyInvenData.RubyNowCnt >= m_nNeedRuby)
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
        m_ComStoreMng.ReqPurchasePopup(csFlagDef.en_STORE_PURCHASE_KIND.CHARM_CARD, transform.parent.name, null);
    }

    void RecvPurchase(bool bPurchesed)
    {        
        // Update re-applies the ruby check on the next frame, so this value can be overwritten.
        m_ComBt.isEnabled = !bPurchesed;        
    }
}
