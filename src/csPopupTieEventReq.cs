using UnityEngine;


/// <summary>
/// 타이 이벤트(미니게임) 참가 여부를 묻는 팝업. 닫힌 뒤 csInGameManager 가 m_Event_On 을 읽는다.
/// </summary>
public class csPopupTieEventReq : csPopupBase {

	// 미니게임 참가 여부
	public static bool m_Event_On = false;




	/* 팝업 출력 */
	public override void ShowPopup( GameObject objRcv ) {

		// 참가 여부 초기화
		m_Event_On = false;

		base.ShowPopup(objRcv);
	}


	/* 팝업 클릭 리스너 */
	public override void ClickButton (string btname) {

		// 참가
		if (btname.Contains("bt_ok")) {
			m_Event_On = true;
			ClosePopup();
		}

		// 안함
		else if (btname.Contains("bt_close")) {
			m_Event_On = false;
			ClosePopup();
		}
	}
}
