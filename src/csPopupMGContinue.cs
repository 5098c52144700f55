using UnityEngine;


/// <summary>
/// Returns true to the receiver only if a button whose name contains "continue" was pressed; any
/// other click closes with false.
/// </summary>
public class csPopupMGContinue : csPopupBase {

    // 반환 값
    private bool m_bContinue = false;




    /* 팝업 리시버 */
    public override void ShowPopup( GameObject objRcv ) {

        // 이어하기 여부 리턴값 초기화
        m_bContinue = false;

        // Opens and closes without the scale animation.
        ShowPopupEx(objRcv, false);
    }


    /* 팝업 종료 */
    public override void ClosePopup() {

        ClosePopupEx(false);
    }


    /* 기능 구현 */
    public override void SendRcvData() {
        if (m_ObjRcv) {
            m_ObjRcv.SendMessage("PopupRcv", m_bContinue);
        }
    }


    /* 팝업 클릭 리스너 */
    public override void ClickButton (string btname) {

        // 이어하기
        if (btname.Contains("continue")) {
            m_bContinue = true;
        }
        
        // 다시하기
        else if (btname.Contains("exit")) {
            m_bContinue = false;
        }



        // 팝업 닫기
        ClosePopup();
    }
}
