/*
 * Draws and handles one dealer card button. Start takes the dealer index from the parent's
 * "Item_<n>" name, caches the nearby sprites and label, and draws the card. Update redraws the
 * card whenever the global selected-dealer index changes. Clicking an owned dealer sends a
 * selection request to the server through a coroutine; clicking an unowned one opens the purchase
 * popup.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// cs dealer state.
/// 딜러체인지 버튼 오브젝트, 미보유면 구매팝업, 보유하면 선택
/// </summary>
public class csDealerState : csButtonBase
{
    private csDealerChangeManager m_ComDealerChangeMng;
    private UILabel m_ComLabel;
    private UISprite m_ComSp;
    private UISprite m_ComICOSp;
    private UISprite m_ComCheck;

    private int m_nIDX;
    private int m_nSelDealerIDX;
    private UISprite m_ComBG;

    private csMyInvenData.csDealerData m_Data;

    /// <summary>
    /// True while Co_ReqDealerSel is waiting for the server; clicks are ignored until the coroutine
    /// clears it.
    /// </summary>
    private bool m_bReqDealerSel = false;

    // Use this for initialization
    new void Start()
    {
        base.Start();

        m_nSelDealerIDX = csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;

        // For a parent named "Item_3" this gives 3; any other name form makes int.Parse throw.
        m_nIDX = int.Parse(transform.parent.name.Replace("Item_", string.Empty));
        m_ComDealerChangeMng = FindObjectOfType<csDealerChangeManager>();

        m_ComBG = transform.parent.FindChild("bg").GetComponent<UISprite>();
        m_ComLabel = transform.FindChild("lb_state").GetComponent<UILabel>();
        m_ComCheck = transform.FindChild("check").GetComponent<UISprite>();
        m_ComSp = transform.GetComponent<UISprite>();

        m_ComICOSp = transform.parent.FindChild("ico").GetComponent<UISprite>();
        m_ComICOSp.spriteName = "btn_Deller" + m_nIDX + "_01";

        m_Data = csMyInvenData.MYDEALER_INFO.GetDealerData(m_nIDX);

        CheckSprite();
    }

    // Update is called once per frame
    void Update()
    {
        if(csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX != m_nSelDealerIDX)
        {
            m_nSelDealerIDX = csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
            CheckSprite();
        }
    }

    /// <summary>
    /// 보유여부, 선택상태에 따른 버튼 제어
    /// </summary>
    void CheckSprite()
    {
        // The branch is chosen from the cached m_Data. Only the owned branch fetches it again, so
        // that bSelected reflects the latest selection.
        if(m_Data.bPurchased)
        {
            // 갱신
            m_Data = csMyInvenData.MYDEALER_INFO.GetDealerData(m_nIDX);

            GetComponent<UIButton>().normalSprite       = m_Data.bSelected ? "btn_blue02" : "btn_blue";
            GetComponent<UIButton>().hoverSprite        = m_Data.bSelected ? "btn_blue02" : "btn_blue";
            GetComponent<UIButton>().pressedSprite      = m_Data.bSelected ? "btn_blue02" : "btn_blue";
            GetComponent<UIButton>().disabledSprite     = m_Data.bSelected ? "btn_blue02" : "btn_blue";
            // The selected card is disabled so it cannot be chosen again, and it shows the check
            // mark and text T_129. Other owned cards stay clickable and show T_130.
            GetComponent<UIButton>().isEnabled          = m_Data.bSelected ? false : true;
            m_ComBG.spriteName                          = m_Data.bSelected ? "box_CardOpen" : "box_blue";
            m_ComCheck.enabled                          = m_Data.bSelected ? true : false;
            m_ComLabel.text                             = m_Data.bSelected ? csLanguageMng.GetText("T_129") : csLanguageMng.GetText("T_130");
        }
        else
        {
            // Unowned cards are drawn red with text T_308 and no check mark; isEnabled is left as
            // it is.
            m_ComLabel.text                             = csLanguageMng.GetText("T_308");
            GetComponent<UIButton>().normalSprite       = "btn_red";
            GetComponent<UIButton>().hoverSprite        = "btn_red";
            GetComponent<UIButton>().pressedSprite      = "btn_red";
            GetComponent<UIButton>().disabledSprite     = "btn_red";
            m_ComCheck.enabled                          = false;
        }
    }

    /// <summary>
    /// 버튼 오브젝트 클릭
    /// </summary>
    void OnClick()
    {
        base.OnClick();
        if(m_bReqDealerSel)
            return;

        if(m_Data.bPurchased)   // 보유하면
        {
            m_bReqDealerSel = true;
            StartCoroutine(Co_ReqDealerSel(m_nIDX));
        }
        else                    // 미보유면
        {
            // The index is set before the popup opens, because the go-store button watches
            // MOVIE_SEL_IDX and updates its state for the dealer just clicked.
            m_ComDealerChangeMng.MOVIE_SEL_IDX = m_nIDX;
            FindObjectOfType<csPopupMng_DealerChange>().ShowPopup(csFlagDef.en_DEALERCHANGE_POPUP_KIND.PURCHASE, null);
        }
    }

    /// <summary>
    /// 딜러 보유중
    /// 딜러 선택시 서버 보내고 리턴대기, 맞을시 딜러 인덱스 변경
    /// </summary>
    /// <returns>The req dealer sel.</returns>
    /// <param name="nIDX">N indx.</param>
    IEnumerator Co_ReqDealerSel(int nIDX)
    {
        csLoginManager.ReqServ_DealerUpdate(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, "1", m_nIDX.ToString());

        while(!csWWWiki.RECV)
            yield return null;

        if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
        {
            // Only a reply body containing "true", in any letter case, commits the selection. If
            // SelectedDealer changes SELECT_DEALER_IDX, every card's Update redraws on the next
            // frame.
            if(csWWWiki.RECV_VAL.ToLower().Contains("true"))
            {
                csMyInvenData.MYDEALER_INFO.SelectedDealer(m_nIDX);
            }
        }
        else
        {
            // If another popup is already open, ShowPopup returns without changing POPUP_KIND, so
            // the wait below ends at once. Otherwise the wait lasts until the error popup closes
            // and the popup manager resets the kind to NONE.
            FindObjectOfType<csPopupMng_DealerChange>().ShowPopup(csFlagDef.en_DEALERCHANGE_POPUP_KIND.NET_ERROR, null);

            while(csPopupMng_DealerChange.POPUP_KIND == csFlagDef.en_DEALERCHANGE_POPUP_KIND.NET_ERROR)
                yield return null;
        }
        // Runs after success, refusal and error alike, so the flag is always cleared and clicks
        // are accepted again.
        m_ComDealerChangeMng.MOVIE_SEL_IDX = m_nIDX;
        m_bReqDealerSel = false;
    }
}
