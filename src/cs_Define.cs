/*
 * Holds shared constants, enums and lookup helpers. These cover app and server settings, popup and
 * tab kinds for each scene, card and bet enums, sound folders, and the mapping from dealer or
 * gallery indices to sprite, sound and bundle names. The bet helpers convert between the enum and
 * the short codes found in result records. The dealer helpers map 1-based indices to
 * letter-suffixed names and return an empty string for any index they do not handle.
 */
using UnityEngine;

public static class csCurrentBundleVersion
{
	public readonly static string version = "1.0";
}

public class csFlagDef
{
	public static readonly string m_StrAppID = "G001";//G001:CasinoBaccarat, G002:CasinoPoker, G003: CasinoBlackJack, G004:CasinoRoulette, G005:CasinoSlot
	public static readonly string m_StrMD5Key1 = "YOUR_MD5_KEY";
	/// <summary>
	/// Unlike the readonly first key, this one is writable and starts empty, as does the
	/// reservation ID below.
	/// </summary>
	public static string m_StrMD5Key2 = string.Empty;
	public static readonly string UNITYAD_ID = "YOUR_UNITYADS_GAME_ID";
	public static string m_StrReservationID = string.Empty; 

	/// <summary>
	/// These two base addresses are preset but writable, while the server roots that follow start
	/// empty.
	/// </summary>
	public static string PRIDERIA_URL = "http://manager.example/urlmgr.php";
	public static string ROOT_URL = "http://root.example/casinoBeauty/";
	public static string CENTER_SERV_ROOT_URL = string.Empty;
	public static string CENTER_SERV_ROOT_URL_EXTENSION = string.Empty;
    public static string FRI_INVITE_URL = string.Empty; // 친구초대 URL
	public static string GCM_SERV_ROOT_URL = string.Empty;

    /// <summary>
    /// NONE is zero, so it is the default value and also the result for unknown codes and for
    /// history indices past the end. csHistoryData stores these as ints, so reordering the members
    /// changes what stored values mean.
    /// </summary>
    public enum en_BAT_CHOICE { NONE, PLAYER, BANKER, TIE,PLAYER_TIE, BANKER_TIE };

    /// <summary>
    /// Values start at 1, and the values 1 to 4 match the four cases handled by GetName_SND_MENT.
    /// </summary>
    public enum en_OPT_DEALER_MENT { TYPE1 = 1, TYPE2 = 2, TYPE3= 3 , TYPE4 = 4};
	
    public enum enLOGIN_TYPE { NORMAL, OTHER_LOGIN, FIRST_ACCOUNT }; // 서버접속시 계정타입 NORMAL :기기1대 계정풀에서 하나 발급, OTHER_LOGIN : 기기1대에 다수의 계정이 연결가능, FIRST_ACCOUNT : 최초 밸런스게임 1회 실행 계정

    // 배팅화면의 칩 종류
    public enum enCHIP_KIND { CHIP_1 = 1, CHIP_2, CHIP_3, CHIP_4, CHIP_5, CHIP_MAX };

    public enum enRANK_KIND { NONE, SEASON, FAMEHALL };  // 시즌, 명예의전당

    /// <summary>
    /// This is the inverse of GetBatChoice_String for the five outcome members, e.g. BANKER gives
    /// "B" and "B" gives BANKER again; NONE and any value outside the enum give an empty string.
    /// </summary>
    public static string GetString_BatChoice(en_BAT_CHOICE choice)
    {
        switch (choice)
        {
            case en_BAT_CHOICE.PLAYER: return "P";
            case en_BAT_CHOICE.BANKER: return "B";
            case en_BAT_CHOICE.TIE: return "T";
            case en_BAT_CHOICE.PLAYER_TIE: return "PT";
            case en_BAT_CHOICE.BANKER_TIE: return "BT";
            default: return string.Empty;
        }
    }
    public static en_BAT_CHOICE GetBatChoice_String(string choice)
    {
        // Matching is exact and case-sensitive, so "b" or " B" returns NONE.
        switch (choice)
        {
            case "P": return en_BAT_CHOICE.PLAYER;
            case "B": return en_BAT_CHOICE.BANKER;
            case "T": return en_BAT_CHOICE.TIE;
            case "PT": return en_BAT_CHOICE.PLAYER_TIE;
            case "BT": return en_BAT_CHOICE.BANKER_TIE;
            default: return en_BAT_CHOICE.NONE;
        }
    }

