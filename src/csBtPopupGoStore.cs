using UnityEngine;

/// <summary>
/// CS Bt popup go store.
/// 미보유 딜러 -> 구매 팝업 -> OK
/// </summary>
public class csBtPopupGoStore : csButtonBase
{
    private csDealerChangeManager m_ComDealerChangeMng;
    
    private int m_nSelIDX = -1;

    // Use this for initialization
    new void Start()
    {
        base.Start();

        m_ComDealerChangeMng = FindObjectOfType<csDealerChangeManager>();
        // Starts from the stored dealer selection, then follows the manager's selection in Update.
        m_nSelIDX = csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
        
        ChangeSprite();
    }

    // Update is called once per frame
    void Update()
    {
        // Polls every frame and redraws only when the selection has changed.
        if(m_ComDealerChangeMng.MOVIE_SEL_IDX != m_nSelIDX)
        {
            m_nSelIDX = m_ComDealerChangeMng.MOVIE_SEL_IDX;
            ChangeSprite();
        }
    }
    
    /// <summary>
    /// 현재 선택된 인덱스로 보유여부 상태에따라 색 변경 필요 (흰색 or 회색)
    /// </summary>
    void ChangeSprite()
    {
        csMyInvenData.csDealerData comData = csMyInvenData.MYDEALER_INFO.GetDealerData(m_nSelIDX);

        // Disabled when the dealer is already owned, so the store is only offered for dealers not
        // yet bought. An unknown index leaves the button as it was.
        if(comData != null)
            GetComponent<UIButton>().isEnabled = comData.bPurchased ? false : true;
    }
    
    #region button
    /// <summary>
    /// 상점 가기
    /// </summary>
    void OnClick()
    {
        FindObjectOfType<csPopupMng_DealerChange>().ShowPopup(csFlagDef.en_DEALERCHANGE_POPUP_KIND.PURCHASE, null);
    }
    #endregion
}
