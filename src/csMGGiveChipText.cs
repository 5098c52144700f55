/*
 * Keeps a label showing the manager's total accrued coins times 1000, and rebuilds the text only
 * when the total changes between frames.
 */
using UnityEngine;

public class csMGGiveChipText : MonoBehaviour {
    csTieMiniGame m_csComTieMGMng;
    /// <summary>
    /// Starts at zero, so the label keeps its authored text while the total is zero. For example, a
    /// total of 0.5 shows as 500 followed by the T_178 text.
    /// </summary>
    decimal m_dcNowCoins;

    void Start()
    {
        GameObject objTieMGMng = GameObject.Find("TieMGMng");
        if (objTieMGMng == null)
        {
            Debug.LogError("TieMGMng is null", transform);
        }
        m_csComTieMGMng = objTieMGMng.GetComponent<csTieMiniGame>();
        if (m_csComTieMGMng == null)
        {
            Debug.LogError("csTieMiniGame is null", transform);
        }
    }

    void Update()
    {
        if (m_dcNowCoins != m_csComTieMGMng.TotalAccrueCoins)
        {
            m_dcNowCoins = m_csComTieMGMng.TotalAccrueCoins;
            GetComponent<UILabel>().text = csNumericaDef.GetCoinsToText(m_dcNowCoins * 1000) + csLanguageMng.GetText("T_178");
        }
    }
}