    /// <summary>
    /// NONE is the last member here, with value 3, so the default value of this enum is MINI rather
    /// than NONE.
    /// </summary>
    public enum en_BACCARATROOM { MINI, MIDDLE, LARGE, NONE };

    public enum en_MISSION_TAP { NONE, DAY, CUMULATIVE };

    public enum en_OPT_CARD_OPEN { AUTO, SLIDE, ANI_3D };

    public enum en_EVENT_KIND { NONE, CHIP_G_CHANGE, CHIP_R_CHANGE, RUBY_CHANGE, INSU_CHANGE };
    public static string GetName_SND_MENT(int nDealerIDX)
    {
        // Only dealer indices 1 to 4 have a ment name; 5, 6 and any other index return an empty
        // string, even though the bundle helpers below handle six dealers.
        string name = string.Empty;

        switch (nDealerIDX)
        {
            case (1): name = "snd_ment_a"; break;
            case (2): name = "snd_ment_b"; break;
            case (3): name = "snd_ment_c"; break;
            case (4): name = "snd_ment_d"; break;
        }

        return name;
    }
    
    public static string GetSpName_ICO(bool bUnLock, int nIDX)
    {
        // The result depends only on bUnLock: unlocked gives the plain name and locked gives the
        // _S variant.
        return (bUnLock) ? "MiniGame_Imsi" : "MiniGame_Imsi_S";
    }
    // 갤러리에서만 사용되는 미니게임 아이콘 얻기. nGalIDX ==> 1 ~ 9
    public static string GetSpName_Gal_ICO(bool bUnLock, int nDealerIDX, int nGalIDX)
    {
        // Dealer index 1 to 6 picks a letter from A to F. Gallery index 1 to 3 picks Biki, 4 to 6
        // Racing and 7 to 9 Training, numbered 01 to 03 within each group. Unlocked names end in
        // _m and locked names in _S, e.g. dealer 2 with gallery 5, unlocked, gives
        // MiniGame_B_Racing02_m. A dealer index outside 1 to 6 leaves the letter out, and a
        // gallery index outside 1 to 9 returns an empty string.
        string strSpName = string.Empty;
        string strDealer = string.Empty;

        switch(nDealerIDX)
        {
            case (1):
                strDealer = "A";
                break;
            case (2):
                strDealer = "B";
                break;
            case (3):
                strDealer = "C";
                break;
            case (4):
                strDealer = "D";
                break;
            case (5):
                strDealer = "E";
                break;
            case (6):
                strDealer = "F";
                break;
        }

        switch(nGalIDX)
        {
            case (1):
                strSpName = (bUnLock) ? "MiniGame_" + strDealer + "_Biki01_m" : "MiniGame_" + strDealer + "_Biki01_S";
                break;
            case (2):
                strSpName = (bUnLock) ? "MiniGame_" + strDealer + "_Biki02_m" : "MiniGame_" + strDealer + "_Biki02_S";
                break;
            case (3):
                strSpName = (bUnLock) ? "MiniGame_" + strDealer + "_Biki03_m" : "MiniGame_" + strDealer + "_Biki03_S";
                break;
            case (4):
                strSpName = (bUnLock) ? "MiniGame_" + strDealer + "_Racing01_m" : "MiniGame_" + strDealer + "_Racing01_S";
                break;
            case (5):
                strSpName = (bUnLock) ? "MiniGame_" + strDealer + "_Racing02_m" : "MiniGame_" + strDealer + "_Racing02_S";
                break;
            case (6):
                strSpName = (bUnLock) ? "MiniGame_" + strDealer + "_Racing03_m" : "MiniGame_" + strDealer + "_Racing03_S";
                break;
            case (7):
                strSpName = (bUnLock) ? "MiniGame_" + strDealer + "_Training01_m" : "MiniGame_" + strDealer + "_Training01_S";
                break;
            case (8):
                strSpName = (bUnLock) ? "MiniGame_" + strDealer + "_Training02_m" : "MiniGame_" + strDealer + "_Training02_S";
                break;
            case (9):
                strSpName = (bUnLock) ? "MiniGame_" + strDealer + "_Training03_m" : "MiniGame_" + strDealer + "_Training03_S";
                break;
        }

        return strSpName;
    }
    public static string GetSpName_Ori_Photo()
    {  
        // Returns the same name as an unlocked GetSpName_ICO.
        return "MiniGame_Imsi";
    }

