/*
 * Holds the game's fixed numeric rules as static lookups: chip values and bet limits per baccarat
 * room, ruby costs, purchase and package amounts, tie rewards, and buff rates for fever, VIP
 * level, charm level and a timed liquid buff. Most methods are switch tables that return 0 for an
 * unlisted key, and the random ones draw from UnityEngine.Random. GetCoinsToText turns a coin
 * amount into display text, grouping digits by four with Korean units or by three with commas for
 * English.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// cs numerica def.
/// 수치 관련 공용 정의 클래스
/// </summary>
public class csNumericaDef
{
    /// <summary>
    /// 칩별 기본 베팅 금액
    /// In game에 설정된 방에따른 칩 금액을 float -> long으로 변환하여 넘기는 함수
    /// </summary>
    /// <returns>The FS tchip to coin.</returns>
    /// <param name="room">Room.</param>
    /// <param name="enKind">En kind.</param>
    public static decimal GetChipKindToCoin(csFlagDef.en_BACCARATROOM room, csFlagDef.enCHIP_KIND enKind)
    {
        // Each room maps the five chip kinds to its own values. An unlisted room or chip kind
        // falls through to the final return 0. For example, MIDDLE with CHIP_3 gives 500.
        if(room == csFlagDef.en_BACCARATROOM.MINI)
        {
                switch(enKind)
            {
            case csFlagDef.enCHIP_KIND.CHIP_1: return 1;
            case csFlagDef.enCHIP_KIND.CHIP_2: return 5;
            case csFlagDef.enCHIP_KIND.CHIP_3: return 10;
            case csFlagDef.enCHIP_KIND.CHIP_4: return 50;
            case csFlagDef.enCHIP_KIND.CHIP_5: return 100;
            }
        }
        else if(room == csFlagDef.en_BACCARATROOM.MIDDLE)
        {
            switch(enKind)
            {
            case csFlagDef.enCHIP_KIND.CHIP_1: return 50;
            case csFlagDef.enCHIP_KIND.CHIP_2: return 100;
            case csFlagDef.enCHIP_KIND.CHIP_3: return 500;
            case csFlagDef.enCHIP_KIND.CHIP_4: return 1000;
            case csFlagDef.enCHIP_KIND.CHIP_5: return 5000;
            }
        }
        else if(room == csFlagDef.en_BACCARATROOM.LARGE)
        {
            switch(enKind)
            {
            case csFlagDef.enCHIP_KIND.CHIP_1: return 1000;
            case csFlagDef.enCHIP_KIND.CHIP_2: return 100000;
            case csFlagDef.enCHIP_KIND.CHIP_3: return 10000000;
            case csFlagDef.enCHIP_KIND.CHIP_4: return 1000000000;
            // The largest chip, 100,000,000,000, is parsed from a string into decimal. In LARGE
            // each chip is worth 100 times the one before it.
            case csFlagDef.enCHIP_KIND.CHIP_5: return decimal.Parse("100000000000");
            }
        }

        return 0;
    }

    /// <summary>
    /// Continue 시 소진되는 루비개수
    /// </summary>
    public static int MG_CONTINUE_RUBY_NEED_CNT
    {
        // This is a fixed 10 rubies, independent of room or VIP level; ROULETTE_RUBY_NEED_CNT
        // below is also 10.
        get{return 10;}
    }
    /// <summary>
    /// VIP 등급별 인슈어런스 사용에 필요한 루비 개수
    /// </summary>
    public static int INSURANCE_USE_RUBY_NEED_CNT
    {
        get{
            // VIP levels 5 and 6 pay 30 rubies for insurance; every other level, including
            // out-of-range values, pays 50.
            if((csMyInvenData.VIP_LV == 5) || (csMyInvenData.VIP_LV == 6))
                return 30;

            return 50;
        }        
    }

    /// <summary>
    /// 룰렛 루비 필요개수
    /// </summary>
    public static int ROULETTE_RUBY_NEED_CNT
    {
        get{return 10;}
    }

    /// <summary>
    /// 베팅할수있는 Max, Min 베팅 금액
    /// </summary>
    /// <param name="nMax">ref Max.</param>
    /// <param name="nMin">ref Min.</param>
    public static void GetBatCoinRange(csFlagDef.en_BACCARATROOM room, ref int nMax, ref int nMin, ref int nTieMax, ref int nTieMin)
    {
        // All four values are ref outputs and every branch writes each of them; a room not listed
        // gets zeros.
        if(room == csFlagDef.en_BACCARATROOM.MINI)
        {
            nMax = 200;
            nMin = 1;

            nTieMax = 10;
            nTieMin = 1;
        }
        else if(room == csFlagDef.en_BACCARATROOM.MIDDLE)
        {
            nMax = 5000;
            nMin = 50;

            nTieMax = 500;
            nTieMin = 50;
        }
        else if(room == csFlagDef.en_BACCARATROOM.LARGE)
        {
            // In LARGE both maxima are -1 while the minima stay positive, so a caller must treat
            // -1 differently from an ordinary upper limit.
            nMax = -1;
            nMin = 1000;

            nTieMax = -1;
            nTieMin = 100;
        }
        else
        {
            nMax = 0;
            nMin = 0;

            nTieMax = 0;
            nTieMin = 0;
        }
    }

    /// <summary>
    /// fever  적용 확률
    /// </summary>
    /// <returns>적용 비율</returns>
    public static float GetFeverApplyPercent()
    {
        // Random.Range with int arguments excludes the upper bound, so nRand is 0 to 99 and each
        // value has 1% weight.
        int nRand = Random.Range(0, 100);

        // The resulting odds are 0.1, 0.2 and 0.3 at 30% each, 0.4 at 5% (90 to 94) and 0.5 at 5%
        // (95 to 99).
        if(nRand < 30)
            return 0.1f;
        else if(nRand < 60)
            return 0.2f;
        else if(nRand < 90)
            return 0.3f;
        else if(nRand < 95)
            return 0.4f;

        return 0.5f;
    }

    /// <summary>
    /// 유저 VIP 레벨 버프 적용 확률 받아옴
    /// </summary>
    /// <returns>적용 비율</returns>
    public static float GetBuffVIP(int nVIP)
    {
        // VIP level n from 0 to 6 gives n percent, so level 3 gives 0.03; any other level gives 0.
        switch(nVIP)
        {
        case 0: return 0.0f;
        case 1: return 0.01f;
        case 2: return 0.02f;
        case 3: return 0.03f;
        case 4: return 0.04f;
        case 5: return 0.05f;
        case 6: return 0.06f;
        }

        return 0.0f;
    }

    /// <summary>
    /// 럭키참 버프 강화 효율 확률
    /// </summary>
    /// <returns>The buff apply percent.</returns>
    public static float CharmBuff_ReinForcePercent(csFlagDef.BUFF_CHARM lv)
    {
        // LV_1 gives nothing. From LV_2 the rate falls in steps from 0.5 down to 0.05 at LV_19 and
        // LV_20, and an unlisted level gives 0.
        switch(lv)
        {
        case csFlagDef.BUFF_CHARM.LV_1: return 0f;
        case csFlagDef.BUFF_CHARM.LV_2: return 0.5f;
        case csFlagDef.BUFF_CHARM.LV_3: return 0.5f;
        case csFlagDef.BUFF_CHARM.LV_4: return 0.5f;
        case csFlagDef.BUFF_CHARM.LV_5: return 0.4f;
        case csFlagDef.BUFF_CHARM.LV_6: return 0.4f;
        case csFlagDef.BUFF_CHARM.LV_7: return 0.4f;
        case csFlagDef.BUFF_CHARM.LV_8: return 0.3f;
        case csFlagDef.BUFF_CHARM.LV_9: return 0.3f;
        case csFlagDef.BUFF_CHARM.LV_10: return 0.3f;
        case csFlagDef.BUFF_CHARM.LV_11: return 0.25f;
        case csFlagDef.BUFF_CHARM.LV_12: return 0.25f;
        case csFlagDef.BUFF_CHARM.LV_13: return 0.2f;
        case csFlagDef.BUFF_CHARM.LV_14: return 0.2f;
        case csFlagDef.BUFF_CHARM.LV_15: return 0.15f;
        case csFlagDef.BUFF_CHARM.LV_16: return 0.15f;
        case csFlagDef.BUFF_CHARM.LV_17: return 0.1f;
        case csFlagDef.BUFF_CHARM.LV_18: return 0.1f;
        case csFlagDef.BUFF_CHARM.LV_19: return 0.05f;
        case csFlagDef.BUFF_CHARM.LV_20: return 0.05f;
        }

        return 0f;
    }

    /// <summary>
    /// 럭키참 버프 적용 확률
    /// </summary>
    /// <returns>The buff apply percent.</returns>
    public static float IsApplyCharmBuffPercent(csFlagDef.BUFF_CHARM lv)
    {
        // The level's rate is returned on a 10% roll (values 0 to 9 out of 0 to 99) and 0
        // otherwise, so LV_10 yields 0.10 one time in ten.
        float fApplyP = GetCharmBuffApplyPercent(lv);

        if(Random.Range(0, 100) < 10)
            return fApplyP;

        return 0f;
    }
    /// <summary>
    /// 럭키참 버프 적용 확률
    /// </summary>
    /// <returns>The buff apply percent.</returns>
    public static float GetCharmBuffApplyPercent(csFlagDef.BUFF_CHARM lv)
    {
        // Rates grow by 0.01 per level up to LV_10, then by wider steps up to 0.50 at LV_20; an
        // unlisted level gives 0.
        switch(lv)
        {
        case csFlagDef.BUFF_CHARM.LV_1: return 0.01f;
        case csFlagDef.BUFF_CHARM.LV_2: return 0.02f;
        case csFlagDef.BUFF_CHARM.LV_3: return 0.03f;
        case csFlagDef.BUFF_CHARM.LV_4: return 0.04f;
        case csFlagDef.BUFF_CHARM.LV_5: return 0.05f;
        case csFlagDef.BUFF_CHARM.LV_6: return 0.06f;
        case csFlagDef.BUFF_CHARM.LV_7: return 0.07f;
        case csFlagDef.BUFF_CHARM.LV_8: return 0.08f;
        case csFlagDef.BUFF_CHARM.LV_9: return 0.09f;
        case csFlagDef.BUFF_CHARM.LV_10: return 0.10f;
        case csFlagDef.BUFF_CHARM.LV_11: return 0.12f;
        case csFlagDef.BUFF_CHARM.LV_12: return 0.14f;
        case csFlagDef.BUFF_CHARM.LV_13: return 0.17f;
        case csFlagDef.BUFF_CHARM.LV_14: return 0.20f;
        case csFlagDef.BUFF_CHARM.LV_15: return 0.24f;
        case csFlagDef.BUFF_CHARM.LV_16: return 0.28f;
        case csFlagDef.BUFF_CHARM.LV_17: return 0.33f;
        case csFlagDef.BUFF_CHARM.LV_18: return 0.38f;
        case csFlagDef.BUFF_CHARM.LV_19: return 0.44f;
        case csFlagDef.BUFF_CHARM.LV_20: return 0.50f;
        }

        return 0f;
    }

    /// <summary>
    /// 리퀴드 버프 적용 확율
    /// </summary>
    /// <returns>The buff apply percent.</returns>
    public static float GetLiquidBuffApplyPercent(double dTime)
    {
        // dTime is an OLE Automation date. The buff gives 0.1 until the current local time passes
        // it and 0 afterwards; equal times still give 0.1.
        System.DateTime nowTime = System.DateTime.FromOADate(dTime);
        if(System.DateTime.Compare(System.DateTime.Now, nowTime) > 0)
            return 0f;
        else
            return 0.1f;
    }

    /// <summary>
    /// 코인별 화폐단위로 변환 텍스트 리턴 함수
    /// </summary>
    /// <returns>The coins to text.</returns>
    /// <param name="dcCoins">Dc coins.</param>
    public static string GetCoinsToText(decimal dcCoins)
    {
        // Flooring drops any fraction so that ToString yields only digits, for example 1234.9
        // becomes "1234". The fixed digit positions used below depend on this.
        dcCoins = decimal.Floor(dcCoins);

        string strCoins = dcCoins.ToString();
        string strChangeCoin = string.Empty;

        // Korean groups digits in fours (만, 억, 조, 경, 해, 자, 양). Each branch puts the high part
        // before its unit, then up to two 4-digit groups with their units, then the remainder (from
        // 경 up, in this same form); zero groups are dropped. Example: 123456789 gives
        // "1억2345만6789"; 100000000 gives "1억".
        if (csOption.LANGUAGE == csFlagDef.en_LANG_KIND.KOR) {
            #region 한국어

            // A decimal cannot exceed about 7.9 × 10^28, so in this branch the high part before 양
            // is always a single digit.
            if (dcCoins >= 10000000000000000000000000000m) {
                // i_front_idx is the number of digits above the 28 covered by the two four-digit
                // groups and the tail, so a 29-digit value gives 1. Each lower branch uses the
                // same layout with 24, 20, 16, 12, 8 and 4.
                int i_front_idx = strCoins.Length - 28 - 0;
                string str_Coin_0 = strCoins.Substring(0, i_front_idx) + "양";
                string str_Coin_1 = strCoins.Substring(i_front_idx, 4);
                str_Coin_1 = int.Parse(str_Coin_1) == 0 ? string.Empty : int.Parse(str_Coin_1) + ("자");
                // Each group is read at a fixed offset, four digits at a time, so the positions
                // rely on strCoins being digits only.
                i_front_idx += 4;
                string str_Coin_2 = strCoins.Substring(i_front_idx, 4);
                str_Coin_2 = int.Parse(str_Coin_2) == 0 ? string.Empty : int.Parse(str_Coin_2) + ("해");
                i_front_idx += 4;
                string str_Coin_3 = strCoins.Substring(i_front_idx);
                // The tail goes through this method again, so its groups get their units too; a zero
                // tail prints nothing, not "0".
                str_Coin_3 = decimal.Parse(str_Coin_3) == 0 ? string.Empty : GetCoinsToText(decimal.Parse(str_Coin_3));
                // The high part, both groups and the tail are joined in order, and dropped zero
                // groups leave no gap. For example, 10^28 prints as "1양".
                strChangeCoin = str_Coin_0 + str_Coin_1 +   str_Coin_2 +   str_Coin_3;
            } else if (dcCoins >= 1000000000000000000000000m) {
                int i_front_idx = strCoins.Length - 24 - 0;
                string str_Coin_0 = strCoins.Substring(0, i_front_idx) + "자";
                string str_Coin_1 = strCoins.Substring(i_front_idx, 4);
                str_Coin_1 = int.Parse(str_Coin_1) == 0 ? string.Empty : int.Parse(str_Coin_1) + ("해");
                i_front_idx += 4;
                string str_Coin_2 = strCoins.Substring(i_front_idx, 4);
                str_Coin_2 = int.Parse(str_Coin_2) == 0 ? string.Empty : int.Parse(str_Coin_2) + ("경");
                i_front_idx += 4;
                string str_Coin_3 = strCoins.Substring(i_front_idx);
                str_Coin_3 = decimal.Parse(str_Coin_3) == 0 ? string.Empty : GetCoinsToText(decimal.Parse(str_Coin_3));
                strChangeCoin = str_Coin_0 + str_Coin_1 +   str_Coin_2 +   str_Coin_3;
            } else if (dcCoins >= 100000000000000000000m) {
                int i_front_idx = strCoins.Length - 20 - 0;
                string str_Coin_0 = strCoins.Substring(0, i_front_idx) + "해";
                string str_Coin_1 = strCoins.Substring(i_front_idx, 4);
                str_Coin_1 = int.Parse(str_Coin_1) == 0 ? string.Empty : int.Parse(str_Coin_1) + ("경");
                i_front_idx += 4;
                string str_Coin_2 = strCoins.Substring(i_front_idx, 4);
                str_Coin_2 = int.Parse(str_Coin_2) == 0 ? string.Empty : int.Parse(str_Coin_2) + ("조");
                i_front_idx += 4;
                string str_Coin_3 = strCoins.Substring(i_front_idx);
                // The remaining 12 digits are formatted by whichever lower branch fits their value
                // in the recursive call.
                str_Coin_3 = decimal.Parse(str_Coin_3) == 0 ? string.Empty : GetCoinsToText(decimal.Parse(str_Coin_3));
                strChangeCoin = str_Coin_0 + str_Coin_1 +   str_Coin_2 +   str_Coin_3;
            } else if (dcCoins >= 10000000000000000m) {
                int i_front_idx = strCoins.Length - 16 - 0;
                string str_Coin_0 = strCoins.Substring(0, i_front_idx) + "경";
                string str_Coin_1 = strCoins.Substring(i_front_idx, 4);
                str_Coin_1 = int.Parse(str_Coin_1) == 0 ? string.Empty : int.Parse(str_Coin_1) + ("조");
                i_front_idx += 4;
                string str_Coin_2 = strCoins.Substring(i_front_idx, 4);
                str_Coin_2 = int.Parse(str_Coin_2) == 0 ? string.Empty : int.Parse(str_Coin_2) + ("억");
                i_front_idx += 4;
                string str_Coin_3 = strCoins.Substring(i_front_idx);
                // For example, 10000000000000001 (17 digits) gives "1경", two dropped zero groups,
                // and the recursive result for the tail "00000001", which is "1". The result is
                // "1경1".
                str_Coin_3 = decimal.Parse(str_Coin_3) == 0 ? string.Empty : GetCoinsToText(decimal.Parse(str_Coin_3));
                strChangeCoin = str_Coin_0 + str_Coin_1 +   str_Coin_2 +   str_Coin_3;
            } else if (dcCoins >= 1000000000000m) {
                // For example, 1000000010000 has 13 digits, so the high part is "1" plus 조. The 억
                // group "0000" is dropped, the 만 group "0001" gives "1만", and the zero tail is
                // dropped, giving "1조1만".
                int i_front_idx = strCoins.Length - 12 - 0;
                string str_Coin_0 = strCoins.Substring(0, i_front_idx) + "조";
                string str_Coin_1 = strCoins.Substring(i_front_idx, 4);
                str_Coin_1 = int.Parse(str_Coin_1) == 0 ? string.Empty : int.Parse(str_Coin_1) + ("억");
                i_front_idx += 4;
                string str_Coin_2 = strCoins.Substring(i_front_idx, 4);
                str_Coin_2 = int.Parse(str_Coin_2) == 0 ? string.Empty : int.Parse(str_Coin_2) + ("만");
                i_front_idx += 4;
                string str_Coin_3 = strCoins.Substring(i_front_idx);
                // From 조 down, the tail has at most four digits, so it is printed as a plain int
                // without recursion. int.Parse also removes leading zeros, turning "0042" into 42.
                str_Coin_3 = int.Parse(str_Coin_3) == 0 ? string.Empty : int.Parse(str_Coin_3).ToString();
                strChangeCoin = str_Coin_0 + str_Coin_1 +   str_Coin_2 +   str_Coin_3;

            } else if (dcCoins >= 100000000m) {
                int i_front_idx = strCoins.Length - 8 - 0;
                string str_Coin_0 = strCoins.Substring(0, i_front_idx) + "억";
                string str_Coin_1 = strCoins.Substring(i_front_idx, 4);
                str_Coin_1 = int.Parse(str_Coin_1) == 0 ? string.Empty : int.Parse(str_Coin_1) + ("만");
                i_front_idx += 4;
                string str_Coin_2 = strCoins.Substring(i_front_idx);
                str_Coin_2 = int.Parse(str_Coin_2) == 0 ? string.Empty : int.Parse(str_Coin_2).ToString();
                strChangeCoin = str_Coin_0 + str_Coin_1 +   str_Coin_2;
            } else if (dcCoins >= 10000m) {
                // For example, 12345 gives "1만2345" and 10000 gives "1만"; values below 10000 are
                // returned as plain digits.
                int i_front_idx = strCoins.Length - 4 - 0;
                string str_Coin_0 = strCoins.Substring(0, i_front_idx) + "만";
                string str_Coin_1 = strCoins.Substring(i_front_idx);
                str_Coin_1 = int.Parse(str_Coin_1) == 0 ? string.Empty : int.Parse(str_Coin_1).ToString();
                strChangeCoin = str_Coin_0 + str_Coin_1;
            } else strChangeCoin = strCoins;
            #endregion
        } else if (csOption.LANGUAGE == csFlagDef.en_LANG_KIND.ENG) {
            #region 영어
            // Commas go in every three digits from the right: "1234567" gets one at index 4 and
            // then at index 1, giving "1,234,567". Three or fewer digits get none.
            for (int i = strCoins.Length - 3; i > 0; i -= 3) {
                strCoins = strCoins.Insert(i, ",");
            }
            strChangeCoin = strCoins;
            #endregion
        }

        // Any language other than Korean or English leaves strChangeCoin empty.
        return strChangeCoin;
    }

    /// <summary>
    /// 루비 구매 개수
    /// </summary>
    /// <returns>The count ruby purchase.</returns>
    /// <param name="nIDX">N indx.</param>
    public static int GetCountRubyPurchase(int nIDX)
    {
        // Ruby amounts are defined for purchase indexes 1 to 6; any other index gives 0.
        switch(nIDX)
        {
        // 루비는 IDX가 1부터 셈.
        case 1: return 10;
        case 2: return 50;
        case 3: return 110;
        case 4: return 360;
        case 5: return 650;
        case 6: return 1400;
        }

        return 0;
    }
    /// <summary>
    /// 패키지별 루비 획득 개수
    /// </summary>
    /// <returns>The ruby purchase package.</returns>
    /// <param name="nIDX">N indx.</param>
    public static int GetCountRubyPurchase_Package(int nIDX)
    {
        // Only package indexes 1 to 4 are defined; other indexes give 0, here and in the two
        // package tables below.
        switch(nIDX)
        {
        case 1: return 50;
        case 2: return 110;
        case 3: return 230;
        case 4: return 360;
        }

        return 0;
    }
    /// <summary>
    /// ADV 럭키참 카드 개수(패키지)
    /// </summary>
    /// <returns>The count AD vcharm card purchase package.</returns>
    /// <param name="nIDX">N indx.</param>
    public static int GetCountADVCharmCardPurchase_Package(int nIDX)
    {
        switch(nIDX)
        {
        // The card counts for package indexes 1 to 4 are 1, 2, 5 and 8.
        case 1: return 1;
        case 2: return 2;
        case 3: return 5;
        case 4: return 8;
        }

        return 0;
    }
    /// <summary>
    /// 패키지 구매별 코인 획득
    /// </summary>
    /// <returns>The count gold purchase package.</returns>
    /// <param name="nIDX">N indx.</param>
    public static decimal GetCountGoldPurchase_Package(int nIDX)
    {
        // Coin rewards are decimal literals, for example package 3 gives 1,700,000,000.
        switch(nIDX)
        {
        case 1: return 200000000.0m;
        case 2: return 500000000.0m;
        case 3: return 1700000000.0m;
        case 4: return 3000000000.0m;
        }

        return 0;
    }

    /// <summary>
    /// 루비 구매시 패키지 할인 % 리턴함수(표기만 사용됨)
    /// </summary>
    /// <returns>The sale percent ruby.</returns>
    /// <param name="nIDX">N indx.</param>
    public static int GetSalePercentRuby(int nIDX)
    {
        // Only ruby indexes 3 to 6 carry a discount, from 10 to 40 percent in steps of 10. Indexes
        // 1 and 2, and any other index, show 0.
        switch(nIDX)
        {
        // 루비는 IDX가 1부터 셈.
        case 3: return 10;
        case 4: return 20;
        case 5: return 30;
        case 6: return 40;
        }

        return 0;
    }

    /// <summary>
    /// 타이 완료 VIP 포인트별 코인 보상 리턴
    /// </summary>
    /// <returns>The tie complete gain coin.</returns>
    /// <param name="nIdx">N index.</param>
    public static double GetTieCompleteGainCoin(csFlagDef.en_BACCARATROOM room, int nIdx)
    {
        // Only indexes 6, 7 and 8 pay, and each room pays ten times the room before it. For
        // example, index 7 gives 500000 in MINI and 5000000 in MIDDLE; every other case returns 0.
        if(room == csFlagDef.en_BACCARATROOM.MINI)
        {
            switch(nIdx)
            {
            case 6:  return 100000;
            case 7:  return 500000;
            case 8:  return 1000000;
            }

        }
        else if(room == csFlagDef.en_BACCARATROOM.MIDDLE)
        {
            switch(nIdx)
            {
            case 6:  return 1000000;
            case 7:  return 5000000;
            case 8:  return 10000000;
            }
        }
        else if(room == csFlagDef.en_BACCARATROOM.LARGE)
        {
            switch(nIdx)
            {
            case 6:  return 10000000;
            case 7:  return 50000000;
            case 8:  return 100000000;
            }
        }

        return 0;
    }
}
