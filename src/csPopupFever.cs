/*
 * Runs a fever roulette: when shown, the item row for the player's VIP level slides left, wrapping
 * items that pass the left edge to the end of the row, while its speed decays to a floor of 1. At
 * the floor, the nearest item right of the stop point becomes the target and the row rolls until
 * it arrives. The target is then highlighted, an effect plays and the number in its name becomes
 * csFeverData.FEVER_PERCENT. Start caches the children, sound manager and effect prefab used by
 * ShowPopup, the rolling coroutine and ClosePopup. Rolling waits for the base scale animation, and
 * ClosePopup restores the row layout for the next show.
 */
using UnityEngine;
using System.Collections;

public class csPopupFever : csPopupBase {

    /// <summary>
    /// touch_bg and sel_rect are children of the popup background found in Start; they are turned
    /// on in ShowPopup and off in ClosePopup.
    /// </summary>
    private Transform m_Obj_touchbg = null;
    private Transform m_Obj_Sel_Rect = null;
    private Transform m_Obj_items = null;
    private GameObject m_EffParent = null;
    private Object m_pfEffText = null;
    /// <summary>
    /// Horizontal spacing between items: ClosePopup places item i at x = 330 * i, and the rolling
    /// loop wraps an item once its x reaches -330.
    /// </summary>
    private float m_fWidth = 330f;
    private csSoundEffectMng m_ComSEM;

    /// <summary>
    /// Sound keys passed to the sound manager: the fever text plays with the effect, rolling plays
    /// on a wrap, and rolling select plays on the stop.
    /// </summary>
    public string m_SND_Name_FEVER_TEXT = "EFF_fever_text";
    public string m_SND_Name_ROLLING = "EFF_rolling";
    public string m_SND_Name_ROLLING_SELECT = "EFF_rolling_select";


    void Start() {
        base.Start();

        m_ComSEM = GameObject.FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();

        // 배경 내 터치 방지 BG, 선택영역 할당
        m_Obj_touchbg = m_Obj_bg.FindChild("touch_bg");
        m_Obj_Sel_Rect = m_Obj_bg.FindChild("sel_rect");

        // VIP LV에 따른 팝업 내 아이템 출력
        switch (csMyInvenData.VIP_LV) {

            // VIP.1
            case 0: case 1:

                // VIP levels 0 and 1 share the first item group, and levels 2 through 6 each use
                // their own; every other group is hidden so only the chosen row is visible.
                m_Obj_items = m_Obj_bg.FindChild("items_vip1");

                m_Obj_bg.FindChild("items_vip2").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip3").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip4").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip5").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip6").gameObject.SetActive(false);
                break;


            // VIP.2
            case 2:

                m_Obj_items = m_Obj_bg.FindChild("items_vip2");

