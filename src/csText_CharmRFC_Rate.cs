/*
 * Writes the chance for the next level straight into the UILabel, using T_235 for NORMAL and T_234
 * for ADVANCE. For ADVANCE the rate is doubled, so 0.25 shows 25 or 50.
 */
using UnityEngine;

public class csText_CharmRFC_Rate : csTextEx
{
    protected override void SetText()
    {
        csFlagDef.BUFF_CHARM NEXT_LV = csMyInvenData.BUFF_CHARM + 1;

        int nVal = 0;
        if (csCharmRFCMng.RFC_KIND == csFlagDef.en_CHARM_RFC_KIND.NORMAL)
        {
            nVal = Mathf.RoundToInt(csNumericaDef.CharmBuff_ReinForcePercent(NEXT_LV) * 100.0f);
        }
        else if (csCharmRFCMng.RFC_KIND == csFlagDef.en_CHARM_RFC_KIND.ADVANCE)
        {
            nVal = Mathf.RoundToInt(csNumericaDef.CharmBuff_ReinForcePercent(NEXT_LV) * 100.0f * 2.0f);
        }

        Clear_AddArgs(nVal.ToString());

        string strLANG = string.Empty;
        if (csCharmRFCMng.RFC_KIND == csFlagDef.en_CHARM_RFC_KIND.NORMAL)
        {
            strLANG = csLanguageMng.GetText("T_235");
        }
        else if (csCharmRFCMng.RFC_KIND == csFlagDef.en_CHARM_RFC_KIND.ADVANCE)
        {
            strLANG = csLanguageMng.GetText("T_234");
        }

        // Split always returns at least one piece, so the template is formatted whenever an
        // argument exists; it must reference only {0}, because string.Format throws otherwise.
        int i = strLANG.Split('{').Length;
        if (i > 0 && m_ArrArgs.Count > 0)
        {
            strLANG = string.Format(strLANG, m_ArrArgs.ToArray());
        }
        
        GetComponent<UILabel>().text = strLANG;
    }
}
