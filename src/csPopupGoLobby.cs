/*
 * Asks about leaving for the lobby. Ok closes the popup and sends SceneChangeToLobby to the
 * InGameMng object, and close only closes it. The touch_bg child is active while the popup is
 * shown.
 */
using UnityEngine;

public class csPopupGoLobby : csPopupBase {

    private Transform m_Child_Touch_BG = null;


    /* 팝업초기화 */
    public override void Init () {
        base.Init();

        // touch_bg is looked up once and cached, so repeated Init calls skip the search; ShowPopup
        // and both close overrides reuse it.
        if (m_Child_Touch_BG == null) {
            m_Child_Touch_BG = transform.FindChild("touch_bg");
        }
        m_Child_Touch_BG.gameObject.SetActive(false);
    }


    /* 팝업 출력 */
    public override void ShowPopup(GameObject objRcv) {

        m_Child_Touch_BG.gameObject.SetActive(true);
        base.ShowPopup(objRcv);
    }


    /* 팝업 종료 */
    public override void ClosePopup() {

        base.ClosePopup();
        m_Child_Touch_BG.gameObject.SetActive(false);
    }


    /* 스케일 애니메이션 없이 팝업 종료 */
    public override void ClosePopupEx(bool bScaleAni) {

        base.ClosePopupEx(bScaleAni);
        m_Child_Touch_BG.gameObject.SetActive(false);
    }




    /* 팝업 클릭 리스너 */
    public override void ClickButton (string btname) {

        // 로비로 돌아가기
        if (btname.Contains("bt_ok")) {

            ClosePopup();
            GameObject.Find("InGameMng").SendMessage("SceneChangeToLobby");
        }
        else if (btname.Contains("bt_close")) {
            ClosePopup();
        }
    }

}