    public static string GetSpName_Gallery_IDX()
    {
        return "ngui_atl_mg_dealer_imsi";
    }

    public static string GetSpName_Gallery_IDX(int nIDX)
    {
        // Both overloads and the cover variant return the same atlas name whatever index is
        // passed.
        return "ngui_atl_mg_dealer_imsi";
    }

    public static string GetSpName_Gallery_Cover_IDX()
    {
        return "ngui_atl_mg_dealer_imsi";
    }

    public static string GetBundleName_SelDealerIDX()
    {
        string strBundleName = string.Empty;
        // Reads the selected dealer from inventory data and applies the same 1 to 6 mapping as the
        // overload below; any other index returns an empty string.
        switch (csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX)
        {
            case(1):
                strBundleName = "dealer_a";
                break;
            case (2):
                strBundleName = "dealer_b";
                break;
            case (3):
                strBundleName = "dealer_c";
                break;
            case (4):
                strBundleName = "dealer_d";
                break;
            case (5):
                strBundleName = "dealer_e";
                break;
            case (6):
                strBundleName = "dealer_f";
                break;
        }

        return strBundleName;
    } 
    // 다이얼러 인덱스로 찾기
    public static string GetBundleName_SelDealerIDX(int nIDX)
    {
        // Same mapping as the parameterless overload but for a given index, e.g. 3 gives dealer_c
        // and 7 gives an empty string.
        string strBundleName = string.Empty;
        switch (nIDX)
        {
            case (1):
                strBundleName = "dealer_a";
                break;
            case (2):
                strBundleName = "dealer_b";
                break;
            case (3):
                strBundleName = "dealer_c";
                break;
            case (4):
                strBundleName = "dealer_d";
                break;
            case (5):
                strBundleName = "dealer_e";
                break;
            case (6):
                strBundleName = "dealer_f";
                break;
        }

        return strBundleName;
    } 

    /// <summary>
    /// 팝업 종류
    /// </summary>
    public enum en_STORE_POPUP_KIND
    {
        /// <summary>
        /// Like most popup-kind enums below, NONE comes first as the zero default and NET_ERROR
        /// follows it.
        /// </summary>
        NONE,
        NET_ERROR,
        VIP,
        GAIN_ITEM_DEALER,
        GAIN_ITEM_FUNCTIONAL,
        GAIN_ITEM_RUBY,
        GAIN_ITEM_PACKAGE,
        REQ_ITEM_DEALER,
        REQ_ITEM_FUNCTIONAL,
        REQ_ITEM_RUBY,
        REQ_ITEM_PACKAGE,
        FREE_RUBY_CHARGE
    }

    /// <summary>
    /// 구매 종류 = 탭
    /// </summary>
    public enum en_STORE_PURCHASE_KIND
    {
        /// <summary>
        /// The zero member here is NOEN, so that is the default value for unset fields of this
        /// type.
        /// </summary>
        NOEN,
        DEALER,
        CHARM_CARD,
        LIQUID,
        RUBY,
        PACKAGE
    }

    /// <summary>
    /// 상점 탭
    /// </summary>
    public enum en_STORE_TAP
    {
        /// <summary>
        /// Separate from the purchase kinds above, so the two enums' values do not line up
        /// (FUNCTIONAL here sits where CHARM_CARD does there).
        /// </summary>
        NONE,
        DEALER,
        FUNCTIONAL,
        RUBY,
        PACKAGE
    }

	/// <summary>
	/// 팝업 (룰렛)
	/// </summary>
	public enum en_ROULLETE_REWARD_KIND
	{
	    NONE,
	    ADV_CHARM_CARD,
	    CHARM_CARD,
	    LIQUID_1H,
	    LIQUID_3H,
        KEY_GALLERY,
        CHIPS
    }

