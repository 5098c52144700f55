using UnityEngine;


/// <summary>
/// Shows information only; the close button is its one action.
/// </summary>
public class csPopupInsurance : csPopupBase {

    /* 팝업 클릭 리스너 */
    public override void ClickButton (string btname) {

        // 팝업 종료
        if (btname.Contains("bt_close")) {
            ClosePopup();
        }
    }

}
