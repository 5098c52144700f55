/*
 * Shows how many ad views remain, together with an mm:ss countdown to the next ad, a ready text,
 * or the waiting text once no views are left. The loop starts on enable only when views remain.
 */
using UnityEngine;
using System;
using System.Collections;

public class csTxtUnityAdsTime : MonoBehaviour
{
    void OnEnable()
    {
        // With no views left at enable, the label keeps whatever text it had.
        if (csMyInvenData.MovieNowCnt == 0)
            return;

        if(csMyInvenData.MovieNowCnt > 0)
            StartCoroutine("Co_RemainTime");
    }

    IEnumerator Co_RemainTime()
    {
        while (true)
        {
            if (csMyInvenData.MovieNowCnt <= 0)
            {
                GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_368"), csMyInvenData.MovieNowCnt, csLanguageMng.GetText("T_372"));
            }
            else
            {
                System.TimeSpan ts_remains = System.DateTime.Now - csPopupUnityAds.m_dtLastShowTime;

                // Example: a delay of "5" with 115 seconds since the last ad gives a gap of 185
                // seconds.
                int nGap = (int)(double.Parse(csMyInvenData.MovieDelayMinutes) * 60 - ts_remains.TotalSeconds);

                if (nGap > 0)
                {
                    // Example: a gap of 185 seconds gives 3 minutes and 5 seconds, shown as
                    // "03:05".
                    int nM = nGap / 60;
                    int nS = nGap % 60;
                    GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_368"), csMyInvenData.MovieNowCnt, nM.ToString("D2") + ":" + nS.ToString("D2"));
                    // The countdown is updated once per second; once the delay has passed, the
                    // loop checks every frame.
                    yield return new WaitForSeconds(1f);
                }
                else
                {
                    GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_368"), csMyInvenData.MovieNowCnt, csLanguageMng.GetText("T_374"));
                }
            }
            yield return null;
        }
    }
}
