/*
 * Shows a rewarded video ad. When the ad finishes or is skipped, it asks the server for the
 * reward, reloads the member info, and then records the show time and shows a message in the inner
 * popup. Co_Reward chains into Co_MemberInfo, and the callback runs only if the member info loads.
 * The static m_dtLastShowTime is read by the ad button and text timers to work out the cooldown.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Advertisements;

public class csPopupUnityAds : csPopupBase
{
    // 서버 처리 중인지 체크
    bool m_bReq;
    /// <summary>
    /// Starts at MinValue, so the first cooldown check always finds that the delay has passed.
    /// </summary>
    public static DateTime m_dtLastShowTime = DateTime.MinValue;

    Transform m_PopupInner;

    void Start()
    {
        base.Start();
    }

    public override void ShowPopupEx(GameObject objRcv = null, bool bScaleAni = false)
    {
        base.ShowPopupEx(objRcv, bScaleAni);

        // Looked up on each ShowPopupEx, so ClickButton and the ad result need the popup to have
        // been shown first.
        m_PopupInner = m_Obj_bg.FindChild("inner_popup");
        m_PopupInner.gameObject.SetActive(false);
    }

    public override void ClickButton(string btname)
    {
        // 닫기
        if (btname.Contains("inner_popup_bt_close"))
        {
            // The inner close name also contains "bt_close", so this check must come first or it
            // would close the whole popup.
            m_PopupInner.gameObject.SetActive(false);
        }
        else if (btname.Contains("bt_close"))
                ClosePopup();

        else if (btname.Contains("bt_ok"))
        {
            // Blocks a second show while an ad is playing; the flag is cleared in
            // HandleShowResult.
            if (m_bReq)
            {
                return;
            }

            // 동영상 시청.
            if (Advertisement.IsReady())
            {
                // If no ad is ready, the click does nothing.
                m_bReq = true;
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(null, options);
            }
        }        
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
            case ShowResult.Skipped:
                // Marks that closing the free ruby popup should trigger a mail check.
                // FindObjectOfType finds only an active popup.
                FindObjectOfType<csPopupFreeRubyCharge>().REQ_POST_CNT = true;
                Action callback = () =>
                {
                    // The show time is set only after the member info loads, so a failed reload
                    // leaves the cooldown unchanged.
                    m_dtLastShowTime = DateTime.Now;
                    m_PopupInner.gameObject.SetActive(true);
                    m_PopupInner.GetComponentInChildren<csTxtUnityAdsInnerPopupMSG>().m_StrMSG = csLanguageMng.GetText("T_373");
                };
                StartCoroutine("Co_Reward", callback);
                break;
            // A failed ad gives no reward and only clears m_bReq below.
            case ShowResult.Failed:
                break;
        }

        m_bReq = false;
    }

    IEnumerator Co_Reward(Action callback)
    {
        csLoginManager.ReqServ_Reward(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);

        //대기하자
        while (!csWWWiki.RECV)
        {
            yield return null;
        }


        // Member info is requested whatever the reward reply's code was.
        StartCoroutine("Co_MemberInfo", callback);
    }

    IEnumerator Co_MemberInfo(Action callback)
    {
        bool bSuccess = false;

        // The member info request is tried up to three times and stops at the first success.
        for (int i = 0; i < 3; ++i)
        {
            csLoginManager.ReqServ_MemberInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);

            // 서버 요청 패킷 완료 될 때까지 대기하자
            while (!csWWWiki.RECV)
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
            csLoginManager.SetMemberInfo(csWWWiki.RECV_VAL);

            if (callback != null)
                callback();
        }

        yield return null;
    }
}
