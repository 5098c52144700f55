/*
 * Store button for a dealer. It reads its price from the lb_cnt label and its dealer index from
 * the parent's name, then looks up that dealer's purchase state in csMyInvenData. Each frame it
 * shows either the purchased state, with the button disabled, or the available state, with the
 * button enabled only when there are enough rubies. While any store popup is open it pauses, and
 * it fetches the dealer data again once the popup closes, so a purchase made through the popup
 * shows up. Clicking asks the store manager for a DEALER purchase popup.
 */
using UnityEngine;
using System;

public class csBtPurDealer : csButtonBase {
    Transform   m_ObjStoreMng;
    csStoreManager m_ComStoreMng;       

    string              m_StrIDX = string.Empty;
    int                 m_nIDX = 1;

    UILabel             m_ComLabel;
    UIButton            m_ComBt;    
    UILabel             m_ComPurState;
    int                 m_nNeedRuby = -1;
    csMyInvenData.csDealerData  m_DealerData;
    bool m_bReflash_Data = false;
    
    void Start()
    {
        base.Start();

        m_ObjStoreMng = GameObject.Find("StoreMng").transform;
        m_ComStoreMng = m_ObjStoreMng.GetComponent<csStoreManager>();

        m_ComLabel = transform.FindChild("lb_cnt").GetComponent<UILabel>();        
        m_nNeedRuby = int.Parse(m_ComLabel.text);

        m_ComBt = transform.GetComponent<UIButton>();
        m_ComPurState = transform.parent.FindChild("inner_bg").FindChild("txt_state").GetComponent<UILabel>();        
        m_StrIDX = transform.parent.name;
        // A parent named Item_3 gives index 3. A name without a number after Item_ makes int.Parse
        // throw.
        m_nIDX = int.Parse(m_StrIDX.Replace("Item_", string.Empty));

        m_DealerData = csMyInvenData.MYDEALER_INFO.GetDealerData(m_nIDX);

        if(m_DealerData.bPurchased)
        {
            m_ComBt.isEnabled = false;
            m_ComPurState.text = csLanguageMng.GetText("T_331");
        }
        else
        {
            m_ComPurState.text = csLanguageMng.GetText("T_65");            
        }
    }

    void Update()
    {
        // Nothing is updated while a popup is open, and the flag records that the dealer data may
        // have changed.
        if(csPopupMng_Store.POPUP_KIND != csFlagDef.en_STORE_POPUP_KIND.NONE)
        {
            m_bReflash_Data = true;
            return;
        }

        // Fetches once after the popup closes instead of every frame.
        if(m_bReflash_Data)
        {
            m_bReflash_Data = false;
            m_DealerData = csMyInvenData.MYDEALER_INFO.GetDealerData(m_nIDX);
        }

        // A purchased dealer stays disabled whatever the ruby count. The state label text is set
        // again each frame in both branches.
        if(m_DealerData.bPurchased)
        {
            if (m_ComBt.isEnabled)
                m_ComBt.isEnabled = false;

            m_ComPurState.text = csLanguageMng.GetText("T_331");
        }
        else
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

            m_ComPurState.text = csLanguageMng.GetText("T_65");
        }
    }

    void OnClick()
    {
        base.OnClick();
        m_ComStoreMng.ReqPurchasePopup(csFlagDef.en_STORE_PURCHASE_KIND.DEALER, transform.parent.name, null);
    }

    /// <summary>
    /// Writes the result into the cached data and saves it to the shared dealer info. It then
    /// selects this dealer by its IDX whatever the value of bPurchesed.
    /// </summary>
    void RecvPurchase(bool bPurchesed)
    {
        m_DealerData.bPurchased = bPurchesed;
        csMyInvenData.MYDEALER_INFO.UpdateDealerData(m_DealerData);
        csMyInvenData.MYDEALER_INFO.SelectedDealer(m_DealerData.IDX);
        m_ComBt.isEnabled = !bPurchesed;
    }
}
