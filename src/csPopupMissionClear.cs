/*
 * A popup that reacts only to buttons whose name contains bt_close, by closing itself.
 */
using UnityEngine;

public class csPopupMissionClear : csPopupBase {

    private bool m_bReqServ = false;



    /* 팝업 클릭 리스너 */
    public override void ClickButton (string btname) {


        // 닫기
        if (btname.Contains("bt_close")) {
            ClosePopup();
        }
    }


}
