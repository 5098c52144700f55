/*
 * Runs the free ruby popup, which opens third-party offerwalls or a nested ad popup. Opening an
 * offerwall sets m_bShowFree, and a later close first reads the mailbox from the server to update
 * the mail count. m_bReqPostCnt is set from outside through REQ_POST_CNT, and it makes close ask
 * the lobby to check mail. m_bReq blocks every button while the close request runs. ClosePopup
 * resets all three flags and hides the nested popup.
 */
using UnityEngine;
using System.Collections;

public class csPopupFreeRubyCharge : csPopupBase
{
	// 서버 처리 중인지 체크
	bool m_bReq;
    /// <summary>
    /// True once any offerwall has been opened during this showing of the popup.
    /// </summary>
    bool m_bShowFree;
    /// <summary>
    /// Set by the ad popup after a finished or skipped ad; reset when this popup shows or closes.
    /// </summary>
    bool m_bReqPostCnt;

    Transform m_TfChildPopupUnityAds;

    public bool REQ_POST_CNT { set { m_bReqPostCnt = value; } }

    public override void Init()
    {
        base.Init();
        // Init must run before ShowPopup or ClosePopup, which use this child without a null check.
        m_TfChildPopupUnityAds = transform.FindChild("inner_popup_unityads");
    }

    public override void ShowPopup(GameObject objRcv)
    {
        base.ShowPopup(objRcv);
        // The nested ad popup starts hidden each time this popup is shown.
        m_TfChildPopupUnityAds.gameObject.SetActive(false);

        m_bReqPostCnt = false;
    }
    
    public override void ClickButton(string btname)
    {
        if (m_bReq)
        {
            return;
        }

        if (btname.Contains("bt_close"))
        {
            // PostCheck runs before either close path, so it also runs ahead of the mail read when
            // an offerwall was opened.
            if(m_bReqPostCnt)
            {
                FindObjectOfType<csLobbyManager>().PostCheck();
            }

            if (m_bShowFree)
            {
                m_bReq = true;
                StartCoroutine(Co_ClosePopup());
            }
            else
            {
                ClosePopup();
            }
        }
        else if (btname.Contains("bt_tnk"))
        {
            m_bShowFree = true;
            BrasalinOfferWall.Instance.initialize();
            BrasalinOfferWall.Instance.showOfferWall(csFlagDef.CENTER_SERV_ROOT_URL, csFlagDef.CENTER_SERV_ROOT_URL_EXTENSION, csMyInvenData.MYINFO.ID, csFlagDef.m_StrAppID, csLanguageMng.GetText("T_15"));
        }
            
        // 애드팝콘
        else if (btname.Contains("bt_igaw"))
        {
            m_bShowFree = true;
       		IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
        }
        // SK누나스
        else if (btname.Contains("bt_nas"))
        {
            m_bShowFree = true;
            // The user ID is encrypted with AES-256 before it is passed to the plugin.
            Nas.Plugin.Instance.open(csMyInvenData.EncryptString_AES256(csMyInvenData.MYINFO.ID, csFlagDef.KEY_AES256, false));

        }
        // 탭조이.
        else if (btname.Contains("bt_tapjoy"))
        {
            m_bShowFree = true;
            TapjoyUnity.Tapjoy.ShowOffers();
        }
        // 유니티 광고
        else if (btname.Contains("bt_unityads"))
        {
            // This is the only source button that does not set m_bShowFree, so closing after only
            // watching ads skips the mail reload.
            m_TfChildPopupUnityAds.gameObject.SetActive(true);
            m_TfChildPopupUnityAds.GetComponent<csPopupUnityAds>().ShowPopupEx();
        }
    }

    public override void ClosePopup()
    {
        m_bReq = false;
        m_bShowFree = false;
        m_bReqPostCnt = false;
        m_TfChildPopupUnityAds.gameObject.SetActive(false);
        base.ClosePopup();
    }

    IEnumerator Co_ClosePopup()
    {
        bool bSuccess = false;

        // The mail read is tried up to three times and stops at the first success.
        for (int i = 0; i < 3; ++i)
        {
            csLoginManager.ReqServ_PostRead(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, string.Empty);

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
        
        // If all three tries fail, the mail count is left as it was and the popup still closes.
        if (!bSuccess) { }
        else
        {
            int nCnt = 0;
            string[] rets = csWWWiki.RECV_VAL.Split('|');   //buffer split 데이터 자르기
            for (int i = 0; i < rets.Length; ++i)
            {
                string[] vals = rets[i].Split(',');			//data split
                // Only records with exactly eight comma-separated fields count as mails. Example:
                // three such records plus an empty trailing record set MAIL_COUNT to 3.
                if (vals.Length == 8)
                {
                    ++nCnt;
                }
            }

            csMyInvenData.MAIL_COUNT = nCnt;
        }

        // ClosePopup also clears m_bReq, which opens the buttons again.
        ClosePopup();
    }
}
