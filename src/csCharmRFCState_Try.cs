/*
 * Carries out one charm attempt against the server when the TRY screen asks for it. ShowView sets
 * a flag, and Update consumes it on its next frame, starting Co_MoviePlay only if the scene is
 * still in TRY. The coroutine waits two seconds, sends the level-up request, reads the result and
 * reloads member info. Finally it sets csCharmRFCMng to RFC_SUCCESS or RFC_FAIL.
 */
using UnityEngine;
using System.Collections;


public class csCharmRFCState_Try : MonoBehaviour
{
    private bool m_bShow;
    private bool m_bReqServ;
    

    public void ShowView()
    {
        m_bShow = true;
    }

    void Update()
    {
        if(m_bShow == true)
        {
            m_bShow = false;

            if (csCharmRFCMng.SCENE_STATE == csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY)
            {
                StartCoroutine(Co_MoviePlay());
            }
        }
    }



    IEnumerator Co_MoviePlay()
    {
        // The level is recorded before the request, because member info reloaded later overwrites
        // BUFF_CHARM.
        csCharmRFCMng.RESULT_LV_PREV = csMyInvenData.BUFF_CHARM;

        yield return new WaitForSeconds(2.0f);

        bool bResultRFC = false;
        bool bSuccess = false;


        // 네트워크
        for (int i = 0; i < 3; ++i)
        {
            // use_card is "1" for NORMAL and "2" for any other kind; up to three tries are made,
            // each waiting for csWWWiki.RECV, and the loop stops at the first S_OK.
            string use_card = (csCharmRFCMng.RFC_KIND == csFlagDef.en_CHARM_RFC_KIND.NORMAL) ? "1" : "2";

            csLoginManager.ReqServ_CharmUpLevel(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, use_card);

            while (csWWWiki.RECV == false)
                yield return null;

            if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
            {
                bSuccess = true;
                break;
            }
        }
        
        // After three failures the NET_ERROR popup is shown and the coroutine waits until it
        // closes; bResultRFC stays false, so the fail screen follows.
        if(bSuccess == false)
        {
            FindObjectOfType<csPopupMng_CharmRFC>().ShowPopup(csFlagDef.en_CHARMRFC_POPUP_KIND.NET_ERROR, null);

            while (csPopupMng_CharmRFC.POPUP_KIND == csFlagDef.en_CHARMRFC_POPUP_KIND.NET_ERROR)
                yield return null;
        }
        else
        {
            // RECV_VAL is split on '|' into key=value pairs, and the first pair whose key contains
            // charm_result decides the outcome; for example "lv=3|charm_result=Success" gives
            // true, and any other value gives false.
            string[] rets = csWWWiki.RECV_VAL.Split('|');
            for (int i = 0; i < rets.Length; ++i)
            {
                string[] val = rets[i].Split('=');
                if (val.Length == 2 && val[0].ToLower().Contains("charm_result"))
                {
                    if (val[1].ToLower().Contains("success"))
                        bResultRFC = true;
                    break;
                }
            }

            // Member info is reloaded, again with up to three tries, and SetMemberInfo is applied
            // only after an S_OK.
            bSuccess = false;
            for (int i = 0; i < 3; ++i)
            {
                csLoginManager.ReqServ_MemberInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);

                while (csWWWiki.RECV == false)
                    yield return null;

                if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
                {
                    bSuccess = true;
                    break;
                }
            }
                
            if(bSuccess == false)
            {
                FindObjectOfType<csPopupMng_CharmRFC>().ShowPopup(csFlagDef.en_CHARMRFC_POPUP_KIND.NET_ERROR, null);

                while (csPopupMng_CharmRFC.POPUP_KIND == csFlagDef.en_CHARMRFC_POPUP_KIND.NET_ERROR)
                    yield return null;
            }
            else
                csLoginManager.SetMemberInfo(csWWWiki.RECV_VAL);
        }


        // 결과 화면
        if (bResultRFC == true)
            csCharmRFCMng.SCENE_STATE = csFlagDef.en_CHARM_RFC_SCENE_STATE.RFC_SUCCESS;
        else
            csCharmRFCMng.SCENE_STATE = csFlagDef.en_CHARM_RFC_SCENE_STATE.RFC_FAIL;
    }
}
