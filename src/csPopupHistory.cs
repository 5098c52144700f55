using UnityEngine;



/// <summary>
/// Board of past rounds: each column is a run of the same side, ties drawn inside the current run,
/// and at most 15 columns shown.
/// </summary>
public class csPopupHistory : csPopupBase {

    // 이어서 플레이 여부
    private bool m_bContinue = false;

    private Transform m_Obj_ChildGroupShape;

    private int nTotalCnt = -1;


    // 한 행의 X 표현 수
    private readonly int m_nCol_UI = 15;

    private readonly int m_nRow_UI = 7;


    void Update() {

        // Redraws only when the history count changes while the popup is open.
        if (m_bOpen && nTotalCnt != csHistoryData.GetTotalCount()) {

            nTotalCnt = csHistoryData.GetTotalCount();

            UpdateHistory();
        }
    }
    

    /* 팝업 리시버 */
    public override void ShowPopup( GameObject objRcv ) {

        base.ShowPopup(objRcv);

        // 종료 시 출력될 문구 초기화
        m_bContinue = false;
        
        UpdateHistory();
    }


    /* 팝업 반환 */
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




    /// <summary>
    /// Hides every cell value and labels the header cells P/B alternately, starting from the first
    /// side given; a banker start begins with B.
    /// </summary>
    private void DisableAllObjects(csFlagDef.en_BAT_CHOICE choice) {

        bool                    bisP = choice == csFlagDef.en_BAT_CHOICE.BANKER ? false : true;

        for( int i=0; i<m_Obj_ChildGroupShape.childCount; i++ ) {
            for( int j=0; j<m_Obj_ChildGroupShape.GetChild(i).childCount; j++ ) {
                if (m_Obj_ChildGroupShape.GetChild(i).GetChild(j).name == "BPT") {
                    m_Obj_ChildGroupShape.GetChild(i).GetChild(j).FindChild("val").gameObject.SetActive(true);
                    m_Obj_ChildGroupShape.GetChild(i).GetChild(j).FindChild("val").GetComponent<UISprite>().spriteName = bisP ? "text_p" : "text_b";
                    bisP = !bisP;
                }
                else {
                    m_Obj_ChildGroupShape.GetChild(i).GetChild(j).FindChild("val").gameObject.SetActive(false);
                }
            }
        }
    }






