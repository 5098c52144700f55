/*
 * Drives a baccarat-style dealer: it holds the three player and three banker card objects, draws
 * or receives six card infos, deals each card through a dealing animation and scores the hands.
 * SelectCard starts the dealing clip, whose coroutine launches Co_GiveCard to move and open a
 * card, or to hold it back as a hidden card that HiddenCardShow later reveals. m_enMotionState and
 * m_bGiveingCard are the shared state callers poll to know when a motion or a deal has finished.
 * Scores are sums modulo 10, and the two-card totals saved by the scoring methods feed the natural
 * check and both third-card rules. ResetGame clears cards, labels, bet and hidden-card state
 * between rounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csDealer_IMSI : MonoBehaviour {
    /// <summary>
    /// Player card objects for deal orders 1 to 3; Card_Shuffle fills them from m_ArrCardInfo
    /// indices 0 to 2, and GiveCardToPlayer maps orders to them.
    /// </summary>
    private GameObject m_p_card_1;
    private GameObject m_p_card_2;
    private GameObject m_p_card_3;

    /// <summary>
    /// Banker card objects for deal orders 1 to 3, fed from m_ArrCardInfo indices 3 to 5.
    /// </summary>
    private GameObject m_b_card_1;
    private GameObject m_b_card_2;
    private GameObject m_b_card_3;

    private GameObject m_h_card;            // 히든 카드
    /// <summary>
    /// m_h_card with this cover serves the SLIDE reveal and m_3d_h_card the ANI_3D reveal;
    /// HiddenCardHide turns the first two off.
    /// </summary>
    private GameObject m_h_card_cover;
    private GameObject m_3d_h_card;

    /// <summary>
    /// Score labels, looked up by the names P_Score and B_Score the first time a score is shown,
    /// then cached.
    /// </summary>
    private GameObject m_ObjScore_Player;
    private GameObject m_ObjScore_Banker;

    /// <summary>
    /// Current totals, 0 to 9, for as many cards as the last scoring call counted; GameResult
    /// compares these.
    /// </summary>
    private int m_nScore_Player;
    private int m_nScore_Banker;

    /// <summary>
    /// Two-card totals saved by the nIdx 2 case of the scoring methods, so CheckNaturalNum and
    /// IsGetThirdCard_Banker still see them after a third card changes the current totals.
    /// </summary>
    private int m_nScore_Player_2th;
    private int m_nScore_Banker_2th;

    /// <summary>
    /// The user's bet, set by SetFinalChoice; it decides which cards CheckHiddenCard and
    /// CheckAutoHiddenOpenCard treat specially.
    /// </summary>
    private csFlagDef.en_BAT_CHOICE m_enBatChoice_Player;

    /// <summary>
    /// Six card infos in deal order: indices 0 to 2 are player cards 1 to 3 and indices 3 to 5
    /// banker cards 1 to 3; the IMSI scoring methods and the banker third-card rule index into it
    /// directly.
    /// </summary>
    private ArrayList m_ArrCardInfo = new ArrayList();

    /// <summary>
    /// True from SelectCard until Co_GiveCard has landed the card and either opened it or recorded
    /// it as hidden.
    /// </summary>
    private bool m_bGiveingCard;

    /// <summary>
    /// Which character motion is running; SelectCard and M_PlayerWin refuse to restart their own
    /// motion while it is set, and their coroutines return it to IDLE when the clip ends.
    /// </summary>
    private csFlagDef.MOTION_STATE_KIND m_enMotionState = csFlagDef.MOTION_STATE_KIND.IDLE;

    private AssetBundle m_ab_dealer;

    /// <summary>
    /// Hidden-card record filled by Co_GiveCard and read by HiddenCardShow and the public
    /// properties; ResetGame clears all of it, and the reveal coroutines clear the flag.
    /// </summary>
    private bool m_bHiddenCard = false;
    private csCard m_csCard_Hidden = null;
    private int m_nHiddenCardOrder = 0;
    private string m_StrHiddenName = string.Empty;

    public csFlagDef.MOTION_STATE_KIND MOTION_STATE                { get { return m_enMotionState; } }
    public bool GIVEING_CARD                                    { get { return m_bGiveingCard; } }

    //-----------------------------------------------------------------------
    //  AsssetBundle 메모리 언로드.
    //-----------------------------------------------------------------------
    private void UnLoadAssetBundle()
    {
        // Unload(true) also destroys the objects loaded from the bundle, and nulling the field
        // makes a second call do nothing.
        System.GC.Collect();
        if( m_ab_dealer ) { m_ab_dealer.Unload( true ); m_ab_dealer = null; }
    }

    //-----------------------------------------------------------------------
    //  OnDestroy : 
    //-----------------------------------------------------------------------
    private void OnDestroy()
    {
        // Unloads only if this component is enabled at destroy time; a disabled dealer keeps its
        // bundle loaded.
        if( enabled ) {
            UnLoadAssetBundle();
            Debug.Log( "UnLoadAssetBundle - csDealer" );
        }
    }

    // Use this for initialization
    private void Start()
    {
    }

    //-----------------------------------------------------------------------
    // ResetGame
    //-----------------------------------------------------------------------
    public void ResetGame()
    {
        // Each card object gets a Reset message only when assigned, so a reset before the objects
        // are set up skips them.
        if( m_p_card_1 )                m_p_card_1.SendMessage( "Reset" );
        if( m_p_card_2 )                m_p_card_2.SendMessage( "Reset" );
        if( m_p_card_3 )                m_p_card_3.SendMessage( "Reset" );

        if( m_b_card_1 )                m_b_card_1.SendMessage( "Reset" );
        if( m_b_card_2 )                m_b_card_2.SendMessage( "Reset" );
        if( m_b_card_3 )                m_b_card_3.SendMessage( "Reset" );

        if( m_h_card )                  m_h_card.SendMessage( "Reset" );
        if( m_h_card_cover )            m_h_card_cover.SendMessage( "Reset" );
        if( m_3d_h_card )               m_3d_h_card.SendMessage( "Reset" );

        if( m_ObjScore_Player )         m_ObjScore_Player.GetComponent<UILabel>().text = string.Empty;
        if( m_ObjScore_Banker )         m_ObjScore_Banker.GetComponent<UILabel>().text = string.Empty;

        // With the deal list cleared, the IMSI scoring and the banker third-card rule must not run
        // until six cards are loaded again.
        m_ArrCardInfo.Clear();

        m_enMotionState   = csFlagDef.MOTION_STATE_KIND.IDLE;

        m_bGiveingCard    = false;

        // NONE makes CheckHiddenCard and CheckAutoHiddenOpenCard return false until SetFinalChoice
        // is called.
        m_enBatChoice_Player = csFlagDef.en_BAT_CHOICE.NONE;

        m_bHiddenCard   = false;
        m_csCard_Hidden = null;
        m_nHiddenCardOrder = 0;
        m_StrHiddenName = string.Empty;
    }

    //-----------------------------------------------------------------------
    // SetFinalChoice : 
    //-----------------------------------------------------------------------
    public void SetFinalChoice( csFlagDef.en_BAT_CHOICE choice )
    {
        m_enBatChoice_Player = choice;
    }

    //-----------------------------------------------------------------------
    // Card_Sweep : 
    //-----------------------------------------------------------------------
    public void Card_Sweep()
    {
        // Unlike ResetGame there are no existence checks here, so all six card objects must be
        // assigned.
        m_p_card_1.SendMessage( "Sweep" );
        m_p_card_2.SendMessage( "Sweep" );
        m_p_card_3.SendMessage( "Sweep" );

        m_b_card_1.SendMessage( "Sweep" );
        m_b_card_2.SendMessage( "Sweep" );
        m_b_card_3.SendMessage( "Sweep" );
    }

    //-----------------------------------------------------------------------
    // Card_Shuffle : Random Card 뽑기
    //-----------------------------------------------------------------------
    public void Card_Shuffle()
    {
        m_ArrCardInfo.Clear();

        for( int i = 0 ; i < 6; ++i )
        {
            // Random.Range with ints excludes the maximum, so numbers run 1 to 13 and shapes are
            // enum values 1 to 4.
            var cardinfo = new csCard.st_Card_Info( Random.Range( 1, 14 ), (csFlagDef.en_CARD_SHAPE) Random.Range( 1, 5 ) );
            
            // Redraws while Contains finds an equal entry, so the six infos differ under that
            // comparison.
            while( m_ArrCardInfo.Contains( cardinfo ) )
                cardinfo = new csCard.st_Card_Info( Random.Range( 1, 14 ), (csFlagDef.en_CARD_SHAPE) Random.Range( 1, 5 ) );

            m_ArrCardInfo.Add( cardinfo );

            // Index i fixes the seat: 0 to 2 go to player cards with orders 1 to 3, 3 to 5 to
            // banker cards with orders 1 to 3, the layout the scoring code reads.
            switch( i )
            {
                case 0 : m_p_card_1.GetComponent<csCard_Player>().SetCardInfo( cardinfo, 1 ); break;
                case 1 : m_p_card_2.GetComponent<csCard_Player>().SetCardInfo( cardinfo, 2 ); break;
                case 2 : m_p_card_3.GetComponent<csCard_Player>().SetCardInfo( cardinfo, 3 ); break;

                case 3 : m_b_card_1.GetComponent<csCard_Banker>().SetCardInfo( cardinfo, 1 ); break;
                case 4 : m_b_card_2.GetComponent<csCard_Banker>().SetCardInfo( cardinfo, 2 ); break;
                case 5 : m_b_card_3.GetComponent<csCard_Banker>().SetCardInfo( cardinfo, 3 ); break;
            }
        }
    }

    //-----------------------------------------------------------------------
    // IMSI_Card_Shuffle : 임시테스트용 힉인
    //                     6장의 카드정보를 인자로 받는다.
    //-----------------------------------------------------------------------
    public void IMSI_Card_Shuffle( ArrayList ArrCardInfo )
    {
        m_ArrCardInfo.Clear();

        // Copies the caller's entries without touching the card objects; the count is not checked,
        // but the IMSI scoring reads indices 0 to 5, so six entries are expected.
        for( int i = 0; i < ArrCardInfo.Count; ++i )
        {
            m_ArrCardInfo.Add( ArrCardInfo[i] );
        }
    }

    //-----------------------------------------------------------------------
    // IsGoodChoicePlayer : 플레이어의 최종 결과와 유저의 선택이 맞는지 판단.
    //-----------------------------------------------------------------------
    public bool IsGoodChoicePlayer( csFlagDef.en_BAT_CHOICE result, csFlagDef.en_BAT_CHOICE choice )
    {
        // A plain PLAYER or BANKER bet never wins on a tie. A tie pays a bare TIE choice and the
        // two combined choices.
        bool bGoodChoice = false;

        switch( result )
        {
            case csFlagDef.en_BAT_CHOICE.PLAYER :
                if( result == csFlagDef.en_BAT_CHOICE.PLAYER &&
                    ( choice == csFlagDef.en_BAT_CHOICE.PLAYER || choice == csFlagDef.en_BAT_CHOICE.PLAYER_TIE ) )
                    bGoodChoice = true;
                break;

            case csFlagDef.en_BAT_CHOICE.BANKER :
                if( result == csFlagDef.en_BAT_CHOICE.BANKER &&
                    ( choice == csFlagDef.en_BAT_CHOICE.BANKER || choice == csFlagDef.en_BAT_CHOICE.BANKER_TIE ) )
                    bGoodChoice = true;
                break;

            case csFlagDef.en_BAT_CHOICE.TIE :
                if( result == csFlagDef.en_BAT_CHOICE.TIE &&
                    ( choice == csFlagDef.en_BAT_CHOICE.TIE || choice == csFlagDef.en_BAT_CHOICE.PLAYER_TIE || choice == csFlagDef.en_BAT_CHOICE.BANKER_TIE ) )
                    bGoodChoice = true;
                break;

            // NONE, and any result value without a case here, returns false.
            case csFlagDef.en_BAT_CHOICE.NONE :
                break;
        }

        return bGoodChoice;
    }

    //-----------------------------------------------------------------------
    // SelectCard : 
    //-----------------------------------------------------------------------
    public bool SelectCard( string name, int nOrder )
    {
        // Refuses while a deal motion is still running and returns false, so the caller has to try
        // again later.
        if( m_enMotionState == csFlagDef.MOTION_STATE_KIND.SELECT_CARD ) return false;

        // Raised before the coroutine starts, so a caller polling GIVEING_CARD sees the deal as
        // pending at once.
        m_bGiveingCard = true;

        m_enMotionState = csFlagDef.MOTION_STATE_KIND.SELECT_CARD;
        StartCoroutine( Co_M_SelectCard( name, nOrder ) );

        return true;
    }

    //-----------------------------------------------------------------------
    // M_PlayerWin  : 
    //-----------------------------------------------------------------------
    public bool M_PlayerWin()
    {
        // Same guard as SelectCard, against a second win motion; returns false if one is already
        // playing.
        if( m_enMotionState == csFlagDef.MOTION_STATE_KIND.WIN ) return false;

        m_enMotionState = csFlagDef.MOTION_STATE_KIND.WIN;
        StartCoroutine( Co_M_PlayerWin() );
        
        return true;
    }

    //-----------------------------------------------------------------------
    // Co_M_Standby : 
    //-----------------------------------------------------------------------
    IEnumerator Co_M_Standby()
    {
        tk2dSpriteAnimator com_anim = GetComponent<tk2dSpriteAnimator>();

        // bMotionChange marks that another motion took over, so the idle clip is replayed once
        // when the state comes back to IDLE rather than every frame.
        bool bMotionChange = true;
        string clip_name = "clip_ch_idle";

        com_anim.Play( clip_name );

        while( true ) {

            if( m_enMotionState != csFlagDef.MOTION_STATE_KIND.IDLE ) { bMotionChange = true; yield return 0; continue; }

            if( bMotionChange ) {
                bMotionChange = false;

                com_anim.Play( clip_name );
            }

            yield return 0;
        }
    }

    IEnumerator Co_M_SelectCard( string name, int nOrder )
    {
        tk2dSpriteAnimator com_anim = GetComponent<tk2dSpriteAnimator>();

        string clip_name = "clip_ch_dealing";

        com_anim.Play( clip_name );

        bool bCardGiven = false;

        while( true ) {

            // Yields before each check, so the first inspection of the animator happens a frame
            // after Play.
            yield return 0;

            // The card is launched at frame 16 of the dealing clip, and bCardGiven keeps it to one
            // launch even if the frame is seen on several updates.
            if( com_anim.CurrentFrame == 16 && !bCardGiven ) {
                // The card coroutine runs on its own, so this motion can return to IDLE before the
                // card has opened; GIVEING_CARD tracks the card separately.
                StartCoroutine( Co_GiveCard( name, nOrder ) );
                bCardGiven = true;
            }

            // The clip counts as finished once it has stopped on the dealing clip past its halfway
            // frame; for a 30-frame clip that means CurrentFrame above 15 with IsPlaying false. A
            // dealing clip with fewer than 17 frames would end without launching the card.
            if( com_anim.CurrentFrame > com_anim.CurrentClip.frames.Length / 2 &&
                com_anim.CurrentClip.name == clip_name &&
                !com_anim.IsPlaying( clip_name ) ) {
                    break;
            }
        }

        m_enMotionState = csFlagDef.MOTION_STATE_KIND.IDLE;
    }


    /// <summary>
    /// 플레이어 승리시 캐릭터 애니메이션입니다.
    /// </summary>
    IEnumerator Co_M_PlayerWin()
    {
        tk2dSpriteAnimator com_anim = GetComponent<tk2dSpriteAnimator>();
        string clip_name = "clip_ch_win";
        com_anim.Play( clip_name );

        while( true ) {
            yield return null;

            // Same end test as the dealing motion, applied to the win clip.
            if( com_anim.CurrentFrame > com_anim.CurrentClip.frames.Length / 2 &&
                com_anim.CurrentClip.name == clip_name &&
                !com_anim.IsPlaying( clip_name ) ) {
                    break;
            }
        }

        m_enMotionState = csFlagDef.MOTION_STATE_KIND.IDLE;
    }

    // 히든 카드 정보
    public bool IsHaveHiddenCard                { get { return m_bHiddenCard; } }
    /// <summary>
    /// Side and deal order of the held-back card, meaningful while IsHaveHiddenCard is true.
    /// </summary>
    public string HiddenName                    { get { return m_StrHiddenName; } }
    public int HiddenCardOrder                  { get { return m_nHiddenCardOrder; } }

    //-----------------------------------------------------------------------
    // GiveCardToPlaye : 딜러가 카드를 뽑는 부분.
    //-----------------------------------------------------------------------
    IEnumerator Co_GiveCard( string name, int nOrder )
    {
        // GetCard gives null for a name other than player or banker or an order outside 1 to 3,
        // and Move needs a card, so callers must pass those values.
        var card = GetCard( name, nOrder );

        // Waits for the card to finish moving, then another 0.1 seconds, before deciding how to
        // show it.
        card.Move();
        while( card.IsMoveing ) { yield return 0; }

        yield return new WaitForSeconds(0.1f);

        bool bHiddenCard = CheckHiddenCard( name, nOrder );

        // 히든카드 이면
        if( bHiddenCard ) {
            // A hidden card stays unopened; only the record is kept, and the deal is marked
            // finished so the round can go on until HiddenCardShow reveals it.
            m_bHiddenCard       =   true;
            m_csCard_Hidden     =   card;
            m_nHiddenCardOrder  =   nOrder;
            m_StrHiddenName     =   name;

            m_bGiveingCard = false;
        }
        else {
            // Not hidden: the third card of the side the user did not bet on may use the
            // auto-hidden open instead of the plain open.
            bool bAutoHiddenOpen = CheckAutoHiddenOpenCard( name, nOrder );
            if( bAutoHiddenOpen ) {
                card.Open_AutoHidden();
			}
			else {
                card.Open();
			}

            // m_bGiveingCard drops only after the open animation ends.
            while( card.IsOpening ) { yield return 0; }

            m_bGiveingCard = false;
        }
    }

    //-----------------------------------------------------------------------
    // HiddenCardShow : 히든 카드 까기
    //-----------------------------------------------------------------------
    public void HiddenCardShow()
    {
        // Picks the reveal style from the user's own open option; any other value starts nothing,
        // which matches CheckHiddenCard never holding a card back under AUTO. A hidden card must
        // have been recorded first.
        switch( csOption.CARD_OPEN_TYPE_ME ) {
            case csFlagDef.en_OPT_CARD_OPEN.SLIDE                           :
                StartCoroutine( Co_HiddenCardShow_Slide( m_csCard_Hidden ) );
                break;

            case csFlagDef.en_OPT_CARD_OPEN.ANI_3D                          :
                StartCoroutine( Co_HiddenCardShow_3DAni( m_csCard_Hidden ) );
                break;
        }
    }

    IEnumerator Co_HiddenCardShow_Slide( csCard card )
    {
        var cs_h_card       =   m_h_card.GetComponent<csHiddenCard>();
        var cs_h_card_cover =   m_h_card_cover.GetComponent<csHiddenCard_Cover>();
 
        // Shows the overlay card with the hidden card's sprite and its cover, then waits until the
        // cover reports IsOpen.
        cs_h_card.EnableCard( card.GetCardSpriteName_Hide() );
        cs_h_card_cover.EnableCard();

        while( !cs_h_card_cover.IsOpen ) { yield return 0; }

        // After a 0.5 second pause the real card opens underneath.
        yield return new WaitForSeconds(0.5f);

        card.Open();            // 까면서 히든카드 끈다.
        while( card.IsOpening ) { yield return 0;           }

        // The overlay is turned off only while m_bHiddenCard is still set; a ResetGame during the
        // waits clears it and skips this step.
        if( m_bHiddenCard ) {
            HiddenCardHide();
        }

        m_bHiddenCard = false;
    }

    IEnumerator Co_HiddenCardShow_3DAni( csCard card )
    {
        cs3DCard cs3DCard = m_3d_h_card.GetComponent<cs3DCard>();

        // Same sequence as the slide reveal, but the 3D card plays the reveal and its IsOpen is
        // awaited instead.
        cs3DCard.Play( card );

        while( !cs3DCard.IsOpen ) { yield return 0; }

        yield return new WaitForSeconds(0.5f);

        card.Open();            // 까면서 히든카드 끈다.
        while( card.IsOpening ) { yield return 0;           }

        if( m_bHiddenCard ) {
            HiddenCardHide();
        }

        m_bHiddenCard = false;
    }

    //-----------------------------------------------------------------------
    // HiddenCardHide : 히든 카드 끝. (과정없이 배경으로 끄만 넘어시키기)
    //-----------------------------------------------------------------------
    void HiddenCardHide()
    {
        var cs_h_card       =   m_h_card.GetComponent<csHiddenCard>();
        var cs_h_card_cover =   m_h_card_cover.GetComponent<csHiddenCard_Cover>();

        cs_h_card.DisableCard();
        cs_h_card_cover.DisableCard();
    }

    //-----------------------------------------------------------------------
    // CheckHiddenCard : 히든 카드인가 체크
    //-----------------------------------------------------------------------
    public bool CheckHiddenCard( string name, int nOrder )
    {
        // With a TIE bet, player card 3 and banker cards 2 and 3 are held back. Example:
        // ("banker", 2) returns true, ("player", 2) returns false.
        if( m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.TIE ) {
            // With the AUTO open option nothing is held back, whatever the bet.
            if( csOption.CARD_OPEN_TYPE_ME == csFlagDef.en_OPT_CARD_OPEN.AUTO ) return false;

            if( name == "player" ) {
                if( nOrder == 3 ) {
                    return true;
                }
            }
            else if( name == "banker" ) {
                if( nOrder >= 2 ) {
                    return true;
                }
            }
        }
        else if( name == "player" ) {
            // With PLAYER or PLAYER_TIE, player cards 2 and 3 are held back; banker cards fall to
            // the next branch, which needs a banker bet, and so return false.
            if( m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.PLAYER || m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.PLAYER_TIE ) {
                if( csOption.CARD_OPEN_TYPE_ME == csFlagDef.en_OPT_CARD_OPEN.AUTO ) return false;

                if( nOrder >= 2 )
                    return true;
            }
        }
        else if( name == "banker" ) {
            // Mirror case for BANKER or BANKER_TIE: banker cards 2 and 3 are held back.
            if( m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.BANKER || m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.BANKER_TIE ) {
                if( csOption.CARD_OPEN_TYPE_ME == csFlagDef.en_OPT_CARD_OPEN.AUTO ) return false;
                
                if( nOrder >= 2 )
                    return true;
            }
        }

        return false;
    }

    //-----------------------------------------------------------------------
    // CheckAutoHiddenOpenCard : 
    //-----------------------------------------------------------------------
    bool CheckAutoHiddenOpenCard( string name, int nOrder )
    {
        // Reads the option for the other side's cards, unlike CheckHiddenCard; when it is AUTO
        // every card opens normally.
        if( csOption.CARD_OPEN_TYPE_OTHER == csFlagDef.en_OPT_CARD_OPEN.AUTO ) return false;

        // Only a third card qualifies, and only on the side the user did not bet on: with a PLAYER
        // bet, ("banker", 3) returns true and ("player", 3) false. TIE and NONE bets never
        // qualify.
        if( nOrder == 3 ) {
            if( m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.PLAYER || m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.PLAYER_TIE ) {
                if( name == "banker" )
                    return true;
            }
            else if( m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.BANKER || m_enBatChoice_Player == csFlagDef.en_BAT_CHOICE.BANKER_TIE ) {
                if( name == "player" )
                    return true;
            }
        }

        return false;
    }

    //-----------------------------------------------------------------------
    // GetCard : 
    //-----------------------------------------------------------------------
    csCard GetCard( string name, int nOrder )
    {
        if( name == "player" )
            return GiveCardToPlayer( nOrder );
        else if( name == "banker" )
            return GiveCardToBanker( nOrder );
        // Any other name gives null.
        return null;
    }

    //-----------------------------------------------------------------------
    // GiveCardToPlayer : 해당 플레이어 객체의 카드 뒤짚어주기
    //-----------------------------------------------------------------------
    csCard GiveCardToPlayer( int nOrder )
    {
        switch( nOrder )
        {
            case 1 : return m_p_card_1.GetComponent<csCard_Player>();
            case 2 : return m_p_card_2.GetComponent<csCard_Player>();
            case 3 : return m_p_card_3.GetComponent<csCard_Player>();
        }

        // Orders outside 1 to 3 are logged and give null.
        Debug.LogError( "Error Func : GiveCardToPlayer , nOrder is " + nOrder );
        return null;
    }

    //-----------------------------------------------------------------------
    // GiveCardToBanker : 해당 뱅커 객체의 카드 뒤짚어주기.
    //-----------------------------------------------------------------------
    csCard GiveCardToBanker( int nOrder )
    {
        switch( nOrder )
        {
            case 1 : return m_b_card_1.GetComponent<csCard_Banker>();
            case 2 : return m_b_card_2.GetComponent<csCard_Banker>();
            case 3 : return m_b_card_3.GetComponent<csCard_Banker>();
        }

        Debug.LogError( "Error Func : GiveCardToBanker , nOrder is " + nOrder );
        return null;
    }

    //-----------------------------------------------------------------------
    // CalcScorePlayer : 현재 완성된 카드의 점수를 구함.
    // Player
    //-----------------------------------------------------------------------
    public void CalcScorePlayer( int nIdx )
    {
        
        // nIdx is how many player cards to count. Points are summed modulo 10 after
        // GetCardNumToScore; for cards 7 and 8 the two-card total is 15 % 10 = 5, and a third card
        // 9 gives (5 + 9) % 10 = 4.
        switch( nIdx )
        {
            case 1 :
                {
                    m_nScore_Player  = GetCardNumToScore( m_p_card_1.GetComponent<csCard_Player>().CardNum );
                }
                break;

            case 2 :
                {
                    m_nScore_Player  = ( GetCardNumToScore( m_p_card_1.GetComponent<csCard_Player>().CardNum ) + GetCardNumToScore( m_p_card_2.GetComponent<csCard_Player>().CardNum ) ) % 10;
                    // The two-card total is kept for CheckNaturalNum and IsGetThirdCard_Banker,
                    // which need it after a third card changes m_nScore_Player.
                    m_nScore_Player_2th = m_nScore_Player;
                }
                break;

            case 3 :
                {
                    m_nScore_Player  = ( ( GetCardNumToScore( m_p_card_1.GetComponent<csCard_Player>().CardNum ) + GetCardNumToScore( m_p_card_2.GetComponent<csCard_Player>().CardNum ) ) % 10 + GetCardNumToScore( m_p_card_3.GetComponent<csCard_Player>().CardNum ) ) % 10;
                }
                break;
            default :
                // An unknown nIdx leaves the score as it was but still writes it to the label.
                Debug.LogError( "Error Func : CalcScorePlayer , nIdx is " + nIdx );
                break;
        }

        if( !m_ObjScore_Player ) m_ObjScore_Player = GameObject.Find("P_Score");

        m_ObjScore_Player.GetComponent<UILabel>().text = m_nScore_Player.ToString();
    }

    public void IMSI_CalcScorePlayer( int nIdx )
    {
        // Same scoring as CalcScorePlayer, read from m_ArrCardInfo indices 0 to 2, so it works on
        // data loaded by IMSI_Card_Shuffle without any card objects.
        switch( nIdx ) {
            case 1 :
                var cardinfo = (csCard.st_Card_Info)m_ArrCardInfo[0];
                m_nScore_Player = GetCardNumToScore( cardinfo.m_nNum );
                break;

            case 2 :
                m_nScore_Player  = ( GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[0]).m_nNum ) + GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[1]).m_nNum ) ) % 10;
                m_nScore_Player_2th = m_nScore_Player;
                break;

            case 3 :
                m_nScore_Player  = ( ( GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[0]).m_nNum ) + GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[1]).m_nNum ) ) % 10 + GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[2]).m_nNum ) ) % 10;
                break;

            default :
                Debug.LogError( "Error Func : CalcScorePlayer , nIdx is " + nIdx );
                break;
        }

        // The label is written only if found, so this path also runs in a scene without P_Score.
        if( !m_ObjScore_Player ) m_ObjScore_Player = GameObject.Find("P_Score");
        if( m_ObjScore_Player )  m_ObjScore_Player.GetComponent<UILabel>().text = m_nScore_Player.ToString();
    }

    public void IMSI_CalcScoreBanker( int nIdx )
    {
        // Banker version, reading indices 3 to 5; the nIdx 2 case saves the banker's two-card
        // total.
        switch( nIdx )
        {
            case 1 :
                m_nScore_Banker  = GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[3]).m_nNum ) % 10;
                break;

            case 2 :
                m_nScore_Banker  = ( GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[3]).m_nNum ) + GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[4]).m_nNum ) ) % 10;
                m_nScore_Banker_2th = m_nScore_Banker;
                break;

            case 3 :
                m_nScore_Banker  = ( ( GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[3]).m_nNum ) + GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[4]).m_nNum ) ) % 10 + GetCardNumToScore( ((csCard.st_Card_Info)m_ArrCardInfo[5]).m_nNum ) ) % 10;
                break;
            default :
                Debug.LogError( "Error Func : CalcScorePlayer , nIdx is " + nIdx );
                break;
        }

        if( !m_ObjScore_Banker ) m_ObjScore_Banker = GameObject.Find("B_Score");
        if( m_ObjScore_Banker )  m_ObjScore_Banker.GetComponent<UILabel>().text = m_nScore_Banker.ToString();
    }

    public void CalcScoreBanker( int nIdx )
    {
        // Banker counterpart of CalcScorePlayer, reading banker card objects 1 to 3.
        switch( nIdx )
        {
            case 1 :
                m_nScore_Banker  = GetCardNumToScore( m_b_card_1.GetComponent<csCard_Banker>().CardNum ) % 10;
                break;

            case 2 :
                m_nScore_Banker  = ( GetCardNumToScore( m_b_card_1.GetComponent<csCard_Banker>().CardNum ) + GetCardNumToScore( m_b_card_2.GetComponent<csCard_Banker>().CardNum ) ) % 10;
                m_nScore_Banker_2th = m_nScore_Banker;
                break;

            case 3 :
                m_nScore_Banker  = ( ( GetCardNumToScore( m_b_card_1.GetComponent<csCard_Banker>().CardNum ) + GetCardNumToScore( m_b_card_2.GetComponent<csCard_Banker>().CardNum ) ) % 10 + GetCardNumToScore( m_b_card_3.GetComponent<csCard_Banker>().CardNum ) ) % 10;
                break;
            default :
                Debug.LogError( "Error Func : CalcScorePlayer , nIdx is " + nIdx );
                break;
        }

        if( !m_ObjScore_Banker ) m_ObjScore_Banker = GameObject.Find("B_Score");
        m_ObjScore_Banker.GetComponent<UILabel>().text = m_nScore_Banker.ToString();
    }

    //-----------------------------------------------------------------------
    // IsGetThirdCard : 3번째 카드를 뽑을지 판단.
    // Player
    //-----------------------------------------------------------------------
    public bool IsGetThirdCard_Player()
    {
        // Call after the two-card score: totals 0 to 5 draw and 6 to 9 stand, so 5 draws and 6
        // stands.
        switch( m_nScore_Player )
        {
            case 0 : case 1 : case 2 : case 3 : case 4 : case 5  : return true;    // 3번째 카드를 뽑는다.
            case 6 : case 7 : return false;
            case 8 : case 9 : return false;
        }

        return false;
    }

    public bool CheckNaturalNum()
    {
        // A two-card total of 8 or 9 on either side ends the deal with no third cards. These
        // fields come from the nIdx 2 scoring, so it must have run this round.
        if( m_nScore_Banker_2th >= 8 || m_nScore_Player_2th >= 8 ) { return true; }
        return false;
    }

    //-----------------------------------------------------------------------
    // IsGetThirdCard : 3번째 카드를 뽑을지 판단.
    // Bank
    //-----------------------------------------------------------------------
    public bool IsGetThirdCard_Banker()
    {
        // When the player stood on 6 or 7, the banker draws on 0 to 5 and stands on 6 or 7 without
        // looking at any player third card.
        if( m_nScore_Player_2th == 6 || m_nScore_Player_2th == 7 ) {
            if(      m_nScore_Banker <= 5            ) return true;
            else if( m_nScore_Banker == 6 || m_nScore_Banker == 7 ) return false;
        }

        // Otherwise the rule depends on the player's third card at index 2, taken as its raw
        // number rather than its score.
        int card_num = ((csCard.st_Card_Info) m_ArrCardInfo[2]).m_nNum;

        // m_nScore_Banker must still be the two-card total here. Example: banker 4 draws when the
        // player's third card is 2 to 7, so a 6 draws and a 9 stands; banker 3 draws on anything
        // but 8.
        switch( m_nScore_Banker )
        {
            case 0 : case 1 : case 2                                                   : return true;
            case 3 : return (card_num != 8) ? true : false;
            case 4 : if( card_num == 2 || card_num == 3 || card_num == 4 || card_num == 5 || card_num == 6 || card_num == 7 ) return true; return false;
            case 5 : if( card_num == 4 || card_num == 5 || card_num == 6 || card_num == 7 ) return true; return false;
            case 6 : if( card_num == 6 || card_num == 7 ) return true; return false;
            case 7 :                                                                                      return false;
            case 8 : case 9 :                                                                             return false;
        }

        return false;
    }
    /// <summary>
    /// Same rule as IsGetThirdCard_Banker, reading the same fields; CalcCardResult calls the other
    /// one.
    /// </summary>
    public bool IMSI_IsGetThirdCard_Banker()
    {
        if( m_nScore_Player_2th == 6 || m_nScore_Player_2th == 7 ) {
            if(      m_nScore_Banker <= 5            ) return true;
            else if( m_nScore_Banker == 6 || m_nScore_Banker == 7 ) return false;
        }

        // The tableau uses the player's third card, index 2 of m_ArrCardInfo.
        int card_num = ((csCard.st_Card_Info) m_ArrCardInfo[2]).m_nNum;

        switch( m_nScore_Banker )
        {
            case 0 : case 1 : case 2                                                   : return true;
            case 3 : return (card_num != 8) ? true : false;
            case 4 : if( card_num == 2 || card_num == 3 || card_num == 4 || card_num == 5 || card_num == 6 || card_num == 7 ) return true; return false;
            case 5 : if( card_num == 4 || card_num == 5 || card_num == 6 || card_num == 7 ) return true; return false;
            case 6 : if( card_num == 6 || card_num == 7 ) return true; return false;
            case 7 :                                                                                      return false;
            case 8 : case 9 :                                                                             return false;
        }

        return false;
    }
    //-----------------------------------------------------------------------
    // GameResult : 최종 비교후 승자를 판단한다.
    //-----------------------------------------------------------------------
    public csFlagDef.en_BAT_CHOICE GameResult()
    {
        // Compares whatever totals the last scoring calls left; equal totals such as 4 and 4 give
        // TIE, and NONE is never returned.
        if( m_nScore_Player > m_nScore_Banker )     return csFlagDef.en_BAT_CHOICE.PLAYER;
        if( m_nScore_Player < m_nScore_Banker )     return csFlagDef.en_BAT_CHOICE.BANKER;

        return csFlagDef.en_BAT_CHOICE.TIE;
    }

    //-----------------------------------------------------------------------
    // GetCardNumToScore : 카드의 숫자를 최종결과에 사용하는 점수로 계산한다.
    //-----------------------------------------------------------------------
    public int GetCardNumToScore( int nNum )
    {
        // Numbers above 9 score 0 and 1 to 9 keep their value, so 12 scores 0 and 7 scores 7.
        return ( nNum > 9 ) ? 0 : nNum;
    }
}