                m_Obj_bg.FindChild("items_vip1").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip3").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip4").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip5").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip6").gameObject.SetActive(false);
                break;

            
            // VIP.3
            case 3:

                m_Obj_items = m_Obj_bg.FindChild("items_vip3");

                
                m_Obj_bg.FindChild("items_vip1").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip2").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip4").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip5").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip6").gameObject.SetActive(false);
                break;

            
            // VIP.4
            case 4:

                m_Obj_items = m_Obj_bg.FindChild("items_vip4");

                
                m_Obj_bg.FindChild("items_vip1").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip2").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip3").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip5").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip6").gameObject.SetActive(false);
                break;

            
            // VIP.5
            case 5:

                m_Obj_items = m_Obj_bg.FindChild("items_vip5");

                
                m_Obj_bg.FindChild("items_vip1").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip2").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip3").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip4").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip6").gameObject.SetActive(false);
                break;

            
            // VIP.6
            case 6:

                m_Obj_items = m_Obj_bg.FindChild("items_vip6");

                
                m_Obj_bg.FindChild("items_vip1").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip2").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip3").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip4").gameObject.SetActive(false);
                m_Obj_bg.FindChild("items_vip5").gameObject.SetActive(false);
                break;
        }


        // 이펙트 오브젝트 할당
        m_EffParent = GameObject.Find("6_Cam_Effect");

        // 이펙트 프리팹
        m_pfEffText = Resources.Load("InGame/Effects/Bac_FeverStageAll");
    }


    /* 팝업 출력 */
    public override void ShowPopup( GameObject objRcv ) {

        // 배경 터치 방지, 선택영역 Enable
        m_Obj_touchbg.gameObject.SetActive(true);
        m_Obj_Sel_Rect.gameObject.SetActive(true);

        // 팝업 출력
        ShowPopupEx(objRcv, false);


        // 아이템 순회
        for (int i=0; i<m_Obj_items.childCount; i++) {

            // Each show starts from dark cards with no highlight, because the previous roll left
            // one card gold with its sel_rect on.
            Transform ObjItem = m_Obj_items.GetChild(i);


            // 스프라이트 암흑하트로 세팅
            ObjItem.GetComponent<UISprite>().spriteName = "darkgold_card";


            // 클램프존 비활성화
            ObjItem.FindChild("sel_rect").gameObject.SetActive(false);
        }


        // 롤링코루틴 재생
        StartCoroutine( Co_StartRolling() );
    }


    /* 팝업 종료 */
    public override void ClosePopup () {

        // 배경 터치 방지, 선택영역 Disable
        m_Obj_touchbg.gameObject.SetActive(false);
        m_Obj_Sel_Rect.gameObject.SetActive(false);


        // 레이아웃 문제로 순차배치
        for (int i=0; i<m_Obj_items.childCount; i++) {
            
            Transform child = m_Obj_items.GetChild(i);

            // Rolling leaves items at arbitrary x values, so this lays them out again at even
            // spacing before the next roll starts.
            child.localPosition = new Vector3(m_fWidth * i, 0, 0);

            // 스프라이트 암흑하트로 세팅
            child.GetComponent<UISprite>().spriteName = "darkgold_card";


            // 클램프존 비활성화
            child.FindChild("sel_rect").gameObject.SetActive(false);
        }

        // 팝업 닫기
        ClosePopupEx(false);
    }


    /* 팝업 클릭 리스너 */
    public override void ClickButton (string btname) {}




    //========================================================//


    // 1. 코루틴 기능

    /* 롤링 코루틴 */

        IEnumerator Co_StartRolling () {

            // 스케일 애니메이션 재생중이면 대기
            while (m_bScaleAni) yield return null;


            // 스피드 값 랜덤으로 할당
            float fSpeed = Random.Range(10, 15);

            // 멈추기 준비가 되었는 지 여부
            bool bStopReady = false;

            // 멈출 오브젝트
            Transform ObjStop = null;

            // 멈출 때 도착해야하는 화면 픽셀 x좌표
            float fStopPosX = 470f;


            // Parsed from the stopped item's name, so every item name must be an integer string or
            // int.Parse throws.
            int nSelPercent = 0;

            // 루프 시작
            while (true) {

                // Set when any item wraps during this frame, so the rolling sound plays at most
                // once per frame however many items wrap.
                bool bSoundPlay = false;


                // 움직일 거리
                Vector3 vt3Move = Vector3.left * Time.deltaTime * fSpeed;

                // 요소 순회
                for (int i=0; i<m_Obj_items.childCount; i++) {

                    // The start speed is an integer from 10 to 14, because Random.Range with int
                    // arguments excludes the upper bound. Speed then falls by 0.01 for each item
                    // visited, not once per frame: with 6 items, a start speed of 12 drops 0.06 a
                    // frame and reaches the floor of 1 after about 184 frames.
                    Transform child = m_Obj_items.GetChild(i);


                    // 트페 & 월페
                    child.Translate(vt3Move);


                    // 정지위치를 지났으면 맨 뒤로 보냄
                    if (child.localPosition.x <= -m_fWidth) {
                        
                        float fGap = -m_fWidth - child.localPosition.x;
                        // The item goes to the end of the row minus how far it overshot, so
                        // spacing stays exact. For example, with 6 items, x = -332 gives a gap of
                        // 2 and a new x of 1650 - 2 = 1648.
                        child.localPosition = new Vector3(m_fWidth * (m_Obj_items.childCount-1) - fGap, 0, 0);
                        
                        bSoundPlay = true;
                    }


                    // 스피드 하락세팅 -0.01
                    fSpeed -= 0.01f;


                    // 스피드가 끝에 도달한 경우
                    if (fSpeed < 1f) {

                        // 스피드 고정
                        fSpeed = 1f;


                        // 멈추기 시작하는 경우엔 한번만 실행
                        if (!bStopReady) {

                            // 멈출준비 시작을 알림
                            bStopReady = true;


                            // 멈출 오브젝트를 정한다.
                            float fNearPosX = 990f;

                            // 아이템 순회
                            for (int j=0; j<m_Obj_items.childCount; j++) {

                                // Runs only once, when speed first hits 1: the target is the item
                                // with the smallest x that is above 470 and below 990, the next
                                // one still coming toward the stop point from the right.
                                Transform child_near = m_Obj_items.GetChild(j);


                                // 가장 가까운 요소를 찾는다.
                                if (child_near.localPosition.x < fNearPosX) {
                                    
                                    if (child_near.localPosition.x > fStopPosX) {

                                        // 가장 가까운 위치 검색 용
                                        fNearPosX = child_near.localPosition.x;
                                        
                                        // 가장 가깝고 정지위치를 넘은 요소를 정지 타겟으로 한다.
                                        ObjStop = child_near;

                                        // 선택된 숫자
                                        nSelPercent = int.Parse(ObjStop.name);
                                    }
                                }
                            }
                        }
                    }
                }



                // Once a target exists, rolling sounds stop; the loop keeps sliding the row at
                // speed 1 and ends on the first frame the target's absolute x is at most 470.
                if (bStopReady) {

                    // 정지할 오브젝트 가 특정 위치에 도착하면 정지한다.
                    if (Mathf.Abs(ObjStop.localPosition.x) <= fStopPosX) break;
                }
                else if (bSoundPlay) {
                    m_ComSEM.PlaySound( m_SND_Name_ROLLING, csFlagDef.en_SOUND_KIND.EFFECT);
                    bSoundPlay = false;
                }


                yield return null;
            }

            // Stop sequence: the select sound plays and the target turns gold with its sel_rect
            // on. After a 2 s wait the fever effect plays, and after another 2 s FEVER_PERCENT is
            // set to the parsed number times 0.01, rounded to two places (a name of 150 gives
            // 1.5). The popup then closes.
            m_ComSEM.PlaySound( m_SND_Name_ROLLING_SELECT, csFlagDef.en_SOUND_KIND.EFFECT);

            // 멈출 오브젝트에 마킹
            ObjStop.GetComponent<UISprite>().spriteName = "gold_card";


            // 클램프존 활성화
            ObjStop.FindChild("sel_rect").gameObject.SetActive(true);


            // 2초 대기
            yield return new WaitForSeconds(2f);

            ShowEffect_FeverStage();

            // 2초 대기
            yield return new WaitForSeconds(2f);


            // 피버 먹인 값 할당
            csFeverData.FEVER_PERCENT = System.Math.Round( nSelPercent * 0.01f, 2);

            // 팝업 닫기
            ClosePopup();
        }

    /* End of "롤링 코루틴" */


    void ShowEffect_FeverStage() {

        // A new instance is made from the prefab loaded in Start on every call, parented under the
        // 6_Cam_Effect object with unit scale and local position (1, 1, 1).
        GameObject objStageText = (GameObject)Instantiate(m_pfEffText, Vector3.zero, Quaternion.identity);
        objStageText.transform.parent = m_EffParent.transform;
        objStageText.transform.localScale    = new Vector3(1f, 1f, 1f);
        objStageText.transform.localPosition = new Vector3(1f, 1f, 1f);

        
        m_ComSEM.PlaySound( m_SND_Name_FEVER_TEXT, csFlagDef.en_SOUND_KIND.EFFECT);
    }

}
