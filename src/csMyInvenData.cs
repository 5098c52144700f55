/*
 * Holds the player's in-memory inventory and account state as static members of one class:
 * currency and counters, buffs, VIP level, missions, dealers, career statistics and login details.
 * The currency, counter, buff and VIP values, and the account details other than the nickname, are
 * kept only as TripleDES-encrypted Base64 strings. Each setter formats its value with ToString and
 * passes it through EncryptString, and each getter runs DecryptString and parses the text back.
 * The static getters fall back to a default when a field is unset or unreadable. The GAMECHIP_CNT
 * setter also raises INSURANCE_CNT, and ChangeValueChip moves game and rank chips together.
 * Separate AES helpers with a hex wrapper encrypt and decrypt strings under a caller-supplied
 * password.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// All members are static, so every caller shares one copy of this state. Nothing in this class
/// saves it, so it starts from the field initializers on each run.
/// </summary>
public class csMyInvenData
{
    /// <summary>
    /// Created eagerly and exposed without setters, so CAREER_INFO, MYINFO and MYDEALER_INFO never
    /// return null; callers fill them through their SetInfo or update methods.
    /// </summary>
    private static csCareer m_cCareerInfo = new csCareer();

    public static csCareer CAREER_INFO
    {
        get { return m_cCareerInfo; }
    }

    private static csMyInfo m_cMyInfo = new csMyInfo();

    public static csMyInfo MYINFO
    {
        get { return m_cMyInfo; }
    }

    private static csMyDealerInfo m_MyDealerInfo = new csMyDealerInfo();

    public static csMyDealerInfo MYDEALER_INFO
    {
        get { return m_MyDealerInfo; }
    }

    #region 돈

    /// <summary>
    /// Stays null until first set. DecryptString turns null into an empty string, which int.Parse
    /// rejects, so the getter reads 0 until a value is stored; the other encrypted counters behave
    /// the same way.
    /// </summary>
    private static string m_StrDealerKeyCnt;

    //딜러티켓
    public static int DEALERKEY_CNT
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrDealerKeyCnt));

                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        // There is no lower bound here, unlike RubyNowCnt, so negative counts are stored as given.
        set { m_StrDealerKeyCnt = EncryptString(value.ToString()); }
    }

    /// <summary>
    /// Nothing in this class lowers this value; besides direct assignment, it is only raised by the
    /// GAMECHIP_CNT setter.
    /// </summary>
    private static string m_StrInsuranceCnt;

    //보험(돈)
    public static decimal INSURANCE_CNT
    {
        get
        {
            try
            {
                decimal dcTemp = decimal.Parse(DecryptString(m_StrInsuranceCnt));

                return dcTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set { m_StrInsuranceCnt = EncryptString(value.ToString()); }
    }

    private static string m_StrGameChipCnt;

    //게임칩(돈)
    public static decimal GAMECHIP_CNT
    {
        get
        {
            try
            {
                decimal dcTemp = decimal.Parse(DecryptString(m_StrGameChipCnt));

                return dcTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set
        {
            // Takes a tenth of the whole thousands in the new balance. For value 123456, value /
            // 1000 is 123.456, Floor gives 123, and times 100 gives 12300. Balances under 1000
            // give 0 and negative ones give less, so both skip the block.
            decimal dcRateInsur =
                System.Math.Floor(System.Convert.ToDecimal(value / 1000)) * 100;

            if (dcRateInsur > 0)
            {
                // Keeps only the leading digit and pads it with zeros to the same length, rounding
                // down to one significant digit: 12300 has first digit 1 and length 5, so 1 is
                // multiplied by 10 four times, giving 10000.
                decimal nTemp = decimal.Parse(dcRateInsur.ToString()[0].ToString());
                for (int i = 0; i < dcRateInsur.ToString().Length - 1; i++)
                {
                    nTemp *= 10;
                }
                dcRateInsur = nTemp;

                // Insurance only ever rises here; a balance that later drops leaves INSURANCE_CNT
                // at its higher value.
                if (INSURANCE_CNT < dcRateInsur)
                {
                    INSURANCE_CNT = dcRateInsur;
                }
            }

            // The balance is stored after the insurance step. That step runs on every assignment,
            // including the clamp in ChangeValueChip.
            m_StrGameChipCnt = EncryptString(value.ToString());
        }
    }

    /// <summary>
    /// Moves together with GAMECHIP_CNT in ChangeValueChip but has no insurance side effect of its
    /// own.
    /// </summary>
    private static string m_StrRankChipCnt;

    //랭킹에 사용되는 칩
    public static decimal RANKCHIP_CNT
    {
        get
        {
            try
            {
                decimal dcTemp = decimal.Parse(DecryptString(m_StrRankChipCnt));

                return dcTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set { m_StrRankChipCnt = EncryptString(value.ToString()); }
    }

    /// <summary>
    /// Applies one delta to both the game and rank balances, then clamps each at 0 on its own.
    /// Example: with 500 game chips and 300 rank chips, a delta of -400 gives 100 and -100, and
    /// only the rank balance is reset to 0.
    /// </summary>
    public static void ChangeValueChip(decimal dcCnt)
    {
        GAMECHIP_CNT += System.Convert.ToDecimal(dcCnt);
        RANKCHIP_CNT += System.Convert.ToDecimal(dcCnt);

        if (GAMECHIP_CNT < 0)
        {
            GAMECHIP_CNT = 0;
        }
        if (RANKCHIP_CNT < 0)
        {
            RANKCHIP_CNT = 0;
        }
    }
    #endregion

    #region 버프

    private static string m_StrBuff_Charm;

    //부적
    public static csFlagDef.BUFF_CHARM BUFF_CHARM
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrBuff_Charm));

                // Any parsed integer is cast directly, without checking it against the defined
                // BUFF_CHARM members; an unset or unreadable field falls to LV_1 instead.
                return (csFlagDef.BUFF_CHARM)(nTemp);
            }
            catch (Exception)
            {
                return csFlagDef.BUFF_CHARM.LV_1;
            }
        }
        set { m_StrBuff_Charm = EncryptString(((int)value).ToString()); }
    }

    //잠수부
    private static string m_StrBuff_Liquid_Time_Start;

    /// <summary>
    /// Start and end are two separate encrypted doubles that read 0 until set. This class never
    /// compares them or checks that the end comes after the start.
    /// </summary>
    public static double BUFF_LIQUID_TIME_START
    {
        get
        {
            try
            {
                double dTime = double.Parse(DecryptString(m_StrBuff_Liquid_Time_Start));

                return dTime;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        set { m_StrBuff_Liquid_Time_Start = EncryptString(value.ToString()); }
    }

    private static string m_StrBuff_Liquid_Time_End;

    public static double BUFF_LIQUID_TIME_END
    {
        get
        {
            try
            {
                double dTime = double.Parse(DecryptString(m_StrBuff_Liquid_Time_End));

                return dTime;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        set { m_StrBuff_Liquid_Time_End = EncryptString(value.ToString()); }
    }
    #endregion

    #region 루비
    private static string m_StrRubyNowCnt;

    /// <summary>
    /// Negative values are clamped to 0 before encryption, and the private field is written only
    /// here, so the getter never returns a negative count.
    /// </summary>
    public static int RubyNowCnt
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrRubyNowCnt));
                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            m_StrRubyNowCnt = EncryptString(value.ToString());
        }
    }

    /// <summary>
    /// Clamped the same way as RubyNowCnt; this charged total, not RubyNowCnt, drives VIP_LV_GAUGE.
    /// </summary>
    private static string m_StrRubyChargeCnt;
    //레벨업 포인트(충전)
    public static int RubyChargeCnt
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrRubyChargeCnt));
                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }

            m_StrRubyChargeCnt = EncryptString(value.ToString());
        }
    }

    private static string m_StrVIPLV;

    //vip 단계
    public static int VIP_LV
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrVIPLV));
                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        // Clamped to the range 0 to 6, the highest level VIPRubyNeedCnt has a threshold for;
        // setting 9 stores 6, and setting -1 stores 0.
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            else if (value > 6)
            {
                value = 6;
            }

            m_StrVIPLV = EncryptString(value.ToString());
        }
    }

    //vip 칭호 올리기 게이지
    public static float VIP_LV_GAUGE
    {
        get
        {
            // Measures progress toward the top level only: RubyChargeCnt divided by the level 6
            // requirement of 1000, so 250 charged rubies give 0.25. Nothing caps it, so totals
            // above 1000 give values over 1.
            return (float)csMyInvenData.RubyChargeCnt / (float)csMyInvenData.VIPRubyNeedCnt(6);
        }
    }

    //vip 레벨별 필요 루비 수
    public static int VIPRubyNeedCnt(int nLv)
    {

        // Maps levels 1 to 6 to their ruby thresholds; 0 and any level outside that range fall
        // through to 0.
        switch (nLv)
        {
            case 1:
                return 10;
            case 2:
                return 100;
            case 3:
                return 200;
            case 4:
                return 300;
            case 5:
                return 500;
            case 6:
                return 1000;
        }

        return 0;
    }

    #endregion

    #region 무료룰렛카운트

    /// <summary>
    /// Unlike the ruby and movie counters, these free-use counters store negative values unchanged.
    /// </summary>
    private static string m_StrFreeRouletteCnt;

    //무료룰렛
    public static int FreeRouletteCnt
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrFreeRouletteCnt));
                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set { m_StrFreeRouletteCnt = EncryptString(value.ToString()); }
    }

    private static string m_StrFreeChargeCnt;

    //무료충전소
    public static int FreeChargeCnt
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrFreeChargeCnt));
                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set { m_StrFreeChargeCnt = EncryptString(value.ToString()); }
    }

    /// <summary>
    /// Stored apart from FreeChargeCnt; neither setter keeps FreeChargeCnt at or below this
    /// maximum.
    /// </summary>
    private static string m_StrFreeChargeMAX;

    //무료충전소
    public static int FreeChargeMAX
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrFreeChargeMAX));
                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set { m_StrFreeChargeMAX = EncryptString(value.ToString()); }
    }
    #endregion
      
    #region 부적카드

    private static string m_StrHaveCharmCard;

    //부적카드
    public static int CharmCardCnt
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrHaveCharmCard));
                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set { m_StrHaveCharmCard = EncryptString(value.ToString()); }
    }

    //프로모션카드
    private static string m_StrHaveADVCharmCard;

    public static int ADVCharmCardCnt
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrHaveADVCharmCard));
                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        set { m_StrHaveADVCharmCard = EncryptString(value.ToString()); }
    }
    #endregion

    #region 미션

    /// <summary>
    /// Daily and cumulative missions sit in separate tables keyed by the mission's IDX, so the same
    /// IDX can exist once in each.
    /// </summary>
    static Hashtable m_HtMissions_Day = new Hashtable();
    static Hashtable m_HtMissions_Cumulative = new Hashtable();

    /// <summary>
    /// Its constructor leaves enKind at NONE, which AddMissionInfo ignores, so the kind must be set
    /// before the mission is added.
    /// </summary>
    public class csMission
    {
        public int IDX;
        public csFlagDef.en_MISSION_TAP enKind;

        public long nMaxProgress;
        public long nNowProgress;

        public csFlagDef.MISSION_REWARD_KIND enReward;
        public int nRewardCnt;

        public csMission()
        {
            IDX = 0;
            enKind = csFlagDef.en_MISSION_TAP.NONE;
            enReward = csFlagDef.MISSION_REWARD_KIND.NONE;
            nMaxProgress = 1;
            nNowProgress = 0;
            nRewardCnt = 0;
        }
    }

    /// <summary>
    /// Inserts or replaces by IDX in the table chosen by enKind, and drops a mission of any other
    /// kind without error. The table stores the caller's own instance, so later edits to that
    /// object show in the table.
    /// </summary>
    public static void AddMissionInfo(csMission info)
    {
        if (info.enKind == csFlagDef.en_MISSION_TAP.DAY)
        {
            if (m_HtMissions_Day.Contains(info.IDX))
            {
                m_HtMissions_Day[info.IDX] = info;
            }
            else
            {
                m_HtMissions_Day.Add(info.IDX, info);
            }
        }
        else if (info.enKind == csFlagDef.en_MISSION_TAP.CUMULATIVE)
        {
            if (m_HtMissions_Cumulative.Contains(info.IDX))
            {
                m_HtMissions_Cumulative[info.IDX] = info;
            }
            else
            {
                m_HtMissions_Cumulative.Add(info.IDX, info);
            }
        }
    }

    /// <summary>
    /// Returns null when the kind is neither DAY nor CUMULATIVE, or when no mission with that IDX
    /// was added.
    /// </summary>
    public static csMission GetMissionInfo(csFlagDef.en_MISSION_TAP kind, int nIDX)
    {
        if (kind == csFlagDef.en_MISSION_TAP.DAY)
        {
            if (m_HtMissions_Day.ContainsKey(nIDX) == true)
            {
                return (csMission)m_HtMissions_Day[nIDX];
            }
        }
        else if (kind == csFlagDef.en_MISSION_TAP.CUMULATIVE)
        {
            if (m_HtMissions_Cumulative.ContainsKey(nIDX) == true)
            {
                return (csMission)m_HtMissions_Cumulative[nIDX];
            }
        }

        return null;
    }

    /// <summary>
    /// Overwrites both progress values of a mission already added; an unknown kind or IDX does
    /// nothing. Nothing keeps nNowCnt at or below nMaxCnt.
    /// </summary>
    public static void UpdateMissionProgress(csFlagDef.en_MISSION_TAP kind, int nIDX, long nNowCnt, long nMaxCnt)
    {
        if (kind == csFlagDef.en_MISSION_TAP.DAY)
        {
            if (m_HtMissions_Day.ContainsKey(nIDX) == true)
            {
                csMission info = (csMission)m_HtMissions_Day[nIDX];
                // csMission is a class, so this changes the same instance GetMissionInfo returned
                // earlier; the write-back stores that same reference.
                info.nNowProgress = nNowCnt;
                info.nMaxProgress = nMaxCnt;
                m_HtMissions_Day[nIDX] = info;
            }
        }
        else if (kind == csFlagDef.en_MISSION_TAP.CUMULATIVE)
        {
            if (m_HtMissions_Cumulative.ContainsKey(nIDX) == true)
            {
                csMission info = (csMission)m_HtMissions_Cumulative[nIDX];
                info.nNowProgress = nNowCnt;
                info.nMaxProgress = nMaxCnt;
                m_HtMissions_Cumulative[nIDX] = info;
            }
        }
    }
    #endregion
      
    #region 영상 동영상 제공

    private static string m_StrMovieNowCnt;

    //동영상 제공 횟수
    public static int MovieNowCnt
    {
        get
        {
            try
            {
                int nTemp = int.Parse(DecryptString(m_StrMovieNowCnt));
                return nTemp;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        // Clamped at 0 like the ruby counters.
        set 
        {
            if (value < 0)
            {
                value = 0;
            }
            m_StrMovieNowCnt = EncryptString(value.ToString());
        }
    }

    /// <summary>
    /// Kept as an encrypted string rather than a number; an unset field reads as an empty string
    /// because DecryptString returns empty for null. Assigning null throws at value.ToString().
    /// </summary>
    private static string m_StrMovieDelayMinutes;

    //동영상제공 보상받은 시간
    public static string MovieDelayMinutes
    {
        get
        {
            try
            {
                string strTemp = DecryptString(m_StrMovieDelayMinutes);
                return strTemp;
            }
            catch (Exception e)
            {
                return "";
            }
        }
        set { m_StrMovieDelayMinutes = EncryptString(value.ToString()); }
    }
    #endregion
   

    #region 딜러

    /// <summary>
    /// A plain flag with no encryption, shared by every caller through the static field.
    /// </summary>
    private static bool m_bReviewEdit = false;

    public static bool REVIEW_EDIT
    {
        set { m_bReviewEdit = value; }
        get { return m_bReviewEdit; }
    }
    /// <summary>
    /// One dealer's ownership and selection state, plus nine unlock flags indexed 0 to 8 that are
    /// all false at construction.
    /// </summary>
    public class csDealerData
    {
        public int IDX;
        public bool bPurchased;
        public bool bSelected;

        public ArrayList ArrChMovie_UnLock;

        public csDealerData()
        {
            IDX = 1;
            bPurchased = false;
            bSelected = false;

            ArrChMovie_UnLock = new ArrayList();
            for (int i = 0; i < 9; i++)
            {
                ArrChMovie_UnLock.Add(false);
            }
        }
    }

    /// <summary>
    /// Manages dealers keyed 1 to 6. No method adds or removes keys after construction, so the
    /// owned and not-owned counts always sum to 6.
    /// </summary>
    public class csMyDealerInfo
    {
        /// <summary>
        /// Remembers the selected key, so SelectedDealer can clear the previous dealer's flag
        /// without scanning the table.
        /// </summary>
        int m_nSelDealerIDX = 1;

        public int SELECT_DEALER_IDX
        {
            get { return m_nSelDealerIDX; }
        }

        Hashtable ht_dealer = new Hashtable();

        public csMyDealerInfo()
        {
            m_nSelDealerIDX = 1;

            // Dealer 1 starts owned and selected; dealers 2 to 6 start unowned and unselected.
            for (int i = 1; i <= 6; i++)
            {
                csDealerData _data = new csDealerData();
                _data.IDX = i;
                _data.bPurchased = (i == 1) ? true : false;
                _data.bSelected = (i == m_nSelDealerIDX) ? true : false;

                ht_dealer.Add(_data.IDX, _data);
            }
        }

        /// <summary>
        /// An IDX outside 1 to 6 casts to null and is ignored; the write-back stores the same
        /// reference already in the table.
        /// </summary>
        public void PurchaseDealer(int nDealerIDX)
        {
            csDealerData _data = (csDealerData)ht_dealer[nDealerIDX];
            if (_data != null)
            {
                _data.bPurchased = true;
                ht_dealer[nDealerIDX] = _data;
            }
        }

        /// <summary>
        /// Unlike PurchaseDealer, an unknown dealer IDX throws NullReferenceException, and a movie
        /// index outside 0 to 8 throws from the ArrayList indexer.
        /// </summary>
        public void UpdateClearDealer(int nDealerIDX, int nMovieIDX)
        {
            csDealerData _data = (csDealerData)ht_dealer[nDealerIDX];
            _data.ArrChMovie_UnLock[nMovieIDX] = true;
            ht_dealer[nDealerIDX] = _data;
        }

        /// <summary>
        /// Clears the current dealer before marking the new one, so selecting the dealer that is
        /// already selected leaves it selected. If nIDX is not a key, the second cast gives null
        /// and the call throws after the old dealer has been cleared, with m_nSelDealerIDX still
        /// naming it.
        /// </summary>
        public void SelectedDealer(int nIDX)
        {
            csDealerData _data = (csDealerData)ht_dealer[m_nSelDealerIDX];
            _data.bSelected = false;
            ht_dealer[m_nSelDealerIDX] = _data;

            _data = (csDealerData)ht_dealer[nIDX];
            _data.bSelected = true;
            ht_dealer[nIDX] = _data;

            m_nSelDealerIDX = nIDX;
        }


        /// <summary>
        /// Returns the live stored instance, or null for an unknown IDX; edits to it change the
        /// stored dealer directly.
        /// </summary>
        public csDealerData GetDealerData(int nIDX)
        {
            return (csDealerData)ht_dealer[nIDX];
        }

        /// <summary>
        /// Replaces the entry only when its IDX already exists, then routes selection through
        /// SelectedDealer so the previous dealer is cleared. Data with bSelected false leaves
        /// m_nSelDealerIDX unchanged even if it replaced the selected dealer, and data with
        /// bSelected true for an unknown IDX throws in SelectedDealer.
        /// </summary>
        public void UpdateDealerData(csDealerData data)
        {
            if (ht_dealer.Contains(data.IDX))
                ht_dealer[data.IDX] = data;

            if (data.bSelected)
                SelectedDealer(data.IDX);
        }

        //가지고 있는 딜러 수
        public int GetHaveDealerCount()
        {
            int nCnt = 0;

            foreach (int key in ht_dealer.Keys)
            {
                if (((csDealerData)ht_dealer[key]).bPurchased == true)
                    nCnt++;
            }

            return nCnt;
        }
        //가지고 있는 딜러
        public ArrayList GetHaveDealers()
        {
            // List order follows the Hashtable's key enumeration, which is not guaranteed to be by
            // IDX; the list holds the live dealer objects.
            ArrayList arrHaveDealers = new ArrayList();

            foreach (int key in ht_dealer.Keys)
            {
                if (((csDealerData)ht_dealer[key]).bPurchased == true)
                    arrHaveDealers.Add((csDealerData)ht_dealer[key]);
            }

            return arrHaveDealers;
        }

        //미 가지고 있는 딜러 수
        public int GetNoHaveDealerCount()
        {
            int nCnt = 0;

            foreach (int key in ht_dealer.Keys)
            {
                if (((csDealerData)ht_dealer[key]).bPurchased == false)
                    nCnt++;
            }

            return nCnt;
        }

        //미 가지고 있는 딜러
        public ArrayList GetNoHaveDealers()
        {
            // Same unspecified order as GetHaveDealers, and the list likewise holds the stored
            // dealer objects rather than copies.
            ArrayList arrNoHaveDealers = new ArrayList();

            foreach (int key in ht_dealer.Keys)
            {
                if (((csDealerData)ht_dealer[key]).bPurchased == false)
                    arrNoHaveDealers.Add((csDealerData)ht_dealer[key]);
            }

            return arrNoHaveDealers;
        }
    }
    #endregion

    #region 통계

    /// <summary>
    /// Career statistics for the three bet sides. The games total, the three bet counts and the
    /// three stored rates can be changed only through SetInfo, which replaces every field at once.
    /// </summary>
    public class csCareer
    {
        private int m_nPBT_Cnt, m_nP, m_nB, m_nT;
        private int m_nP_Bat_Cnt, m_nP_Bat_Win, m_nP_Bat_Lose, m_nP_Bat_Tie;
        private float m_fP_Bat_Rate;

        private int m_nB_Bat_Cnt, m_nB_Bat_Win, m_nB_Bat_Lose, m_nB_Bat_Tie;
        private float m_fB_Bat_Rate;

        private int m_nT_Bat_Cnt, m_nT_Bat_Win, m_nT_Bat_Lose;
        private float m_fT_Bat_Rate;

        public csCareer()
        {
        }

        /// <summary>
        /// Rates are stored as supplied. They are not recomputed from the win and loss counts,
        /// either here or when the individual win, lose and tie setters change those counts.
        /// </summary>
        public void SetInfo(int nPBT_Cnt, int nP, int nB, int nT,
            int nP_Bat_Cnt, int nP_Bat_Win, int nP_Bat_Lose, int nP_Bat_Tie, float fP_Bat_Rate,
            int nB_Bat_Cnt, int nB_Bat_Win, int nB_Bat_Lose, int nB_Bat_Tie, float fB_Bat_Rate,
            int nT_Bat_Cnt, int nT_Bat_Win, int nT_Bat_Lose, float fT_Bat_Rate)
        {
            m_nPBT_Cnt = nPBT_Cnt;
            m_nP = nP;
            m_nB = nB;
            m_nT = nT;
            m_nP_Bat_Cnt = nP_Bat_Cnt;
            m_nP_Bat_Win = nP_Bat_Win;
            m_nP_Bat_Lose = nP_Bat_Lose;
            m_nP_Bat_Tie = nP_Bat_Tie;
            m_fP_Bat_Rate = fP_Bat_Rate;
            m_nB_Bat_Cnt = nB_Bat_Cnt;
            m_nB_Bat_Win = nB_Bat_Win;
            m_nB_Bat_Lose = nB_Bat_Lose;
            m_nB_Bat_Tie = nB_Bat_Tie;
            m_fB_Bat_Rate = fB_Bat_Rate;
            m_nT_Bat_Cnt = nT_Bat_Cnt;
            m_nT_Bat_Win = nT_Bat_Win;
            m_nT_Bat_Lose = nT_Bat_Lose;
            m_fT_Bat_Rate = fT_Bat_Rate;
        }

        public int GAMES
        {
            get { return m_nPBT_Cnt; }
        }

        public int PLAYER
        {
            get
            {
                return m_nP;
            }

            set
            {
                m_nP = value;
            }
        }
        public int BANKER
        {
            get
            {
                return m_nB;
            }
            set
            {
                m_nB = value;
            }
        }

        public int TIE
        {
            get
            {
                return m_nT;
            }
            set
            {
                m_nT = value;
            }
        }

        public int PLAYER_BAT_COUNT
        {
            get { return m_nP_Bat_Cnt; }
        }
        public int PLAYER_BAT_WIN
        {
            get
            {
                return m_nP_Bat_Win;
            }
            set
            {
                m_nP_Bat_Win = value;
            }
        }
        public int PLAYER_BAT_LOSE
        {
            get
            {
                return m_nP_Bat_Lose;
            }
            set
            {
                m_nP_Bat_Lose = value;
            }
        }
        public int PLAYER_BAT_TIE
        {
            get
            {
                return m_nP_Bat_Tie;
            }
            set
            {
                m_nP_Bat_Tie = value;
            }
        }

        public int BANKER_BAT_COUNT
        {
            get { return m_nB_Bat_Cnt; }
        }
        public int BANKER_BAT_WIN
        {
            get
            {
                return m_nB_Bat_Win;
            }
            set
            {
                m_nB_Bat_Win = value;
            }
        }
        public int BANKER_BAT_LOSE
        {
            get
            {
                return m_nB_Bat_Lose;
            }
            set
            {
                m_nB_Bat_Lose = value;
            }
        }
        public int BANKER_BAT_TIE
        {
            get
            {
                return m_nB_Bat_Tie;
            }
            set
            {
                m_nB_Bat_Tie = value;
            }
        }

        public int TIE_BAT_COUNT
        {
            get { return m_nT_Bat_Cnt; }
        }
        public int TIE_BAT_WIN
        {
            get
            {
                return m_nT_Bat_Win;
            }
            set
            {
                m_nT_Bat_Win = value;
            }
        }
        public int TIE_BAT_LOSE
        {
            get
            {
                return m_nT_Bat_Lose;
            }
            set
            {
                m_nT_Bat_Lose = value;
            }
        }


        public int PLAYER_BAT_WIN_RATE
        {
            get
            {
                // Mathf.RoundToInt sends halves to the even neighbour, so 62.5 gives 62 and 63.5
                // gives 64. Negative results are lifted to 0, and there is no upper cap.
                int nPercent = Mathf.RoundToInt(m_fP_Bat_Rate);

                if (nPercent < 0)
                {
                    nPercent = 0;
                }

                return nPercent;
            }
        }
        public int BANKER_BAT_WIN_RATE
        {
            get
            {
                // Same rounding and negative clamp as PLAYER_BAT_WIN_RATE.
                int nPercent = Mathf.RoundToInt(m_fB_Bat_Rate);

                if (nPercent < 0)
                {
                    nPercent = 0;
                }

                return nPercent;
            }
        }

        public int TIE_BAT_WIN_RATE
        {
            get
            {
                int nPercent = Mathf.RoundToInt(m_fT_Bat_Rate);

                if (nPercent < 0)
                {
                    nPercent = 0;
                }

                return nPercent;
            }
        }
    }
    #endregion

    #region 내정보

    /// <summary>
    /// The nickname is kept as plain text; the ID, password, device ID, phone number and token are
    /// stored only encrypted and decrypted on every read. Before SetInfo those getters return empty
    /// strings, since DecryptString returns empty for null.
    /// </summary>
    public class csMyInfo
    {
        private string m_StrNick;
        private string m_StrID;
        private string m_StrPW;
        private string m_StrDeviceID;
        private string m_StrPhoneNum;
        private string m_StrUserToken;

        public csMyInfo()
        {

        }

        public string NICK
        {
            get { return m_StrNick; }
        }

        public string ID
        {
            get { return csMyInvenData.DecryptString(m_StrID); }
        }
        public string PW
        {
            get { return csMyInvenData.DecryptString(m_StrPW); }
        }
        public string DEVICE_ID
        {
            get { return csMyInvenData.DecryptString(m_StrDeviceID); }
        }
        public string PHONE_NUM
        {
            get { return csMyInvenData.DecryptString(m_StrPhoneNum); }
        }
        public string USER_TOKEN
        {
            get
            {
                return csMyInvenData.DecryptString(m_StrUserToken);
            }
        }

        /// <summary>
        /// Fields are replaced one by one, and EncryptString throws on null. A null argument other
        /// than StrNick therefore stops the call partway, after the earlier fields have already
        /// been replaced.
        /// </summary>
        public void SetInfo(string StrNick, string StrID, string StrPW, string StrDeviceID, string StrPhoneNum, string StrUserToken)
        {
            m_StrNick = StrNick;
            m_StrID = csMyInvenData.EncryptString(StrID);
            m_StrPW = csMyInvenData.EncryptString(StrPW);
            m_StrDeviceID = csMyInvenData.EncryptString(StrDeviceID);
            m_StrPhoneNum = csMyInvenData.EncryptString(StrPhoneNum);
            m_StrUserToken = csMyInvenData.EncryptString(StrUserToken);
        }

        /// <summary>
        /// Replaces only the stored password and keeps the other details.
        /// </summary>
        public void ChangePW(string StrPW)
        {
            m_StrPW = csMyInvenData.EncryptString(StrPW);
        }
    }
    #endregion


    // 메일함 갯수
    private static int m_nMailCount = 0;
    /// <summary>
    /// A plain unencrypted counter with no range check.
    /// </summary>
    public static int MAIL_COUNT
    {
        set { m_nMailCount = value; }
        get { return m_nMailCount; }
    }


    #region 암호화 / 복호화

    /// <summary>
    /// The salt is the ASCII text of the password's length, so a 12-character password salts with
    /// the bytes of '12'. PasswordDeriveBytes then yields a 32-byte key followed by a 16-byte IV.
    /// The input is encoded as UTF-16 before encryption, and the result is returned as Base64.
    /// </summary>
    public static string EncryptString_AES128(string InputText, string Password)
    {

        RijndaelManaged RijndaelCipher = new RijndaelManaged();
        byte[] PlainText = System.Text.Encoding.Unicode.GetBytes(InputText);
        byte[] Salt = Encoding.ASCII.GetBytes(Password.Length.ToString());

        PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);


        // Key bytes are drawn before IV bytes. DecryptString_AES128 draws them in the same order
        // from an identically seeded generator, which is what lets it reproduce the same pair.
        ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

        MemoryStream memoryStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);
        cryptoStream.Write(PlainText, 0, PlainText.Length);
        // FlushFinalBlock writes the padded last block; reading memoryStream before it would lose
        // that block.
        cryptoStream.FlushFinalBlock();
        byte[] CipherBytes = memoryStream.ToArray();
        memoryStream.Close();
        cryptoStream.Close();
        string EncryptedData = Convert.ToBase64String(CipherBytes);

        return EncryptedData;
    }


    /// <summary>
    /// Reverses EncryptString_AES128 under the same password. The output buffer is sized to the
    /// ciphertext, which is at least as long as the plaintext, and only the DecryptedCount bytes
    /// that Read reports are decoded as UTF-16.
    /// </summary>
    public static string DecryptString_AES128(string InputText, string Password)
    {
        RijndaelManaged RijndaelCipher = new RijndaelManaged();

        // Input that is not valid Base64 throws FormatException here, before any decryption.
        byte[] EncryptedData = Convert.FromBase64String(InputText);
        byte[] Salt = Encoding.ASCII.GetBytes(Password.Length.ToString());
        PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);

        ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));
        MemoryStream memoryStream = new MemoryStream(EncryptedData);
        CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read);
        byte[] PlainText = new byte[EncryptedData.Length];
        int DecryptedCount = cryptoStream.Read(PlainText, 0, PlainText.Length);
        memoryStream.Close();
        cryptoStream.Close();
        string DecryptedData = Encoding.Unicode.GetString(PlainText, 0, DecryptedCount);
        return DecryptedData;
    }

    /// <summary>
    /// Parses dash-separated hex in the BitConverter.ToString layout, with or without leading
    /// dashes. Every byte takes three characters except the last, hence the (Length + 1) % 3 check:
    /// '4A-0F' has length 5, which gives 6 and therefore 2 bytes.
    /// </summary>
    public static byte[] HexStringToBytes(string s) {
        // Checked before trimming, so a string of only dashes trims to empty and then fails the
        // length check with FormatException.
        if(s.Length == 0){
            return new byte [0];
        }
 
        // TrimStart removes every leading dash, not just one.
        s = s.TrimStart('-');
        if (((s.Length + 1) % 3) != 0){
            throw new System.FormatException();
        }
        byte[] bytes = new byte [(s.Length + 1) / 3];

        int state = 0;
        int current = 0;

        var count = 0;

        for (var i = 0; i < s.Length; i++) {

            int value;
            char ch = s[i];

            // State 0 reads the high nibble, state 1 reads the low nibble and writes the byte, and
            // state 2 requires the dash separator. Digits are case-insensitive: for '4A', 4 << 4
            // is 64 and A is 10, giving 74.
            switch (state) {
            case 0:
                value = "0123456789ABCDEF".IndexOf(char.ToUpperInvariant(ch));
                if (value == -1){
                    throw new System.FormatException();
                }
                current = value << 4;
                state = 1;

                break;
            case 1:
                value = "0123456789ABCDEF".IndexOf(char.ToUpperInvariant(ch));
                if (value == -1){
                    throw new System.FormatException();
                }
                bytes[count++] = (byte)(current + value);
                state = 2;

                break;
            case 2:
                if(ch != '-') {
                    throw new System.FormatException();
                }
                state = 0;

                break;
            }
                
        }

        return bytes;
    }

    /// <summary>
    /// Encrypts the UTF-8 text with AES in CBC mode with PKCS7 padding, using the password's UTF-8
    /// bytes directly as the key. The password must therefore encode to 16, 24 or 32 bytes, or
    /// assigning Key throws. The Base64 ciphertext is then written as dash-separated hex of its own
    /// UTF-8 bytes with a leading dash; for example, Base64 'Ab=' becomes '-41-62-3D', the form
    /// DecryptString_AES256 expects.
    /// </summary>
    public static string EncryptString_AES256(string PlainText, string Password)
    {
        RijndaelManaged aes = new RijndaelManaged();
        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        aes.Key = Encoding.UTF8.GetBytes(Password);
        aes.IV = new byte[16];

        ICryptoTransform encrypt = aes.CreateEncryptor(aes.Key, aes.IV);

        byte[] encrypted = null;

        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
            {
                byte[] p_byteOriginal = Encoding.UTF8.GetBytes(PlainText);
                cs.Write(p_byteOriginal, 0, p_byteOriginal.Length);
            }

            // ToArray runs after the CryptoStream is disposed, because disposing it flushes the
            // final padded block into ms; MemoryStream.ToArray still works once the stream is
            // closed.
            encrypted = ms.ToArray();
        }
        string strTemp = Convert.ToBase64String(encrypted);

        strTemp = '-' + BitConverter.ToString(Encoding.UTF8.GetBytes(strTemp));


        return strTemp;
    }


    /// <summary>
    /// Same encryption as the two-argument overload. With bHex false it returns bare Base64, which
    /// DecryptString_AES256 cannot read because it parses hex first.
    /// </summary>
    public static string EncryptString_AES256(string PlainText, string Password, bool bHex)
    {
        RijndaelManaged aes = new RijndaelManaged();
        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        aes.Key = Encoding.UTF8.GetBytes(Password);
        aes.IV = new byte[16];

        ICryptoTransform encrypt = aes.CreateEncryptor(aes.Key, aes.IV);

        byte[] encrypted = null;

        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
            {
                byte[] p_byteOriginal = Encoding.UTF8.GetBytes(PlainText);
                cs.Write(p_byteOriginal, 0, p_byteOriginal.Length);
            }

            encrypted = ms.ToArray();
        }
        string strTemp = Convert.ToBase64String(encrypted);

        if (bHex == true)
        {
            strTemp = '-' + BitConverter.ToString(Encoding.UTF8.GetBytes(strTemp));
        }

        return strTemp;
    }

    /// <summary>
    /// Undoes EncryptString_AES256 in reverse. Line breaks and spaces are removed, the hex is
    /// parsed back into the UTF-8 bytes of the Base64 text, and that Base64 is decoded and
    /// decrypted with the key's UTF-8 bytes and the same IV.
    /// </summary>
    public static string DecryptString_AES256(string CipherText, string key)
    {
        //Hex Conversion
        CipherText = CipherText.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\r\n", string.Empty).Replace(" ", string.Empty);

        // Malformed hex throws FormatException from HexStringToBytes before any decryption is
        // attempted.
        byte[] ReData = HexStringToBytes(CipherText);

        CipherText = Encoding.UTF8.GetString(ReData);

        RijndaelManaged aes = new RijndaelManaged();
        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        aes.Key = Encoding.UTF8.GetBytes(key);
        aes.IV = new byte[16];

        ICryptoTransform decrypt = aes.CreateDecryptor();

        byte[] decrypted = null;

        using (MemoryStream ms = new MemoryStream())
        {
            // Decryption writes through the CryptoStream. Disposing it processes the last block
            // and strips the PKCS7 padding, so ms is read only after the inner using ends. A wrong
            // key or damaged data can throw CryptographicException at that point.
            using (CryptoStream cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
            {
                byte[] p_byteOriginal = Convert.FromBase64String(CipherText);
                cs.Write(p_byteOriginal, 0, p_byteOriginal.Length);
            }

            decrypted = ms.ToArray();
        }

        string decryptedText = Encoding.UTF8.GetString(decrypted);


        return decryptedText;
    }

    /// <summary>
    /// Encrypts the value's UTF-8 bytes with TripleDES in ECB mode, keyed by the 16-byte MD5 hash
    /// of the key string, and returns Base64. Every encrypted property depends on this method and
    /// DecryptString using the same key string; changing one without the other leaves all stored
    /// values unreadable.
    /// </summary>
    public static string EncryptString(string value)  // 서버에서 암호화 하여 내림
    {
        string key = "YOUR_ENCRYPTION_KEY";
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] bKey = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
        byte[] bValue = Encoding.UTF8.GetBytes(value);
        TripleDES des = new TripleDESCryptoServiceProvider();
        des.Key = bKey;
        des.Mode = CipherMode.ECB;
        ICryptoTransform trans = des.CreateEncryptor();
        byte[] result = trans.TransformFinalBlock(bValue, 0, bValue.Length);
        string Encrypted_string = Convert.ToBase64String(result);
        return Encrypted_string;
    }

    public static string DecryptString(string value)
    {
        // Null returns an empty string before any cryptographic work; the numeric getters then
        // fail to parse it and fall back to their defaults.
        if (value == null)
        {
            return string.Empty;
        }

        string key = "YOUR_ENCRYPTION_KEY";
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] bKey = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
        // Non-Base64 input throws FormatException here, and bad ciphertext can throw from
        // TransformFinalBlock. The static property getters catch both, but the csMyInfo getters do
        // not.
        byte[] bValue = Convert.FromBase64String(value);
        TripleDES des = new TripleDESCryptoServiceProvider();
        des.Key = bKey;
        des.Mode = CipherMode.ECB;
        ICryptoTransform trans = des.CreateDecryptor();
        byte[] result = trans.TransformFinalBlock(bValue, 0, bValue.Length);
        string Encrypted_string = Encoding.UTF8.GetString(result);
        return Encrypted_string;
    }
    #endregion
    
}
