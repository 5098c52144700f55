/*
 * Records the name of the close or ok button that was pressed and closes the popup; SendRcvData
 * then passes that name to the receiver's PopupRcv.
 */
using UnityEngine;


public class csPopupFeverQuestion : csPopupBase {

    // 반환 string
    private string m_StrRet = string.Empty;



    /* 팝업 클릭 리스너 */
    public override void ClickButton (string btname) {


        // 확인 & 닫기 버튼
        if (btname.Contains("bt_close")) {

            m_StrRet = btname;
            ClosePopup();
        }
        else if (btname.Contains("bt_ok")) {

            m_StrRet = btname;
            ClosePopup();
        }
    }
    
    
    
    /* 팝업 반환 */
    public override void SendRcvData() {

        if (m_ObjRcv) {
            m_ObjRcv.SendMessage("PopupRcv", m_StrRet);
        }
    }

}
