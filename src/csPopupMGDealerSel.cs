using UnityEngine;
using System.Collections;



/// <summary>
/// Shows the dealer selection view while open; any click closes the popup and hides the view again.
/// </summary>
public class csPopupMGDealerSel : csPopupBase {

    // 미니게임 딜러선택 UI 뷰
    private GameObject m_ObjViewUI = null;



    /* 팝업 초기화 */
    public override void Init () {
        base.Init();

        // 미니게임 딜러선택 UI 뷰 할당
        if (m_ObjViewUI == null) {
            // Looked up by name once; the view object must be present in the scene at Init.
            m_ObjViewUI = GameObject.Find("5_ViewUI_MG_DealerSel");
        }
        m_ObjViewUI.SetActive(false);
    }


    /* 팝업 리시버 */
    public override void ShowPopup( GameObject objRcv ) {

        // 팝업 출력
        ShowPopupEx(objRcv, false);

        // 미니게임 딜러선택 UI 뷰
        m_ObjViewUI.SetActive(true);

        // 그리드 위치 재조절 (잠시 대기후)
        StartCoroutine( Co_CamScrl_Reposition() );
    }


    /* 팝업 클릭 리스너 */
    public override void ClickButton (string btname) {


        // 팝업 리턴
        ClosePopupEx(false);


        // 미니게임 딜러선택 UI 뷰
        m_ObjViewUI.SetActive(false);
    }



    /* 그리드 위치 재조정 */
    private IEnumerator Co_CamScrl_Reposition() {


        // Waits one frame before positioning the scroll camera after the view is enabled.
        yield return null;


        // 스크롤 영역 할당
        GameObject cam = GameObject.Find("Cam_Scroll_MG_DealerSel");


        // 할당 됬으면 세팅
        if (cam != null) {


            // 최대 3번 시도
            for(int i=0; i<3; i++) {

                // 템포러리 x 저장
                float fXGap    = cam.transform.localScale.x;

                // 위치 세팅
                cam.transform.localPosition = new Vector3( fXGap, cam.transform.localPosition.y, 0 );
                // Up to three tries: x is set to the camera's x scale, then the method waits for
                // any SpringPosition and 0.3 s, and stops once |y| is below three times that
                // scale.
                cam.GetComponent<UIViewportEx>().fullSize = cam.GetComponent<UIViewportEx>().sourceCamera.orthographicSize;


                // 부드럽게 이동 하는 기능 있는 경우 대기
                if (cam.GetComponent<SpringPosition>() != null) {
                    while (cam.GetComponent<SpringPosition>().enabled) yield return null;
                }


                // 위치 할당 대기
                yield return new WaitForSeconds(0.3f);


                // 세팅 성공 판별
                if ( Mathf.Abs(cam.transform.localPosition.y) < Mathf.Abs(fXGap * 3) ) break;
            }
        }
    }

}
