using UnityEngine;
using System;
using System.Collections;

public class cSMGGameChipText : MonoBehaviour
{
    private GameObject m_ObjTieMGMng = null;
    private csTieMiniGame m_csComTieMGMng;

    /// <summary>
    /// Last total shown, in TotalAccrueCoins units; labels display it multiplied by 1000.
    /// </summary>
    private decimal m_dcNowCoins = 0;
    private bool m_bIsChanging = false;

	// Use this for initialization
	void Start()
    {
        m_ObjTieMGMng = GameObject.Find("TieMGMng");
        if (m_ObjTieMGMng == null)
        {
            Debug.LogError("TieMGMng is null", transform);
        }

        m_csComTieMGMng = m_ObjTieMGMng.GetComponent<csTieMiniGame>();
        if (m_csComTieMGMng == null)
        {
            Debug.LogError("csTieMiniGame is null", transform);
        }

        // 첫 표시 (OnEnable 이 Start 보다 먼저 불린다)
        OnEnable();
	}

    void OnEnable()
    {
        // Unity stops coroutines on disable, so the flag is reset here. On the first enable Start
        // hasn't run yet, so the component is still null and Start calls this again.
        m_bIsChanging = false;

        if (m_csComTieMGMng)
        {
            m_dcNowCoins = m_csComTieMGMng.TotalAccrueCoins;

            if (GetComponent<UILabel>())
            {
                GetComponent<UILabel>().text = ( csNumericaDef.GetCoinsToText(m_csComTieMGMng.TotalAccrueCoins * 1000) + csLanguageMng.GetText("T_178") );

                // An empty formatted amount is shown as "0" plus the suffix.
                if(GetComponent<UILabel>().text.Length == 0) 
                {
                    GetComponent<UILabel>().text = "0" + csLanguageMng.GetText("T_178");
                }
            }
        }
    }

	void Update()
    {
        // 첫시작 제외
        if (m_bIsChanging == false && m_dcNowCoins != m_csComTieMGMng.TotalAccrueCoins)
        {
            m_bIsChanging = true;
            StartCoroutine(Co_ChangeCoins(m_dcNowCoins * 1000, m_csComTieMGMng.TotalAccrueCoins * 1000.0m));
            m_dcNowCoins = m_csComTieMGMng.TotalAccrueCoins;
        }
	}

    IEnumerator Co_ChangeCoins( decimal dcFrom, decimal dcTo )
    {
        // A lower or equal target is shown at once.
        if(dcFrom < dcTo)
        {
            decimal dcGap = dcTo - dcFrom;

            // Step is a tenth of the gap, rounded, at least 1, e.g. 0 to 5000 steps 500 per frame
            // over ten frames.
            decimal dcTemp = dcGap * (decimal)0.1;

            decimal dcCnt = Math.Round(dcTemp, 0);
            decimal dcIncrease = dcCnt == 0 ? 1 : dcCnt;

            while (dcFrom <= dcTo)
            {
                dcFrom += dcIncrease;
                if(dcFrom > dcTo)
                {
                    dcFrom = dcTo;
                }

                GetComponent<UILabel>().text = csNumericaDef.GetCoinsToText(dcFrom) + csLanguageMng.GetText("T_178");

                if(dcFrom == dcTo)
                {
                    break;
                }

                yield return null;
            }
        }
        else
        {
            GetComponent<UILabel>().text = csNumericaDef.GetCoinsToText(dcTo) + csLanguageMng.GetText("T_178");
        }

        m_bIsChanging = false;
    }
}
