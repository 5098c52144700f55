using UnityEngine;


/// <summary>
/// 랭킹 포인트 안내 팝업 (게임 씬): 정보만 보여 주고, 닫기 버튼이 유일한 동작.
/// </summary>
public class csPopupRankP : csPopupBase {

    /* 팝업 클릭 리스너 */
    public override void ClickButton (string btname) {

        // 팝업 종료
        if (btname.Contains("bt_close")) {
            ClosePopup();
        }
    }

}
