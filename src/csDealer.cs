/*
 * Runs the on-screen dealer of a baccarat table. It plays the dealer's sprite animations, deals
 * into six card slots found in the scene, keeps the player and banker totals, and plays the
 * dealer's voice lines and card effects through the scene's csSoundEffectMng. Start loads the
 * dealer and card asset bundles, binds the card and score widgets by name, and starts the idle
 * loop and the bet prompt. Within a round, Card_Shuffle loads the six cards, SetFinalChoice
 * records the bet that the hidden-card checks read, SelectCard deals one card at a time, and the
 * CalcScore methods must run before the third-card checks and GameResult read the totals. Motion
 * state, the giving-card flag and the hidden-card fields are shared between the public calls and
 * the coroutines they start; ResetGame clears them for the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csDealer : MonoBehaviour
{
    // Variable
    private GameObject m_p_card_1;
    private GameObject m_p_card_2;
    private GameObject m_p_card_3;

    /// <summary>
    /// The three banker card slots, bound to B_Card_1 to B_Card_3 and addressed by order 1 to 3 the
    /// same way.
    /// </summary>
    private GameObject m_b_card_1;
    private GameObject m_b_card_2;
    private GameObject m_b_card_3;

    /// <summary>
    /// Overlay for a manual reveal: m_h_card shows the hidden card's face from the hide atlas and
    /// m_h_card_cover is the cover that opens over it; HiddenCardHide switches both off and
    /// ResetGame resets them.
    /// </summary>
    private GameObject m_h_card;
    private GameObject m_h_card_cover;

    /// <summary>
    /// Prefab loaded once in Start; m_2_Cam_3D is the instance made for each 3D reveal, destroyed
    /// before the next reveal or by ResetGame.
    /// </summary>
    private Object m_Obj_2_Cam_3D;
    private GameObject m_2_Cam_3D;

    /// <summary>
    /// Score labels and totals. m_nScore_Player and m_nScore_Banker are the running totals after
    /// the latest card; the _2th fields keep the two-card totals, which stay put when a third card
    /// changes the running total. ResetGame does not clear these numbers, and CalcScore with index
    /// 2 overwrites the _2th values each round.
    /// </summary>
    private GameObject m_ObjScore_Player;
    private GameObject m_ObjScore_Banker;
    private int m_nScore_Player;
    private int m_nScore_Banker;
    private int m_nScore_Player_2th;
    private int m_nScore_Banker_2th;

    /// <summary>
    /// Info of the six cards in deal order, player 1 to 3 then banker 1 to 3; refilled by
    /// Card_Shuffle and emptied by ResetGame.
    /// </summary>
    private ArrayList m_ArrCardInfo = new ArrayList();

    /// <summary>
    /// The player's bet, set by SetFinalChoice and put back to NONE by ResetGame; CheckHiddenCard
    /// and CheckAutoHiddenOpenCard decide from it, as each card lands, which cards are held back or
    /// auto-revealed.
    /// </summary>
    private csFlagDef.en_BAT_CHOICE m_enBatChoice_Player = csFlagDef.en_BAT_CHOICE.NONE;

    /// <summary>
    /// True from SelectCard until Co_GiveCard has either opened the card or parked it as the hidden
    /// card.
    /// </summary>
    private bool m_bGiveingCard = false;

    /// <summary>
    /// Only IDLE lets Co_M_Standby replay the idle clip; SelectCard and M_PlayerWin set SELECT_CARD
    /// and WIN, and their coroutines return the state to IDLE when the clip ends.
    /// </summary>
    private csFlagDef.MOTION_STATE_KIND m_enMotionState = csFlagDef.MOTION_STATE_KIND.IDLE;

    /// <summary>
    /// Found once in Start; every voice line and card effect in this class goes through its
    /// PlaySound.
    /// </summary>
    private csSoundEffectMng m_ComSEM;

    // 딜러 멘트
    public string m_SND_Name_CARD_RECOVERY = "EFF_card_recovery";
    /// <summary>
    /// These sound names are public fields, so values set on the component in the Unity Inspector
    /// replace the defaults written here.
    /// </summary>
    public string m_SND_Name_CARD_DISTRIBUTE = "EFF_card_distribute";
    public string m_SND_Name_BAT = "MNT_bat";
    public string m_SND_Name_GAMESTART = "MNT_start";
    public string m_SND_Name_SCORE_0 = "MNT_0";
    public string m_SND_Name_SCORE_1 = "MNT_1";
    public string m_SND_Name_SCORE_2 = "MNT_2";
    public string m_SND_Name_SCORE_3 = "MNT_3";
    public string m_SND_Name_SCORE_4 = "MNT_4";
    public string m_SND_Name_SCORE_5 = "MNT_5";
    public string m_SND_Name_SCORE_6 = "MNT_6";
    public string m_SND_Name_SCORE_7 = "MNT_7";
    public string m_SND_Name_SCORE_8 = "MNT_8";
    public string m_SND_Name_SCORE_9 = "MNT_9";
    public string m_SND_Name_PALYER_MORE_CARD = "MNT_player_more_card";
    public string m_SND_Name_BANKER_MORE_CARD = "MNT_banker_more_card";
    public string m_SND_Name_PLAYER = "MNT_player";
    public string m_SND_Name_BANKER = "MNT_banker";
    public string m_SND_Name_PLAYER_RESULT_0 = "MNT_player_0";
    public string m_SND_Name_PLAYER_RESULT_1 = "MNT_player_1";
    public string m_SND_Name_PLAYER_RESULT_2 = "MNT_player_2";
    public string m_SND_Name_PLAYER_RESULT_3 = "MNT_player_3";
    public string m_SND_Name_PLAYER_RESULT_4 = "MNT_player_4";
    public string m_SND_Name_PLAYER_RESULT_5 = "MNT_player_5";
    public string m_SND_Name_PLAYER_RESULT_6 = "MNT_player_6";
    public string m_SND_Name_PLAYER_RESULT_7 = "MNT_player_7";
    public string m_SND_Name_PLAYER_RESULT_8 = "MNT_player_8";
    public string m_SND_Name_PLAYER_RESULT_9 = "MNT_player_9";
    public string m_SND_Name_BANKER_RESULT_0 = "MNT_banker_0";
    public string m_SND_Name_BANKER_RESULT_1 = "MNT_banker_1";
    public string m_SND_Name_BANKER_RESULT_2 = "MNT_banker_2";
    public string m_SND_Name_BANKER_RESULT_3 = "MNT_banker_3";
    public string m_SND_Name_BANKER_RESULT_4 = "MNT_banker_4";
    public string m_SND_Name_BANKER_RESULT_5 = "MNT_banker_5";
    public string m_SND_Name_BANKER_RESULT_6 = "MNT_banker_6";
    public string m_SND_Name_BANKER_RESULT_7 = "MNT_banker_7";
    public string m_SND_Name_BANKER_RESULT_8 = "MNT_banker_8";
    public string m_SND_Name_BANKER_RESULT_9 = "MNT_banker_9";
    public string m_SND_Name_PLAYER_WIN_S = "MNT_player_win_s";
    public string m_SND_Name_PLAYER_WIN_F = "MNT_player_win_f";
    public string m_SND_Name_BANKER_WIN_S = "MNT_banker_win_s";
    public string m_SND_Name_BANKER_WIN_F = "MNT_banker_win_f";
    public string m_SND_Name_TIE_WIN_S = "MNT_tie_win_s";
    public string m_SND_Name_TIE_WIN_F = "MNT_tie_win_f";
    public string m_SND_Name_CONGRATULATION = "MNT_congratulation";
    /// <summary>
    /// Prefix for react lines; an index from 1 to 9 is appended to it, so index 4 plays
    /// "MNT_act_4".
    /// </summary>
    public string m_SND_Name_REACT = "MNT_act_";
    /// <summary>
    /// Objects returned by PlaySound for the current react line and bet line. A non-null
    /// m_ObjReActMent blocks a new react line in OnPress and in the auto loop; REACT_Ment_Destroy
    /// removes both objects.
    /// </summary>
    private GameObject m_ObjReActMent;
    private GameObject m_ObjBatMent;
    /// <summary>
    /// m_ArrMentReAct keeps the latest two react indices picked by GetIDX_ReActMent,
    /// m_ArrAutoMentReAct only the last auto index, so each source avoids its most recent picks.
    /// </summary>
    private ArrayList m_ArrMentReAct = new ArrayList();
    private ArrayList m_ArrAutoMentReAct = new ArrayList();

    /// <summary>
    /// Dealer bundle loaded in Start, kept so UnLoadAssetBundle can release it on destruction.
    /// </summary>
    private AssetBundle m_ab_dealer = null;


    // 히든 카드
    private bool m_bHiddenCard = false;
    /// <summary>
    /// Set by Co_GiveCard when a card stays face-down: the card, its order and its side ("player"
    /// or "banker"). HiddenCardShow reveals m_csCard_Hidden, and the reveal coroutines clear
    /// m_bHiddenCard when they finish.
    /// </summary>
    private csCard m_csCard_Hidden;
    private int m_nHiddenCardOrder = 0;
    private string m_StrHiddenName;


    // Property

    public int SCORE_PLAYER
    {
        get
        {
            return m_nScore_Player;
        }
    }

    public int SCORE_BANKER
    {
        get
        {
            return m_nScore_Banker;
        }
    }

    /// <summary>
    /// Two-card totals, read by CheckNaturalNum, IsGetThirdCard_Banker and CheckHiddenCard.
    /// </summary>
    public int SCORE_PLAYER_2TH
    {
        get
        {
            return m_nScore_Player_2th;
        }
    }

    public int SCORE_BANKER_2TH
    {
        get
        {
            return m_nScore_Banker_2th;
        }
    }

    public csFlagDef.MOTION_STATE_KIND MOTION_STATE
    {
        get
        {
            return m_enMotionState;
        }
    }

    /// <summary>
    /// Goes false once the dealt card is face-up, or as soon as it is parked face-down for a manual
    /// reveal.
    /// </summary>
    public bool GIVEING_CARD
    {
        get
        {
            return m_bGiveingCard;
        }
    }


    // Method
    // AssetBundle된 리소스 언로드
    private void UnLoadAssetBundle()
    {
        // Unload(true) also destroys the assets already loaded from the bundle, the animation
        // library set in Start among them; nulling the field makes a second call do nothing.
        System.GC.Collect();

        if (m_ab_dealer)
        {
            m_ab_dealer.Unload(true);
            m_ab_dealer = null;
        }
    }

    // 소멸시 메모리 해제
    private void OnDestroy()
    {
        // Only a component that is still enabled when destroyed releases its bundle.
        if (enabled)
        {
            UnLoadAssetBundle();
            Debug.Log("UnLoadAssetBundle - csDealer");
        }
    }


    /// <summary>
    /// The order matters: the sprite and animator components and their library must exist before
    /// Co_M_Standby plays a clip, and the card widgets must be found before their atlases are set.
    /// </summary>
    private void Start()
    {
        // Looked up once; this expects a csSoundEffectMng to exist in the scene when the dealer
        // starts.
        m_ComSEM = FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();

        // 더미 카드가 작아서 딜러 위치 조정
        if (csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX == 5 || csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX == 6)
        {
            // For dealer indices 5 and 6 the dealer is moved 10 local units down; every dealer is
            // then scaled by 100.
            this.transform.localPosition = new Vector3(0, -10, 0);
        }
        this.transform.localScale = new Vector3(100, 100, 100);

        tk2dSprite com_sprite = this.gameObject.AddComponent<tk2dSprite>();
        tk2dSpriteAnimator com_anim = this.gameObject.AddComponent<tk2dSpriteAnimator>();
        // The animation library comes from the bundle of the selected dealer, and clips such as
        // clip_ch_idle and clip_ch_dealing are played from it by name.
        m_ab_dealer = csUpdateInfo.GetAssetBundle(csFlagDef.GetBundleName_SelDealerIDX(), PATCHINFO_KIND.INGAME);
        com_anim.Library = (tk2dSpriteAnimation)m_ab_dealer.Load("ani_ch_dealer", typeof(tk2dSpriteAnimation));

        // 클릭 테스트
        BoxCollider2D com_sprite_collider = this.gameObject.AddComponent<BoxCollider2D>();
        // Trigger collider over the dealer sprite that receives the presses handled in OnPress;
        // Ment_BAT and Ment_GAMESTART switch it off, and Co_Ment_BAT turns it back on.
        com_sprite_collider.isTrigger = true;
        com_sprite_collider.size = new Vector2(2.11f, 4.52f);
        com_sprite_collider.center = new Vector2(1.70f, 3.3f);

        // UI 카드 연결
        m_p_card_1 = GameObject.Find("P_Card_1");
        // Card widgets are found by fixed scene names; a missing one throws on the atlas
        // assignments below.
        m_p_card_2 = GameObject.Find("P_Card_2");
        m_p_card_3 = GameObject.Find("P_Card_3");

        m_b_card_1 = GameObject.Find("B_Card_1");
        m_b_card_2 = GameObject.Find("B_Card_2");
        m_b_card_3 = GameObject.Find("B_Card_3");

        m_h_card = GameObject.Find("H_Card");
        m_h_card_cover = GameObject.Find("H_Card_Cover");

        // AssetBundle
        AssetBundle ab_cards = csUpdateInfo.GetAssetBundle("card", PATCHINFO_KIND.INGAME);
        // Faces and covers of all six cards use the main atlas; only the hidden-card face uses the
        // hide atlas. This card bundle is not kept in a field, so UnLoadAssetBundle does not
        // release it.
        UIAtlas atlas = ab_cards.Load("ngui_atl_cards", typeof(UIAtlas)) as UIAtlas;
        UIAtlas atlas_hide = ab_cards.Load("ngui_atl_cards_hide", typeof(UIAtlas)) as UIAtlas;

        m_p_card_1.GetComponent<UISprite>().atlas = atlas;
        m_p_card_2.GetComponent<UISprite>().atlas = atlas;
        m_p_card_3.GetComponent<UISprite>().atlas = atlas;

        m_b_card_1.GetComponent<UISprite>().atlas = atlas;
        m_b_card_2.GetComponent<UISprite>().atlas = atlas;
        m_b_card_3.GetComponent<UISprite>().atlas = atlas;

        m_p_card_1.transform.FindChild("Cover").GetComponent<UISprite>().atlas = atlas;
        m_p_card_2.transform.FindChild("Cover").GetComponent<UISprite>().atlas = atlas;
        m_p_card_3.transform.FindChild("Cover").GetComponent<UISprite>().atlas = atlas;

        m_b_card_1.transform.FindChild("Cover").GetComponent<UISprite>().atlas = atlas;
        m_b_card_2.transform.FindChild("Cover").GetComponent<UISprite>().atlas = atlas;
        m_b_card_3.transform.FindChild("Cover").GetComponent<UISprite>().atlas = atlas;

        m_h_card.GetComponent<UISprite>().atlas = atlas_hide;
        m_h_card_cover.GetComponent<UISprite>().atlas = atlas;

        // Only loaded here; Co_HiddenCardShow_3DAni instantiates it for each 3D reveal.
        m_Obj_2_Cam_3D = Resources.Load("InGame/Prefabs/pf_2_Cam_3D");

        // UI 점수판 연결
        m_ObjScore_Player = GameObject.Find("P_Score");
        // If these are null later, CalcScorePlayer and CalcScoreBanker look them up again by the
        // same names.
        m_ObjScore_Banker = GameObject.Find("B_Score");

        //  기본 모션 실행
        StartCoroutine(Co_M_Standby());

        // 딜러 멘트 < 벳 >
        Ment_BAT();
    }


    // 딜러 멘트 < 리액트 멘트 >
    private void OnPress(bool isPressed)
    {
        // A press plays a react line only between rounds and only when no earlier react object is
        // still alive.
        if (isPressed && (!csInGameManager.PLAYING && m_ObjReActMent == null))
        {
            Ment_REACT();
        }
    }

    // 자동 출력 리액트 멘트
    private IEnumerator Co_StartAutoDealerMent()
    {
        // Runs between rounds: every cycle waits out the config popup, waits ten seconds, then
        // plays one auto react line; the loop ends once a round is playing.
        while (!csInGameManager.PLAYING)
        {
            // Holds the cycle for as long as the config popup stays open.
            while (csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.CONFIG)
            {
                yield return null;
            }

            // Ten 1-second steps; during each step a running minigame or the FEVER popup destroys
            // any react line that is playing.
            int nCnt = 0;
            while (nCnt < 10)
            {
                if (csInGameManager.IS_PLAY_MINIGAME || csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.FEVER)
                {
                    if (m_ObjReActMent != null)
                    {
                        DestroyImmediate(m_ObjReActMent.gameObject);
                    }
                }

                yield return new WaitForSeconds(1f);

                nCnt++;
            }

            if (!csInGameManager.IS_PLAY_MINIGAME && csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.FEVER)
            {
                if (m_ObjReActMent == null)
                {
                    // Picks one of the two auto indices and avoids the last one. With TYPE1 the
                    // pair is {4, 5}; if the last index was 4 and Random.Range(0, 2) gives 0,
                    // index 4 is found in the history, so (0 + 1) % 2 = 1 selects 5.
                    ArrayList ArrAuto = GetIDX_AutoReActMent();
                    int nRnd_Imsi = Random.Range(0, 2);
                    int nRnd = (int)ArrAuto[nRnd_Imsi];
                    if (m_ArrAutoMentReAct.Contains(nRnd))
                    {
                        nRnd = (int)ArrAuto[(++nRnd_Imsi) % 2];
                    }

                    // Only the latest auto index is kept, so the next cycle avoids just this one.
                    m_ArrAutoMentReAct.Clear();
                    m_ArrAutoMentReAct.Add(nRnd);

                    // A round may have started during the ten-second wait; the history is cleared
                    // and the loop ends without playing.
                    if (csInGameManager.PLAYING)
                    {
                        m_ArrAutoMentReAct.Clear();
                        yield break;
                    }

                    m_ObjReActMent = m_ComSEM.PlaySound(m_SND_Name_REACT + nRnd, csFlagDef.en_SOUND_KIND.MENT);
                }
            }
            else
            {
                // A minigame or FEVER popup at the end of the wait stops any react line instead of
                // starting one.
                if (m_ObjReActMent != null)
                {
                    DestroyImmediate(m_ObjReActMent.gameObject);
                }
            }
        }
    }

    public void Ment_REACT()
    {
        // Starts a react line without checking state; OnPress checks PLAYING and an existing line
        // before calling it.
        StartCoroutine(Co_Ment_REACT());
    }

    private IEnumerator Co_Ment_REACT()
    {
        int nRnd = GetIDX_ReActMent();

        // Replaces the stored handle; an earlier react object, if any, is not destroyed here.
        m_ObjReActMent = m_ComSEM.PlaySound(m_SND_Name_REACT + nRnd, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }

    public void REACT_Ment_Destroy()
    {
        // Clearing both histories lets the next picks use any index again; the live react and bet
        // line objects are then destroyed.
        m_ArrMentReAct.Clear();
        m_ArrAutoMentReAct.Clear();

        if (m_ObjReActMent)
        {
            DestroyImmediate(m_ObjReActMent.gameObject);
        }

        if (m_ObjBatMent)
        {
            DestroyImmediate(m_ObjBatMent.gameObject);
        }
    }

    // 자동 출력 리액트 멘트 인덱스 반환
    public ArrayList GetIDX_AutoReActMent()
    {
        // Two auto indices per dealer-line option, e.g. TYPE3 gives {2, 4}; any other option value
        // returns an empty list.
        ArrayList ArrAuto = new ArrayList();

        switch (csOption.DEALER_MENT)
        {
            case csFlagDef.en_OPT_DEALER_MENT.TYPE1:
                ArrAuto.Add(4);
                ArrAuto.Add(5);

                break;

            case csFlagDef.en_OPT_DEALER_MENT.TYPE2:
                ArrAuto.Add(5);
                ArrAuto.Add(6);

                break;

            case csFlagDef.en_OPT_DEALER_MENT.TYPE3:
                ArrAuto.Add(2);
                ArrAuto.Add(4);

                break;

            case csFlagDef.en_OPT_DEALER_MENT.TYPE4:
                ArrAuto.Add(7);
                ArrAuto.Add(9);

                break;
        }

        return ArrAuto;
    }

    // 리액트 멘트 인덱스 반환
    public int GetIDX_ReActMent()
    {
        // Tapped react lines never use the auto pair of the current option, so the two sources do
        // not overlap.
        ArrayList ArrAuto = GetIDX_AutoReActMent();

        int nRnd = 0;
        while (true)
        {
            // The integer Random.Range excludes its upper bound, so picks are 1 to 9. At most two
            // history entries and two auto indices are excluded, so at least five values remain
            // and the loop always ends.
            nRnd = Random.Range(1, 10);
            // 동일한 음성이 2회 이전에 나왔는지
            if (!m_ArrMentReAct.Contains(nRnd) && !ArrAuto.Contains(nRnd))
            {
                // 콜렉션 1회는 항시 삭제 2번째 인덱스는 최근 변경수에 따라서 삭제
                if (m_ArrMentReAct.Count < 2)
                {
                    // The first two picks are appended. From then on the entry at index 1 is
                    // dropped and the new pick goes in front: with [3, 7] a pick of 8 gives [8,
                    // 3], then a pick of 2 gives [2, 8].
                    m_ArrMentReAct.Add(nRnd);
                }
                else
                {
                    m_ArrMentReAct.RemoveAt(1);
                    m_ArrMentReAct.Insert(0, nRnd);
                }

                break;
            }
        }

        return nRnd;
    }

    // 딜러 멘트 < 벳 >
    public void Ment_BAT()
    {
        // The collider stays off until Co_Ment_BAT turns it back on, so the dealer cannot be
        // tapped during the prompt.
        GetComponent<BoxCollider2D>().enabled = false;
        StartCoroutine(Co_Ment_BAT());
    }

    private IEnumerator Co_Ment_BAT()
    {
        // One second after the call the bet line plays; one second later taps and the auto loop
        // are enabled. Each step happens only if no round has started by then, otherwise the
        // collider stays off and the auto loop is not started.
        yield return new WaitForSeconds(1f);

        if (!csInGameManager.PLAYING)
        {
            m_ObjBatMent = m_ComSEM.PlaySound(m_SND_Name_BAT, csFlagDef.en_SOUND_KIND.MENT);

            yield return new WaitForSeconds(1f);

            if (!csInGameManager.PLAYING)
            {
                GetComponent<BoxCollider2D>().enabled = true;
                StartCoroutine(Co_StartAutoDealerMent());
            }
        }
    }

    // 딜러 멘트 < 게임시작 >
    public void Ment_GAMESTART()
    {
        // Taps stay off through the round; in this class only Co_Ment_BAT enables the collider
        // again.
        GetComponent<BoxCollider2D>().enabled = false;
        StartCoroutine(Co_Ment_GAMESTART());
    }

    private IEnumerator Co_Ment_GAMESTART()
    {
        m_ComSEM.PlaySound(m_SND_Name_GAMESTART, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }

    // 딜러 멘트 < 점수 >
    public void Ment_SCORE(int nScore)
    {
        StartCoroutine(Co_Ment_SCORE(nScore));
    }

    private IEnumerator Co_Ment_SCORE(int nScore)
    {
        // Only totals 0 to 9 are mapped to a line; the result-line coroutines below use the same
        // mapping with their own names.
        string SND_NAME = string.Empty;

        switch (nScore)
        {
            case 0:
                SND_NAME = m_SND_Name_SCORE_0;

                break;

            case 1:
                SND_NAME = m_SND_Name_SCORE_1;

                break;

            case 2:
                SND_NAME = m_SND_Name_SCORE_2;

                break;

            case 3:
                SND_NAME = m_SND_Name_SCORE_3;

                break;

            case 4:
                SND_NAME = m_SND_Name_SCORE_4;

                break;

            case 5:
                SND_NAME = m_SND_Name_SCORE_5;

                break;

            case 6:
                SND_NAME = m_SND_Name_SCORE_6;

                break;

            case 7:
                SND_NAME = m_SND_Name_SCORE_7;

                break;

            case 8:
                SND_NAME = m_SND_Name_SCORE_8;

                break;

            case 9:
                SND_NAME = m_SND_Name_SCORE_9;

                break;

            default:
                break;
        }

        m_ComSEM.PlaySound(SND_NAME, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }

    // 딜러 멘트 < 플레이어 카드 추가 >
    public void Ment_PlayerMoreCard()
    {
        StartCoroutine(Co_Ment_PlayerMoreCard());
    }

    private IEnumerator Co_Ment_PlayerMoreCard()
    {
        m_ComSEM.PlaySound(m_SND_Name_PALYER_MORE_CARD, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }

    // 딜러 멘트 < 뱅커 카드 추가 >
    public void Ment_BankerMoreCard()
    {
        StartCoroutine(Co_Ment_BankerMoreCard());
    }

    private IEnumerator Co_Ment_BankerMoreCard()
    {
        m_ComSEM.PlaySound(m_SND_Name_BANKER_MORE_CARD, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }

    // 딜러 멘트 < 플레이어 >
    public void Ment_PLAYER()
    {
        StartCoroutine(Co_Ment_Player());
    }

    private IEnumerator Co_Ment_Player()
    {
        m_ComSEM.PlaySound(m_SND_Name_PLAYER, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }

    // 딜러 멘트 < 플레이어 결과 >
    public void Ment_PLAYER_RESULT(int nScore)
    {
        StartCoroutine(Co_Ment_Player_Result(nScore));
    }

    private IEnumerator Co_Ment_Player_Result(int nScore)
    {
        string SND_NAME = string.Empty;

        switch (nScore)
        {
            case 0:
                SND_NAME = m_SND_Name_PLAYER_RESULT_0;

                break;

            case 1:
                SND_NAME = m_SND_Name_PLAYER_RESULT_1;

                break;

            case 2:
                SND_NAME = m_SND_Name_PLAYER_RESULT_2;

                break;

            case 3:
                SND_NAME = m_SND_Name_PLAYER_RESULT_3;

                break;

            case 4:
                SND_NAME = m_SND_Name_PLAYER_RESULT_4;

                break;

            case 5:
                SND_NAME = m_SND_Name_PLAYER_RESULT_5;

                break;

            case 6:
                SND_NAME = m_SND_Name_PLAYER_RESULT_6;

                break;

            case 7:
                SND_NAME = m_SND_Name_PLAYER_RESULT_7;

                break;

            case 8:
                SND_NAME = m_SND_Name_PLAYER_RESULT_8;

                break;

            case 9:
                SND_NAME = m_SND_Name_PLAYER_RESULT_9;

                break;

            default:
                break;
        }

        m_ComSEM.PlaySound(SND_NAME, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }

    // 딜러 멘트 < 뱅커 >
    public void Ment_BANKER()
    {
        StartCoroutine(Co_Ment_Banker());
    }

    private IEnumerator Co_Ment_Banker()
    {
        m_ComSEM.PlaySound(m_SND_Name_BANKER, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }

    // 딜러 멘트 < 뱅커 결과 >
    public void Ment_BANKER_RESULT(int nScore)
    {
        StartCoroutine(Co_Ment_Banker_Result(nScore));
    }

    private IEnumerator Co_Ment_Banker_Result(int nScore)
    {
        string SND_NAME = string.Empty;

        switch (nScore)
        {
            case 0:
                SND_NAME = m_SND_Name_BANKER_RESULT_0;

                break;

            case 1:
                SND_NAME = m_SND_Name_BANKER_RESULT_1;

                break;

            case 2:
                SND_NAME = m_SND_Name_BANKER_RESULT_2;

                break;

            case 3:
                SND_NAME = m_SND_Name_BANKER_RESULT_3;

                break;

            case 4:
                SND_NAME = m_SND_Name_BANKER_RESULT_4;

                break;

            case 5:
                SND_NAME = m_SND_Name_BANKER_RESULT_5;

                break;

            case 6:
                SND_NAME = m_SND_Name_BANKER_RESULT_6;

                break;

            case 7:
                SND_NAME = m_SND_Name_BANKER_RESULT_7;

                break;

            case 8:
                SND_NAME = m_SND_Name_BANKER_RESULT_8;

                break;

            case 9:
                SND_NAME = m_SND_Name_BANKER_RESULT_9;

                break;

            default:
                break;
        }

        m_ComSEM.PlaySound(SND_NAME, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }

    // 딜러 멘트 < 플레이어 승/패 >
    public void Ment_PLAYER_WIN(bool bWin)
    {
        StartCoroutine(Co_Ment_PlayerWin(bWin));
    }

    private IEnumerator Co_Ment_PlayerWin(bool bWin)
    {
        // A win plays the _S line and a loss the _F line; the banker and tie coroutines below
        // follow the same rule.
        if (bWin)
        {
            m_ComSEM.PlaySound(m_SND_Name_PLAYER_WIN_S, csFlagDef.en_SOUND_KIND.MENT);
        }
        else
        {
            m_ComSEM.PlaySound(m_SND_Name_PLAYER_WIN_F, csFlagDef.en_SOUND_KIND.MENT);
        }

        yield return null;
    }

    // 딜러 멘트 < 뱅커 승/패 >
    public void Ment_BANKER_WIN(bool bWin)
    {
        StartCoroutine(Co_Ment_BankerWin(bWin));
    }

    private IEnumerator Co_Ment_BankerWin(bool bWin)
    {
        if (bWin)
        {
            m_ComSEM.PlaySound(m_SND_Name_BANKER_WIN_S, csFlagDef.en_SOUND_KIND.MENT);
        }
        else
        {
            m_ComSEM.PlaySound(m_SND_Name_BANKER_WIN_F, csFlagDef.en_SOUND_KIND.MENT);
        }

        yield return null;
    }

    // 딜러 멘트 < 타이 승/패 >
    public void Ment_TIE_WIN(bool bWin)
    {
        StartCoroutine(Co_Ment_TieWin(bWin));
    }

    private IEnumerator Co_Ment_TieWin(bool bWin)
    {
        if (bWin)
        {
            m_ComSEM.PlaySound(m_SND_Name_TIE_WIN_S, csFlagDef.en_SOUND_KIND.MENT);
        }
        else
        {
            m_ComSEM.PlaySound(m_SND_Name_TIE_WIN_F, csFlagDef.en_SOUND_KIND.MENT);
        }

        yield return null;
    }

    // 딜러 멘트 < 축하멘트(2번째 이상 승리시) >
    public void Ment_CONGRATULATION()
    {
        StartCoroutine(Co_Ment_Congratulation());
    }

    private IEnumerator Co_Ment_Congratulation()
    {
        m_ComSEM.PlaySound(m_SND_Name_CONGRATULATION, csFlagDef.en_SOUND_KIND.MENT);

        yield return null;
    }


    public void ResetGame()
    {
        // Every slot and label is null-checked, so objects that were not found are skipped. The
        // reset clears the cards, hidden overlay, 3D camera, labels and round state, then replays
        // the bet prompt.
        if (m_p_card_1)
        {
            m_p_card_1.SendMessage("Reset");
        }

        if (m_p_card_2)
        {
            m_p_card_2.SendMessage("Reset");
        }

        if (m_p_card_3)
        {
            m_p_card_3.SendMessage("Reset");
        }


        if (m_b_card_1)
        {
            m_b_card_1.SendMessage("Reset");
        }

        if (m_b_card_2)
        {
            m_b_card_2.SendMessage("Reset");
        }

        if (m_b_card_3)
        {
            m_b_card_3.SendMessage("Reset");
        }


        if (m_h_card)
        {
            m_h_card.SendMessage("Reset");
        }

        if (m_h_card_cover)
        {
            m_h_card_cover.SendMessage("Reset");
        }


        // Any 3D reveal camera left over from the round is destroyed along with its card.
        if (m_2_Cam_3D != null)
        {
            DestroyImmediate(m_2_Cam_3D.gameObject);
        }


        if (m_ObjScore_Player)
        {
            m_ObjScore_Player.GetComponent<UILabel>().text = string.Empty;
        }

        if (m_ObjScore_Banker)
        {
            m_ObjScore_Banker.GetComponent<UILabel>().text = string.Empty;
        }


        // The stored totals are not cleared here; the next round's CalcScore calls overwrite them.
        m_ArrCardInfo.Clear();
        m_enMotionState = csFlagDef.MOTION_STATE_KIND.IDLE;
        m_bGiveingCard = false;

        m_enBatChoice_Player = csFlagDef.en_BAT_CHOICE.NONE;
        // 히든 카드 멤버 초기화
        m_bHiddenCard = false;
        m_csCard_Hidden = null;
        m_nHiddenCardOrder = 0;
        m_StrHiddenName = string.Empty;

        // Starts Co_Ment_BAT directly, so unlike Ment_BAT it does not first switch the collider
        // off.
        StartCoroutine(Co_Ment_BAT());
    }

    public void SetFinalChoice(csFlagDef.en_BAT_CHOICE choice)
    {
        // Must be set before the cards are dealt, because Co_GiveCard decides whether to hide each
        // card from this value as the card lands.
        m_enBatChoice_Player = choice;
    }

    // 카드 회수
    public void Card_Sweep()
    {
        // Sends Sweep to the six card slots without null checks; the hidden-card overlay is not
        // swept here.
        m_ComSEM.PlaySound(m_SND_Name_CARD_RECOVERY, csFlagDef.en_SOUND_KIND.EFFECT);

        m_p_card_1.SendMessage("Sweep");
        m_p_card_2.SendMessage("Sweep");
        m_p_card_3.SendMessage("Sweep");

        m_b_card_1.SendMessage("Sweep");
        m_b_card_2.SendMessage("Sweep");
        m_b_card_3.SendMessage("Sweep");
    }

    // 카드 셔플 ( 카드카 카드 정보를 순서대로 셋팅한다.)
    public void Card_Shuffle(ArrayList arr)
    {
        // arr must hold at least six card infos: entries 0 to 2 go to player cards 1 to 3 and
        // entries 3 to 5 to banker cards 1 to 3. Any later entries are ignored.
        m_ArrCardInfo.Clear();

        for (int nIdx = 0; nIdx < 6; nIdx++)
        {
            csCard.st_Card_Info stCardInfo = (csCard.st_Card_Info)arr[nIdx];
            m_ArrCardInfo.Add(stCardInfo);
            switch (nIdx)
            {
                case 0:
                    m_p_card_1.GetComponent<csCard_Player>().SetCardInfo(stCardInfo, 1);
                    break;

                case 1:
                    m_p_card_2.GetComponent<csCard_Player>().SetCardInfo(stCardInfo, 2);
                    break;

                case 2:
                    m_p_card_3.GetComponent<csCard_Player>().SetCardInfo(stCardInfo, 3);
                    break;

                case 3:
                    m_b_card_1.GetComponent<csCard_Banker>().SetCardInfo(stCardInfo, 1);
                    break;

                case 4:
                    m_b_card_2.GetComponent<csCard_Banker>().SetCardInfo(stCardInfo, 2);
                    break;

                case 5:
                    m_b_card_3.GetComponent<csCard_Banker>().SetCardInfo(stCardInfo, 3);
                    break;
            }
        }
    }

    // 미니게임 베팅 비교
    public bool IsGoodChoicePlayer(csFlagDef.en_BAT_CHOICE result, csFlagDef.en_BAT_CHOICE choice)
    {
        // A result matches the plain bet on that side and any combined bet that includes it:
        // result TIE with choice BANKER_TIE returns true, result BANKER with choice PLAYER_TIE
        // returns false, and result NONE is always false.
        bool bRes = false;

        // 결과는 플레이어가 이기는데 선택한게 플레이어?, 플레이어+타이 라면 성공
        switch (result)
        {
            case csFlagDef.en_BAT_CHOICE.PLAYER:
                if (choice == csFlagDef.en_BAT_CHOICE.PLAYER || choice == csFlagDef.en_BAT_CHOICE.PLAYER_TIE)
                {
                    bRes = true;
                }
                break;

            case csFlagDef.en_BAT_CHOICE.BANKER:
                if (choice == csFlagDef.en_BAT_CHOICE.BANKER || choice == csFlagDef.en_BAT_CHOICE.BANKER_TIE)
                {
                    bRes = true;
                }
                break;

            case csFlagDef.en_BAT_CHOICE.TIE:
                if (choice == csFlagDef.en_BAT_CHOICE.TIE || choice == csFlagDef.en_BAT_CHOICE.PLAYER_TIE || choice == csFlagDef.en_BAT_CHOICE.BANKER_TIE)
                {
                    bRes = true;
                }
                break;

            case csFlagDef.en_BAT_CHOICE.NONE:
                break;
        }

        return bRes;
    }

    // 카드 주기 시작
    public bool SelectCard(string name, int nOrder)
    {
        // A call made while a deal is still animating is refused and returns false, and no card is
        // given. name is "player" or "banker" and nOrder is 1 to 3, as GetCard expects.
        if (m_enMotionState != csFlagDef.MOTION_STATE_KIND.SELECT_CARD)
        {
            m_bGiveingCard = true;
            m_enMotionState = csFlagDef.MOTION_STATE_KIND.SELECT_CARD;

            StartCoroutine(Co_M_SelectCard(name, nOrder));

            return true;
        }
        return false;
    }

    // 승리 모션 시작
    public bool M_PlayerWin()
    {
        // Refused while the win motion is already running; it does not touch the giving-card flag.
        if (m_enMotionState != csFlagDef.MOTION_STATE_KIND.WIN)
        {
            m_enMotionState = csFlagDef.MOTION_STATE_KIND.WIN;

            StartCoroutine(Co_M_PlayerWin());

            return true;
        }
        return false;
    }

    // 기본 모션
    private IEnumerator Co_M_Standby()
    {
        // Runs for the life of the dealer; every other motion coroutine only changes
        // m_enMotionState and lets this loop take over again.
        tk2dSpriteAnimator com_anim = GetComponent<tk2dSpriteAnimator>();
        bool bMotionChange = true;
        string clip_name = "clip_ch_idle";

        com_anim.Play(clip_name);

        while (true)
        {
            // While another motion owns the animator the flag is set, so the idle clip is replayed
            // once, on the first frame the state is back to IDLE.
            if (m_enMotionState != csFlagDef.MOTION_STATE_KIND.IDLE)
            {
                bMotionChange = true;
                yield return null;
                continue;
            }

            if (bMotionChange)
            {
                bMotionChange = false;

                com_anim.Play(clip_name);
            }

            yield return null;
        }
    }

    // 카드 선택 모션
    private IEnumerator Co_M_SelectCard(string name, int nOrder)
    {
        // The dealing clip plays while Co_GiveCard, started from the clip, moves and opens the
        // card in parallel.
        tk2dSpriteAnimator com_anim = GetComponent<tk2dSpriteAnimator>();
        string clip_name = "clip_ch_dealing";
        com_anim.Play(clip_name);
        bool bCardGiven = false;

        while (true)
        {
            yield return null;

            // The card is handed out at frame 26 of the dealing clip. The second branch covers
            // frames that were skipped past 26, and bCardGiven ensures only one Co_GiveCard starts per
            // deal.
            if (com_anim.CurrentFrame == 26 && !bCardGiven)
            {
                StartCoroutine(Co_GiveCard(name, nOrder));
                bCardGiven = true;
            }
            else if (com_anim.CurrentFrame > 26 && !bCardGiven)
            {
                StartCoroutine(Co_GiveCard(name, nOrder));
                bCardGiven = true;
            }

            // Ends only when the clip has passed half its frames, is still the dealing clip and
            // has stopped. State returns to IDLE here even if Co_GiveCard is still opening the
            // card, which is why GIVEING_CARD is tracked apart from MOTION_STATE.
            if (com_anim.CurrentFrame > com_anim.CurrentClip.frames.Length / 2 && com_anim.CurrentClip.name == clip_name && !com_anim.IsPlaying(clip_name))
            {
                break;
            }
        }

        m_enMotionState = csFlagDef.MOTION_STATE_KIND.IDLE;
    }

    // 승리 모션 (내가 진행자일 경우)
    private IEnumerator Co_M_PlayerWin()
    {
        tk2dSpriteAnimator com_anim = GetComponent<tk2dSpriteAnimator>();
        string clip_name = "clip_ch_win";
        com_anim.Play(clip_name);

        while (true)
        {
            yield return null;

            // Same end test as the dealing motion, on the win clip.
            if (com_anim.CurrentFrame > com_anim.CurrentClip.frames.Length / 2 && com_anim.CurrentClip.name == clip_name && !com_anim.IsPlaying(clip_name))
            {
                break;
            }
        }

        m_enMotionState = csFlagDef.MOTION_STATE_KIND.IDLE;
    }


    /// <summary>
    /// Hidden-card state for outside code: whether a card is waiting for a manual reveal, on which
    /// side and at which order.
    /// </summary>
    public bool IsHaveHiddenCard
    {
        get
        {
            return m_bHiddenCard;
        }
    }

    public string HiddenName
    {
        get
        {
            return m_StrHiddenName;
        }
    }

    public int HiddenCardOrder
    {
        get
        {
            return m_nHiddenCardOrder;
        }
    }


    // 카드 주기
    private IEnumerator Co_GiveCard(string name, int nOrder)
    {
        // Deals one card: move it to its slot, wait until it stops, pause 0.1 s, then either park
        // it face-down or open it and wait for the opening to end.
        csCard card = GetCard(name, nOrder);

        // 카드 움직이기
        card.Move();

        m_ComSEM.PlaySound(m_SND_Name_CARD_DISTRIBUTE, csFlagDef.en_SOUND_KIND.EFFECT);

        // 카드가 다 움직일떄까지 대기
        while (card.IsMoveing)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        bool bHiddenCard = CheckHiddenCard(name, nOrder);

        if (bHiddenCard)
        {
            // The card stays closed; its data is stored so HiddenCardShow can reveal it, and the
            // giving flag is cleared at once so the deal can continue.
            m_bHiddenCard = bHiddenCard;
            m_csCard_Hidden = card;
            m_nHiddenCardOrder = nOrder;
            m_StrHiddenName = name;
            m_bGiveingCard = false;
        }
        else
        {
            // 보이는 카드일경우 실행
            bool bAutoHiddenOpenCard = CheckAutoHiddenOpenCard(name, nOrder);

            // The opponent's third card gets the automatic hidden-style reveal; every other shown
            // card opens normally.
            if (bAutoHiddenOpenCard)
            {
                card.Open_AutoHidden();
            }
            else
            {
                card.Open();
            }

            // 카드가 열리는 모션이 끝날때까지 대기
            while (card.IsOpening)
            {
                yield return null;
            }

            // Cleared only after the opening motion ends, so GIVEING_CARD stays true for the whole
            // reveal of a shown card.
            m_bGiveingCard = false;
        }
    }

    public void HiddenCardShow()
    {
        // Reveals the card parked by Co_GiveCard with the effect chosen in the option. Other
        // option values start nothing; with AUTO, CheckHiddenCard parks no card in the first
        // place.
        switch (csOption.CARD_OPEN_TYPE_ME)
        {
            case csFlagDef.en_OPT_CARD_OPEN.SLIDE:
                StartCoroutine(Co_HiddenCardShow_Slide(m_csCard_Hidden));
                break;
            case csFlagDef.en_OPT_CARD_OPEN.ANI_3D:
                StartCoroutine(Co_HiddenCardShow_3DAni(m_csCard_Hidden));
                break;
        }
    }

    private IEnumerator Co_HiddenCardShow_Slide(csCard card)
    {
        // Slide reveal: the overlay shows the hidden face, the cover opens over it, and after 0.5
        // s the real card in the slot is opened.
        csHiddenCard h_card = m_h_card.GetComponent<csHiddenCard>();
        csHiddenCard_Cover h_card_cover = m_h_card_cover.GetComponent<csHiddenCard_Cover>();

        h_card.EnableCard(card.GetCardSpriteName_Hide());
        h_card_cover.EnableCard();

        // 가리고 있는 모션이 끝날때까지 대기
        while (!h_card_cover.IsOpen)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        card.Open();

        // 카드가 열리는 모션이 끝날때까지 대기
        while (card.IsOpening)
        {
            yield return null;
        }

        // The overlay is taken down only while the card is still flagged hidden; the flag is
        // cleared either way.
        if (m_bHiddenCard)
        {
            HiddenCardHide();
        }

        m_bHiddenCard = false;
    }

    private IEnumerator Co_HiddenCardShow_3DAni(csCard card)
    {
        // 이전의 3D 연출 카메라 삭제
        if (m_2_Cam_3D != null)
        {
            // Any camera from an earlier reveal is removed first, and one frame passes before the
            // new one is made.
            DestroyImmediate(m_2_Cam_3D.gameObject);
        }

        yield return null;

        // 신규 생성
        m_2_Cam_3D = (GameObject)Instantiate(m_Obj_2_Cam_3D, Vector3.zero, Quaternion.identity);
        m_2_Cam_3D.name = "2_Cam_3D";
        m_2_Cam_3D.transform.parent = GameObject.Find("UI_ROOT").transform;
        // Parented under UI_ROOT but placed 10000 units to the left of it, away from the main UI.
        m_2_Cam_3D.transform.localPosition = new Vector3(-10000, 0, 0);
        m_2_Cam_3D.transform.localScale = new Vector3(1f, 1f, 1f);
        m_2_Cam_3D.transform.localRotation = Quaternion.Euler(0, 0, 0);

        // One frame passes after instantiation before the child Group_3DCard is looked up and
        // played.
        yield return null;

        cs3DCard cs3DCard = m_2_Cam_3D.transform.FindChild("Group_3DCard").GetComponent<cs3DCard>();

        cs3DCard.Play(card);

        while (!cs3DCard.IsOpen)
        {
            yield return null;
        }

        // Once the 3D card reports open, after 0.5 s the real card opens; the camera itself stays
        // until the next reveal or ResetGame.
        yield return new WaitForSeconds(0.5f);

        card.Open();

        // 카드가 열리는 모션이 끝날때까지 대기
        while (card.IsOpening)
        {
            yield return null;
        }

        if (m_bHiddenCard)
        {
            HiddenCardHide();
        }

        m_bHiddenCard = false;
    }

    private void HiddenCardHide()
    {
        // Switches off both parts of the slide overlay; the 3D reveal calls this as well.
        csHiddenCard h_card = m_h_card.GetComponent<csHiddenCard>();
        csHiddenCard_Cover h_card_cover = m_h_card_cover.GetComponent<csHiddenCard_Cover>();

        h_card.DisableCard();
        h_card_cover.DisableCard();
    }

    /// <summary>
    /// This decides whether a card the player bet on stays face-down for a manual reveal. An AUTO
    /// own-card open option never hides cards.
    /// </summary>
    public bool CheckHiddenCard(string name, int nOrder)
    {
        // 타이일때
        if (m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.TIE)
        {
            // For a plain TIE bet: player card 3 is hidden only when the banker's two-card total
            // is 7; banker card 2 is hidden when the player's two-card total is 8 or 9; banker
            // card 3 is always hidden.
            if (csOption.CARD_OPEN_TYPE_ME == csFlagDef.en_OPT_CARD_OPEN.AUTO)
            {
                return false;
            }

            if (name == "player")
            {
                if (nOrder == 3 && m_nScore_Banker_2th == 7)
                {
                    return true;
                }
            }
            else if (name == "banker")
            {
                if (nOrder == 2)
                {
                    if (m_nScore_Player_2th == 8 || m_nScore_Player_2th == 9)
                    {
                        return true;
                    }
                }
                else if (nOrder == 3)
                {
                    return true;
                }
            }
        }
        else if (name == "player")
        {
            // PLAYER_TIE and BANKER_TIE come here, not to the TIE branch, so they hide the bet
            // side's cards like a plain side bet.
            if (m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.PLAYER || m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.PLAYER_TIE)
            {
                if (csOption.CARD_OPEN_TYPE_ME == csFlagDef.en_OPT_CARD_OPEN.AUTO)
                {
                    return false;
                }

                // Cards 2 and 3 of the bet side stay face-down and card 1 is always shown. With
                // bet BANKER, banker card 2 returns true and player card 2 returns false.
                if (nOrder >= 2)
                {
                    return true;
                }
            }
        }

        else if (name == "banker")
        {
            if (m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.BANKER || m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.BANKER_TIE)
            {
                if (csOption.CARD_OPEN_TYPE_ME == csFlagDef.en_OPT_CARD_OPEN.AUTO)
                {
                    return false;
                }

                if (nOrder >= 2)
                {
                    return true;
                }
            }
        }

        return false;
    }

    // 상대편 세번째 카드 히든 자동 연출 여부
    private bool CheckAutoHiddenOpenCard(string name, int nOrder)
    {
        // Only cards that CheckHiddenCard did not hide reach this check. It returns true just for
        // the opponent's third card: with bet PLAYER, banker card 3 gets the auto reveal; a TIE
        // bet never gets one.
        if (csOption.CARD_OPEN_TYPE_OTHER == csFlagDef.en_OPT_CARD_OPEN.AUTO)
        {
            return false;
        }
        else if (nOrder == 3)
        {
            if (m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.PLAYER || m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.PLAYER_TIE)
            {
                if (name == "banker")
                {
                    return true;
                }
            }
            else if (m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.BANKER || m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.BANKER_TIE)
            {
                if (name == "player")
                {
                    return true;
                }
            }
        }

        return false;
    }

    private csCard GetCard(string name, int nOrder)
    {
        // Any name other than "player" or "banker" gives null.
        if (name == "player")
        {
            return GiveCardToPlayer(nOrder);
        }
        else if (name == "banker")
        {
            return GiveCardToBanker(nOrder);
        }

        return null;
    }

    private csCard GiveCardToPlayer(int nOrder)
    {
        switch (nOrder)
        {
            // Order 1 to 3 maps to the matching slot; other values are logged and give null.
            case 1:
                return m_p_card_1.GetComponent<csCard_Player>();

            case 2:
                return m_p_card_2.GetComponent<csCard_Player>();

            case 3:
                return m_p_card_3.GetComponent<csCard_Player>();

            default:
                Debug.LogError("Error Func : GiveCardToPlayer , nOrder is " + nOrder);
                return null;
        }
    }

    private csCard GiveCardToBanker(int nOrder)
    {
        switch (nOrder)
        {
            case 1:
                return m_b_card_1.GetComponent<csCard_Banker>();

            case 2:
                return m_b_card_2.GetComponent<csCard_Banker>();

            case 3:
                return m_b_card_3.GetComponent<csCard_Banker>();

            default:
                Debug.LogError("Error Func : GiveCardToBanker , nOrder is " + nOrder);
                return null;
        }
    }

    public int CardScorePlayer(int nIdx)
    {
        // An nIdx outside 1 to 3 leaves the number at 0, which scores 0.
        int nCardNumScore = 0;

        switch (nIdx)
        {
            case 1:
                nCardNumScore = m_p_card_1.GetComponent<csCard_Player>().CardNum;
                break;

            case 2:
                nCardNumScore = m_p_card_2.GetComponent<csCard_Player>().CardNum;
                break;

            case 3:
                nCardNumScore = m_p_card_3.GetComponent<csCard_Player>().CardNum;
                break;

            default:
                break;
        }

        return GetCardNumToScore(nCardNumScore);
    }

    public int CardScoreBanker(int nIdx)
    {
        int nCardNumScore = 0;

        switch (nIdx)
        {
            case 1:
                nCardNumScore = m_b_card_1.GetComponent<csCard_Banker>().CardNum;
                break;

            case 2:
                nCardNumScore = m_b_card_2.GetComponent<csCard_Banker>().CardNum;
                break;

            case 3:
                nCardNumScore = m_b_card_3.GetComponent<csCard_Banker>().CardNum;
                break;

            default:
                break;
        }

        return GetCardNumToScore(nCardNumScore);
    }

    public void CalcScorePlayer(int nIdx)
    {
        switch (nIdx)
        {
            case 1:
                // Totals are kept mod 10 after each step: cards 7, 8, 5 give (7 + 8) % 10 = 5
                // after two cards, then (5 + 5) % 10 = 0 after three. Only the two-card step
                // writes m_nScore_Player_2th.
                m_nScore_Player = GetCardNumToScore(m_p_card_1.GetComponent<csCard_Player>().CardNum);
                break;

            case 2:
                m_nScore_Player = (GetCardNumToScore(m_p_card_1.GetComponent<csCard_Player>().CardNum) + GetCardNumToScore(m_p_card_2.GetComponent<csCard_Player>().CardNum)) % 10;
                m_nScore_Player_2th = m_nScore_Player;
                break;

            case 3:
                m_nScore_Player = ((GetCardNumToScore(m_p_card_1.GetComponent<csCard_Player>().CardNum) + GetCardNumToScore(m_p_card_2.GetComponent<csCard_Player>().CardNum)) % 10 + GetCardNumToScore(m_p_card_3.GetComponent<csCard_Player>().CardNum)) % 10;
                break;

            default:
                Debug.LogError("Error Func : CalcScorePlayer , nIdx is " + nIdx);
                break;
        }

        if (m_ObjScore_Player == null)
        {
            m_ObjScore_Player = GameObject.Find("P_Score");
        }

        // The label is refreshed after every call, with the label found again by name if it was
        // lost.
        m_ObjScore_Player.GetComponent<UILabel>().text = m_nScore_Player + "";
    }

    public void CalcScoreBanker(int nIdx)
    {
        switch (nIdx)
        {
            case 1:
                // The % 10 leaves a single card's value unchanged, since GetCardNumToScore never
                // returns more than 9.
                m_nScore_Banker = GetCardNumToScore(m_b_card_1.GetComponent<csCard_Banker>().CardNum) % 10;
                break;

            case 2:
                m_nScore_Banker = (GetCardNumToScore(m_b_card_1.GetComponent<csCard_Banker>().CardNum) + GetCardNumToScore(m_b_card_2.GetComponent<csCard_Banker>().CardNum)) % 10;
                m_nScore_Banker_2th = m_nScore_Banker;
                break;

            case 3:
                m_nScore_Banker = ((GetCardNumToScore(m_b_card_1.GetComponent<csCard_Banker>().CardNum) + GetCardNumToScore(m_b_card_2.GetComponent<csCard_Banker>().CardNum)) % 10 + GetCardNumToScore(m_b_card_3.GetComponent<csCard_Banker>().CardNum)) % 10;
                break;

            default:
                Debug.LogError("Error Func : CalcScorePlayer , nIdx is " + nIdx);
                break;
        }

        if (m_ObjScore_Banker == null)
        {
            m_ObjScore_Banker = GameObject.Find("B_Score");
        }

        m_ObjScore_Banker.GetComponent<UILabel>().text = m_nScore_Banker + "";
    }

    public bool IsGetThirdCard_Player()
    {
        // Reads the running total, so CalcScorePlayer(2) must run first: the player draws on 0 to
        // 5 and stands on 6 to 9.
        switch (m_nScore_Player)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                return true;

            case 6:
            case 7:
                return false;

            case 8:
            case 9:
                return false;

            default:
                return false;
        }
    }

    // 8,9 이면 true
    public bool CheckNaturalNum()
    {
        // A two-card total of 8 or 9 on either side counts as a natural.
        if (m_nScore_Banker_2th >= 8 || m_nScore_Player_2th >= 8)
        {
            return true;
        }
        return false;
    }

    public bool IsGetThirdCard_Banker()
    {
        // When the player stood on 6 or 7, the banker draws on 0 to 5 and stands on 6 or 7; a
        // banker total of 8 or 9 falls through to false at the end.
        if (m_nScore_Player_2th == 6 || m_nScore_Player_2th == 7)
        {
            if (m_nScore_Banker <= 5)
                return true;
            else if (m_nScore_Banker == 6 || m_nScore_Banker == 7)
                return false;
        }
        else
        {
            // Otherwise the player's third card decides, using its raw CardNum rather than its
            // score, so a CardNum of 10 or more matches none of the values 2 to 8 below. This
            // expects player card 3 to be dealt already.
            int nCardNum_3th_Player = m_p_card_3.GetComponent<csCard_Player>().CardNum;
            switch (m_nScore_Banker)
            {
                case 0:
                case 1:
                case 2:
                    return true;        // 카드추가

                case 3:
                    // With a banker total of 3 the banker draws unless the player's third card is
                    // 8: a third card of 9 returns true, and 8 returns false.
                    return nCardNum_3th_Player == 8 ? false : true;

                case 4:
                    // The banker draws on 4 against a third card of 2 to 7, on 5 against 4 to 7,
                    // and on 6 against 6 or 7.
                    if (nCardNum_3th_Player == 2 || nCardNum_3th_Player == 3 || nCardNum_3th_Player == 4 || nCardNum_3th_Player == 5 || nCardNum_3th_Player == 6 || nCardNum_3th_Player == 7)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                case 5:
                    if (nCardNum_3th_Player == 4 || nCardNum_3th_Player == 5 || nCardNum_3th_Player == 6 || nCardNum_3th_Player == 7)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                case 6:
                    if (nCardNum_3th_Player == 6 || nCardNum_3th_Player == 7)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                case 7:
                    return false;

                case 8:
                case 9:                 
                    return false;       // 추가카드 불필요

                default:
                    return false;
            }
        }

        return false;
    }

    public csFlagDef.en_BAT_CHOICE GameResult()
    {
        // Compares the running totals, so both sides must be scored first; equal totals such as 6
        // against 6 give TIE.
        if (m_nScore_Player > m_nScore_Banker)
        {
            return csFlagDef.en_BAT_CHOICE.PLAYER;
        }
        else if (m_nScore_Player < m_nScore_Banker)
        {
            return csFlagDef.en_BAT_CHOICE.BANKER;
        }
        return csFlagDef.en_BAT_CHOICE.TIE;
    }

    public int GetCardNumToScore(int nNum)
    {
        // Numbers below 10 score their own value and 10 or more score 0: CardNum 7 gives 7 and
        // CardNum 12 gives 0.
        if (nNum < 10)
        {
            return nNum;
        }
        return 0;
    }
}