    /// <summary>
    /// 미니게임 상자 종류
    /// </summary>
    public enum en_MINIGAME_BOXKIND
    {
        NONE,
        WATER_BALLOON,      // 풍선
        GAMECHIP,           // 리얼머니
        INK_BALLOON,            // 아이템
    }

    /// <summary>
    /// 팝업 (로비)
    /// </summary>
    public enum en_LOBBY_POPUP_KIND
    {
        NONE,
        NET_ERROR,
        VIP_MENT,
        VIP,
        ROULETTE,
        ENTRY_ROOM,
        CARD_OPEN,
        CONFIG,
        COIN_CHARGE,
        POST,
        RANK,
        RANK_REWARD,
        HOWTOGAME,
        LINETIP,
        FREE_RUBY_CHARGE,
        FRI_INVITE,
        REVIEW_EDIT,
    }
    /// <summary>
    /// 팝업 (게임실행)
    /// </summary>
    public enum en_INGAME_POPUP_KIND
    {
        NONE,
        FEVER_QUESTION,
        FEVER,
        NOCOIN,
        MG_CONTINUE,
        CONFIG,
        HISTORY,
        INSURANCE_INTRO,
        RANKP_INTRO,
        BUFF,
        MISSION_CLEAR,
        MG_DEALER_SEL,
        GO_LOBBY,
        LINETIP,
        TIE_EVENT_REQ,
        /// <summary>
        /// Here NET_ERROR is the last member, unlike most of the other popup enums, where it
        /// follows NONE.
        /// </summary>
        NET_ERROR
    }
    /// <summary>
    /// 팝업 (갤러리)
    /// </summary>
    public enum en_GALLERY_POPUP_KIND
    {
        NONE,
        NET_ERROR,
        RES_LOADING,    // 리소스 로딩중.
        PURCHASE,   // 푸른 갤러리 열쇠 구매하기
        UNLOCK,     // 갤러리 열쇠 사용하기
        NOHAVE_UNLOCK,      // 갤러리 열쇠 잠금 
        MOVIE,      // 영상보기
        MOVIE_DOWNLOAD,     // 영상 다운로드 중
        MOVIE_DOWNLOAD_REQUEST      // 영상 다운로드 알림 (WIFI가 아닐때 유료가능성이 있에 물어보고~)
    }
    /// <summary>
    /// 팝업 (로그인)
    /// </summary>
    public enum en_LOGIN_POPUP_KIND
    {
        NONE,
        NET_ERROR,
        GOOGLE_ID_SELECT,
        NO_ID,
        ACCESSTERMS,
        NICKNAME,
        OTHER_DEVICE,
        NOTICE_INFO,
        NOTICE_NEWS,
        REPAIR_SERVER
    }

    /// <summary>
    /// 팝업 (딜러 변경)
    /// </summary>
    public enum en_DEALERCHANGE_POPUP_KIND
    {
        NONE,
        NET_ERROR,
        PURCHASE,   // 딜러구매 팝업
    }

    /// <summary>
    /// 팝업 (패치)
    /// </summary>
    public enum en_PATCH_POPUP_KIND
    {
        NONE,
        NET_ERROR,
        REQ_UPDATE,      // 업데이트 확인 요청
        SVR_CHECK,      // 서버 점검.
    }

    /// <summary>
    /// 팝업 (마이 정보)
    /// </summary>
    public enum en_MYINFO_POPUP_KIND
    {
        NONE,
        OTHER_LOGIN
    }

    /// <summary>
    /// 언어
    /// </summary>
    public enum en_LANG_KIND
    {
        /// <summary>
        /// KOR is zero, so it is the default language value.
        /// </summary>
        KOR, ENG
    }
    
    /// <summary>
    /// csGameResultDataFile casts parsed ints to this enum, so 1 to 4 are the four suits and 0 is
    /// NONE; an int outside 0 to 4 still casts without error.
    /// </summary>
    public enum en_CARD_SHAPE { NONE, SPADE, DIA, HEART, CLOVER };
    public enum en_MouseState { DOWN, UP }

    /// <summary>
    /// 미션 보상 종류
    /// </summary>
	public enum MISSION_REWARD_KIND
	{
	    NONE,
	    RUBY,
	    CHARM_CARD,
	    GAMECHIP
	}

