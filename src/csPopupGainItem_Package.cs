/*
 * Shows what a package purchase gave the player and, once the player closes it, reloads member
 * data from the server before the popup goes away. PURCHASED_IDX must be set before ShowPopup,
 * which fills the text with the ruby, gold and card counts for that package. The close button
 * hands off to Co_ReqMemberInfo, which calls ClosePopup itself when it is done.
 */
using System;
using System.Collections;
using UnityEngine;

public class csPopupGainItem_Package : csPopupBase
{
    /// <summary>
    /// Static, so one value is shared by every instance of this popup and must be set before
    /// ShowPopup runs.
    /// </summary>
    private static int m_nIDX;

    private Transform m_Child_ICO;
    private Transform m_Child_Text;

    /// <summary>
    /// Set while the member refresh runs, so repeated close clicks start only one coroutine.
    /// </summary>
    private bool bReqServ = false;

    public static int PURCHASED_IDX
    {
        set { m_nIDX = value; }
    }

    public override void ShowPopup(GameObject objRcv)
    {
        base.ShowPopup(objRcv);

        if (m_Child_ICO == null) m_Child_ICO = transform.FindChild("bg").FindChild("inner_bg").FindChild("ico");
        if (m_Child_Text == null) m_Child_Text = transform.FindChild("bg").FindChild("inner_bg").FindChild("txt");

        m_Child_ICO.GetComponent<UISprite>().spriteName = "shoplist_lubycoin";
        m_Child_Text.GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_339"), csNumericaDef.GetCountRubyPurchase_Package(m_nIDX), csNumericaDef.GetCoinsToText(csNumericaDef.GetCountGoldPurchase_Package(m_nIDX)), csNumericaDef.GetCountADVCharmCardPurchase_Package(m_nIDX));
    }

    public override void ClickButton(string btname)
    {
        if (btname.Contains("bt_close"))
        {
            // 멤버 정보 요청
            if (bReqServ) return;
            bReqServ = true;

            StartCoroutine(Co_ReqMemberInfo());
        }
    }

    private IEnumerator Co_ReqMemberInfo()
    {
        bool bSuccess = false;
        // Up to three attempts, each polling for a response once per frame and stopping early on
        // S_OK. If all three fail, member data stays as it was, but the popup still closes and
        // bReqServ is cleared.
        for (int i = 0; i < 3; ++i)
        {
            // 서버에 회원 정보 요청
            csLoginManager.ReqServ_MemberInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);

            // 서버응답 대기
            while (csWWWiki.RECV != true)
            {
                yield return null;
            }

            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
            {
                bSuccess = true;
                break;
            }
        }

        if (bSuccess)
        {
            // 서버에서 받은 회원정보 셋팅
            csLoginManager.SetMemberInfo(csWWWiki.RECV_VAL);
        }

        bReqServ = false;

        // 팝업창 닫기.
        ClosePopup();
    }
}