    /// <summary>
    /// First pass counts columns, with a new column each time the non-tie side changes; a leading
    /// tie counts as a column of the first side after it (player if none), as it is drawn.
    /// </summary>
    private void UpdateHistory() {

        if(m_Obj_ChildGroupShape == null) {
            m_Obj_ChildGroupShape = m_Obj_bg.FindChild("group_shape");
        }


        csFlagDef.en_BAT_CHOICE choice_before = csFlagDef.en_BAT_CHOICE.NONE;
        csFlagDef.en_BAT_CHOICE choice_now    = csFlagDef.en_BAT_CHOICE.NONE;

        int[] n_history = csHistoryData.GetAll();


        // 결과를 볶음
        int           nRow = 0;

        for(int i=0; i<n_history.Length; i++ ) {

            choice_now = (csFlagDef.en_BAT_CHOICE)n_history[i];

            if( choice_before != choice_now && choice_now != csFlagDef.en_BAT_CHOICE.TIE ) {
                choice_before = choice_now;
                nRow++;
            }

            // 처음부터  tie일 경우 첫 항목을 뒤의 첫 b,p 값으로 (없으면 플레이어) 할당
            else if( i==0 && choice_now == csFlagDef.en_BAT_CHOICE.TIE) {
                choice_before = System.Array.Find(n_history, n => n != (int)csFlagDef.en_BAT_CHOICE.TIE) == (int)csFlagDef.en_BAT_CHOICE.BANKER ? csFlagDef.en_BAT_CHOICE.BANKER : csFlagDef.en_BAT_CHOICE.PLAYER;
                nRow++;
            }
        }




        // 결과를 정제

        choice_before           = csFlagDef.en_BAT_CHOICE.NONE;
        string       s_sprName  = string.Empty;

        // movie width에 따라 셀 채우기
        if(m_nCol_UI >= nRow) {


            int nCheckCnt = 0;

            // 시작 사건 체크 카운트
            for(int i=0; i<n_history.Length; i++) {

                if (n_history[i] != (int)csFlagDef.en_BAT_CHOICE.TIE) {

                    choice_before = (csFlagDef.en_BAT_CHOICE)n_history[i];
                    break;
                }
                else if( i==0 && choice_now == csFlagDef.en_BAT_CHOICE.TIE ) {
                    choice_before = csFlagDef.en_BAT_CHOICE.PLAYER;
                }
            }
            DisableAllObjects(choice_before);


            // 각 라인 순회
            for(int i=1; i<=nRow; i++ ) {


                // i번째 레이어
                Transform Obj_Line = m_Obj_ChildGroupShape.FindChild("group_line_" + i);


                // 최초 b,p 할당
                Transform Obj_BP = Obj_Line.FindChild("BPT");
                Obj_BP.FindChild("val").gameObject.SetActive(true);
                s_sprName = choice_before == csFlagDef.en_BAT_CHOICE.PLAYER ? "text_p" : "text_b";
                Obj_BP.FindChild("val").GetComponent<UISprite>().spriteName = s_sprName;


                // 원 카운트
                int nCircle= 0;

                // 와이드 카운트
                int nWideCnt = 0;


                // 히스토리 임시 파일 길이 만큼
                while(n_history.Length > nCheckCnt) {


                    // 연관카드 찾기

                    // 히스토리 파일 load
                    choice_now = (csFlagDef.en_BAT_CHOICE)n_history[nCheckCnt++];


                    // 레이어 한칸
                    Transform Obj_Circle = null;
                    // Cells stop at 7; the 7th and later rounds of a column all go into
                    // Circle_Over.
                    nCircle = ++nCircle >= m_nRow_UI ? m_nRow_UI : nCircle;


                    // UI 범위를 넘어가지 않는 겨웅
                    if(nCircle < m_nRow_UI) {


                        // 원 할당
                        Obj_Circle = Obj_Line.FindChild( "Circle_" + nCircle );


                        // 타이 일 경우 초록 선 출력
                        if (choice_now == csFlagDef.en_BAT_CHOICE.TIE) {
                            s_sprName = "line_green";
                        }
                        else {
                            s_sprName = choice_now == csFlagDef.en_BAT_CHOICE.PLAYER ? "circle_blue" : "circle_red";
                        }

                        Obj_Circle.FindChild("val").GetComponent<UISprite>().spriteName = s_sprName;
                    }


                    // UI 범위를 벗어나는 경우 Long Label로 표현
                    else {


                        // 하나의 엘레멘트 안에서 처리
                        Obj_Circle = Obj_Line.FindChild("Circle_Over");


                        // Only non-tie overflow rounds increase the count; for example, 3 extra
                        // banker rounds in a column show "+3", and a tie alone "+0".
                        if (choice_now != csFlagDef.en_BAT_CHOICE.TIE) {
                            
                            nWideCnt++;
                        }
                        Obj_Circle.FindChild("val").GetComponent<UILabel>().text = "+" + nWideCnt;
                    }


                    Obj_Circle.FindChild("val").gameObject.SetActive(true);


                    // history.length가 초과이면 다음 라인의 처음으로 필요 없음
                    if (n_history.Length > nCheckCnt) {

                        // 배열처음은 tie일 수 있으니 체크 (tie외 값 차후에 변경해버림) > 듸벅
                        choice_now = (csFlagDef.en_BAT_CHOICE)n_history[nCheckCnt];

                        // 연관값을 찾았으면 다음 라인으로 넘어 감.
                        if( choice_before != choice_now && choice_now != csFlagDef.en_BAT_CHOICE.TIE ) {
                            choice_before = choice_now;
                            break;
                        }
                    }
                }
            }
        }// End of "movie stage - 1"


        // 표현할 길이가 초과할 경우
        else {

            int nStartCheck = 0;
            int nRowCnt     = 0;

            choice_before = csFlagDef.en_BAT_CHOICE.NONE;

            // 시작 사건 체크 카운트
            for(int i=0; i<n_history.Length; i++) {

                choice_now = (csFlagDef.en_BAT_CHOICE)n_history[i];
                
                if( choice_before != choice_now && choice_now != csFlagDef.en_BAT_CHOICE.TIE ) {
                    
                    choice_before = choice_now;
                    nRowCnt++;

                    // UI에 보여지지 않을 것을 체크
                    if( nRow - m_nCol_UI < nRowCnt ) {

                        nStartCheck = i;
                        break;
                    }
                }
            }
            DisableAllObjects(choice_before);


            // 각 라인 순회
            for(int i=1; i<=m_nCol_UI; i++) {


                // i번째 레이어
                Transform Obj_Line = m_Obj_ChildGroupShape.FindChild("group_line_" + i);


                // 최초 b,p 할당
                Transform Obj_BP = Obj_Line.FindChild("BPT");
                s_sprName = choice_before == csFlagDef.en_BAT_CHOICE.PLAYER ? "text_p" : "text_b";
                Obj_BP.FindChild("val").gameObject.SetActive(true);
                Obj_BP.FindChild("val").GetComponent<UISprite>().spriteName = s_sprName;
                

                // 원 카운트
                int nCircle= 0;

                // 와이드 카운트
                int nWideCnt = 0;


                // 히스토리 임시 파일 길이 만큼
                while(n_history.Length > nStartCheck) {


                    // 연관카드 찾기

                    // 히스토리 파일 load
                    choice_now = (csFlagDef.en_BAT_CHOICE)n_history[nStartCheck++];


                    // 레이어 한칸
                    Transform Obj_Circle = null;
                    nCircle = ++nCircle >= m_nRow_UI ? m_nRow_UI : nCircle;


                    // UI 범위를 넘어가지 않는 겨웅
                    if(nCircle < m_nRow_UI) {


                        // 원 할당
                        Obj_Circle = Obj_Line.FindChild( "Circle_" + nCircle );


                        // 타이 일 경우 초록 선 출력
                        if (choice_now == csFlagDef.en_BAT_CHOICE.TIE) {
                            s_sprName = "line_green";
                        }
                        else {
                            s_sprName = choice_now == csFlagDef.en_BAT_CHOICE.PLAYER ? "circle_blue" : "circle_red";
                        }
                        
                        Obj_Circle.FindChild("val").GetComponent<UISprite>().spriteName = s_sprName;
                    }


                    // UI 범위를 벗어나는 경우 Long Label로 표현
                    else {


                        // 하나의 엘레멘트 안에서 처리
                        Obj_Circle = Obj_Line.FindChild("Circle_Over");


                        if (choice_now != csFlagDef.en_BAT_CHOICE.TIE) {
                            
                            nWideCnt++;
                        }
                        Obj_Circle.FindChild("val").GetComponent<UILabel>().text = "+" + nWideCnt;
                    }


                    Obj_Circle.FindChild("val").gameObject.SetActive(true);


                    // history.length가 초과이면 다음 라인의 처음으로 필요 없음
                    if (n_history.Length > nStartCheck) {

                        // 연관카드 찾기
                        choice_now = (csFlagDef.en_BAT_CHOICE)n_history[nStartCheck];
                        if( choice_before != choice_now && choice_now != csFlagDef.en_BAT_CHOICE.TIE ) {

                            choice_before = choice_now;
                            break;
                        }
                    }
                }
            }
        }     
    }
}
