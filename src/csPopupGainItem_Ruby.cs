/*
 * Shows the ruby amount gained from a purchase and, when it is closed, reloads member info from
 * the server before closing. PURCHASED_IDX must be set first, because ShowPopup looks up the ruby
 * count for it. The close button starts Co_ReqMemberInfo, which closes the popup when it finishes.
 */
using System;
using System.Collections;
using UnityEngine;

public class csPopupGainItem_Ruby : csPopupBase
{
    private static int m_nIDX;

    private Transform m_Child_ICO;
    private Transform m_Child_Text;

    /// <summary>
    /// Guards against a second close click starting another refresh while one is still running.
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

        m_Child_ICO.GetComponent<UISprite>().spriteName = "shoplist_luby";
        m_Child_Text.GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_279"), csNumericaDef.GetCountRubyPurchase(m_nIDX));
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
        // Three tries at most, each polling csWWWiki.RECV once per frame. The first S_OK ends the
        // loop, and bReqServ is cleared whether or not any try succeeded.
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
