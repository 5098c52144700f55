using UnityEngine;
using System.Collections;
using System;


/*
    코인 무료 충전 팝업
*/
public class csPopupCoinCharge : csPopupBase {

    /// <summary>
    /// Lock held while a server request or popup hand-off runs; every button is ignored until a
    /// coroutine clears it, so each exit path must reset it.
    /// </summary>
    private bool m_bReqServ = false;


    /// <summary>
    /// Only one branch runs per click, and each non-close branch sets the lock before starting its
    /// coroutine so a second tap cannot start a parallel request.
    /// </summary>
    public override void ClickButton (string btname) {

        // 통신중 -> 무리히 리턴
        if (m_bReqServ) return;


        if (btname.Contains("bt_close")) {
            ClosePopup();
        }
        // 루비충전 리다이렉트
        else if (btname == "bt_freestation") {

            // 통신 플래그 통신중 세팅
            m_bReqServ = true;

            // 코인팝업 종료 -> 루비팝업 출력 [ Recall ]
            StartCoroutine( Co_PopupFreeRubyCharge() );
        }
        // 무료 충전
        else if (btname == "bt_free") {

            // 통신 플래그 통신중 세팅
            m_bReqServ = true;

            // 서버통신 코루틴 재생
            StartCoroutine( Co_ReqInsFreeCharge("free") );
        }
        // 광고보고 충전
        else if (btname == "bt_coin10") {
            
            // 통신 플래그 통신중 세팅
            m_bReqServ = true;

            // 서버통신 코루틴 재생
            StartCoroutine( Co_ReqInsFreeCharge("ins") );
        }
    }



    /* 루비 충전 리다이렉트 코루틴 */
    IEnumerator Co_PopupFreeRubyCharge () {

        // 코인팝업 종료
        ClosePopup();

        // 코인팝업 종료될 때까지 대기
        while( csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.COIN_CHARGE ) { yield return null; }

        // 루비 충전 팝업 출력 [ recall ]
        FindObjectOfType<csPopupMng_Lobby>().ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.FREE_RUBY_CHARGE);

        // 플래그 재정비
        m_bReqServ = false;

        // The lock is cleared only after the ruby popup is requested, so taps on this popup during
        // the hand-off are ignored.
        yield break;
    }


    /* 충전 서버통신 코루틴 */
    IEnumerator Co_ReqInsFreeCharge (string StrKind) {


        // 1. 서버 통신
        bool bSuccess = false;


        // 최대 3회 통신
        for (int i=0; i<3; i++) {

            // 통신 보냄
            csLoginManager.ReqServ_InsFreeCharge( csMyInvenData.MYINFO.ID, 
                                                  csMyInvenData.MYINFO.USER_TOKEN,
                                                  StrKind );

            // 리턴 받기 대기...
            while ( !csWWWiki.RECV) { yield return null; }

            // 리턴받고 성공했으면 통과
            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK) {

                // Up to three attempts; bSuccess stays false only if all three come back with a
                // code other than S_OK.
                bSuccess = true;
                break;
            }
        }


        //==============================================================//

        // 서버처리 실패 -> 에러팝업 출력 후 전 코드 종료
        if (!bSuccess) {

            // 통신 락 풀기
            m_bReqServ = false;

            // 코인팝업 종료
            ClosePopup();

            // 에러팝업 출력
            while( csPopupMng_Lobby.POPUP_KIND != csFlagDef.en_LOBBY_POPUP_KIND.NONE) { yield return null; }
            // The error popup waits until the manager reports no open popup, so it does not
            // replace the coin popup while it is still closing.
            FindObjectOfType<csPopupMng_Lobby>().ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR);

            // 에러팝업 종료될 때 까지 대기
            while( csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR ) { yield return null; }

            // Runs after the error popup has closed; the lock and close are repeated here as in
            // every failure path.
            m_bReqServ = false;
            ClosePopup();

            yield break;
        }

        //==============================================================//




        //==============================================================//


        // 2. 서버 반환값 검사


        // 서버 반환값: "success" 포함해야함.
        bSuccess = false;
        // An S_OK code alone is not enough: the body must also contain "success", compared
        // case-insensitively, before the member info is refreshed.
        if( csWWWiki.RECV_VAL.ToLower().Contains("success") ) {
            bSuccess = true;
        }


        // 서버 반환값 실패
        if (!bSuccess) {

            // 통신 락 풀기
            m_bReqServ = false;

            // 코인팝업 종료
            ClosePopup();

            // 에러팝업 출력
            while( csPopupMng_Lobby.POPUP_KIND != csFlagDef.en_LOBBY_POPUP_KIND.NONE) { yield return null; }
            FindObjectOfType<csPopupMng_Lobby>().ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR);

            // 에러팝업 종료될 때 까지 대기
            while( csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR ) { yield return null; }

            m_bReqServ = false;
            ClosePopup();

            // 메서드 종료
            yield break;
        }

        //==============================================================//



        //==============================================================//


        // 3. 최신 멤버정보 갱신


        bSuccess = false;
        // A second three-try loop refreshes member info so the balance shown matches the server
        // after the charge.
        for (int i=0; i<3; i++) {

            // 멤버정보 갱신 통신
            csLoginManager.ReqServ_MemberInfo( csMyInvenData.MYINFO.ID, 
                                               csMyInvenData.MYINFO.USER_TOKEN );

            // 리턴될 때 까지 대기
            while ( !csWWWiki.RECV ) { yield return null; }

            // 통신 성공 시 패스
            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK) {
                bSuccess = true;
                break;
            }
        }


        // 서버처리 실패 -> 에러팝업 출력 후 전 코드 종료
        if (!bSuccess) {

            // 통신 락 풀기
            m_bReqServ = false;

            // 코인팝업 종료
            ClosePopup();

            // 에러팝업 출력
            while( csPopupMng_Lobby.POPUP_KIND != csFlagDef.en_LOBBY_POPUP_KIND.NONE) { yield return null; }
            // Same error flow as the two checks above: wait until no popup is open, show the
            // network error, then close after it is dismissed.
            GameObject.FindObjectOfType<csPopupMng_Lobby>().ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR);

            // 에러팝업 종료될 때 까지 대기
            while( csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR ) { yield return null; }

            m_bReqServ = false;
            ClosePopup();

            yield break;
        }

        // 멤버정보 세팅
        csLoginManager.SetMemberInfo(csWWWiki.RECV_VAL);

        //==============================================================//



        // 통신 락 풀기
        m_bReqServ = false;


        // 코인팝업 종료
        ClosePopup();
    }
}