    public enum en_HOWTOGAME_TAB
    {
        NONE,
        PAGE_1,
        PAGE_2,
        PAGE_3,
        PAGE_4,
    }

    public enum en_CONFIG_TAP
    {
        /// <summary>
        /// NONE is the zero value, which the tab and panel components hold before their first sync,
        /// so their first Update always applies the popup's selection.
        /// </summary>
        NONE,
        OPTION,
        GAMEINFO
    }
    //
    public enum NET_RECV_CODE
    {
        /// <summary>
        /// NONE is zero, which keeps the unset state distinct from both S_OK and S_FALSE.
        /// </summary>
        NONE,
        S_OK,
        S_FALSE
    }

    // 배경음, 효과음
    public enum BGM_KIND
    {
        NONE,
        LOBBY_LOADING,      // 로딩씬, 로비씬
        INGAME,             // 바카라씬
        FEVER_STAGE,        // 피버진입씬
        MINIGAME,           // 미니게임씬
        CHARM_MOVIE         // 매혹사용 무비
    }

    // 캐릭 모션
    public enum MOTION_STATE_KIND
    {
        /// <summary>
        /// Values start at 1, so SELECT_CARD is 2 and WIN is 3.
        /// </summary>
        IDLE = 1, // 눈깜빡기...
        SELECT_CARD,
        WIN,
    }

    // 사운드종류
    public enum en_SOUND_KIND
    {
        /// <summary>
        /// Explicit values, so EFFECT stays 1 and MENT stays 2 even if members are reordered.
        /// </summary>
        EFFECT = 1,
        MENT = 2
    }

  
	//매혹 카드 리벨
	public enum en_CHARM_RFC_SCENE_STATE
	{
		NONE,
        DEFAULT,
        TRY,
        RFC_SUCCESS,
        RFC_FAIL
	}
    public enum en_CHARMRFC_POPUP_KIND
    { 
        NONE,
        NET_ERROR,
        DESCRIPTION,
        USE_NORMAL_CARD,
        USE_ADVANCE_CARD
    }

    // 매혹카드 종류
    public enum BUFF_CHARM
    { 
        /// <summary>
        /// Starting at 1 makes each member's value equal its level, from 1 up to 20.
        /// </summary>
        LV_1 = 1,
        LV_2,
        LV_3,
        LV_4,
        LV_5,
        LV_6,
        LV_7,
        LV_8,
        LV_9,
        LV_10,
        LV_11,
        LV_12,
        LV_13,
        LV_14,
        LV_15,
        LV_16,
        LV_17,
        LV_18,
        LV_19,
        LV_20,
    }
    // 일반카드일 경우 체크
    public enum en_CHARM_RFC_KIND
    {
        /// <summary>
        /// NORMAL is zero, so an unset value means a normal card.
        /// </summary>
        NORMAL,
        ADVANCE
    }

    // 로비 초기화 순서
    public enum LOBBY_INIT_STEP
    {
        /// <summary>
        /// Members come in start and end pairs, so each step's value is one more than the step
        /// before it.
        /// </summary>
        NONE,
        QPOPUP_START,
        QPOPUP_END,
        POSTCHECK_START,
        POSTCHECK_END
    }

    // 암호화키
    public static string KEY_AES256 { get { return "YOUR_AES256_KEY_OF_32_CHARACTERS"; } }

    /// <summary>
    /// Resource-relative folders that end in a slash, so a file name can be appended directly.
    /// </summary>
    public static string PATH_BGM = "Sounds/Files/bgm/";
    public static string PATH_EFFECT = "Sounds/Files/effect/";
    public static string PATH_MENT = "Sounds/Files/ment/";

    /// <summary>
    /// Absolute external-storage folders with no trailing slash, unlike the resource paths above,
    /// so joining them with a file name needs a separator.
    /// </summary>
    public static string SDCARD_PATH_BGM = "/mnt/sdcard/baccarat/bgm";
    public static string SDCARD_PATH_EFFECT = "/mnt/sdcard/baccarat/effect";
    public static string SDCARD_PATH_MENT = "/mnt/sdcard/baccarat/ment";

}
