/*
 * Sets the ad button's label to the waiting text or the ready text, using the same count and
 * cooldown checks as the button that enables it. If no views are left on enable, the waiting text
 * is set and no loop starts.
 */
using UnityEngine;
using System.Collections;

public class csTxtUnityAdsBtOK : MonoBehaviour
{
    void OnEnable()
    {
        if (csMyInvenData.MovieNowCnt == 0)
        {
            GetComponent<UILabel>().text = csLanguageMng.GetText("T_372");
            return;
        }

        // Restarting the loop keeps only one loop running per enable.
        StopCoroutine("Co_RemainTime");
        StartCoroutine("Co_RemainTime");
    }
	
	IEnumerator Co_RemainTime()
    {
        while(true)
        {
            if (csMyInvenData.MovieNowCnt <= 0)
            {
                GetComponent<UILabel>().text = csLanguageMng.GetText("T_372");
            }
            else
            {
                System.TimeSpan ts_remains = System.DateTime.Now - csPopupUnityAds.m_dtLastShowTime;

                // The same sum as the button: delay minutes times 60, minus the seconds since the
                // last ad.
                int nGap = (int)(double.Parse(csMyInvenData.MovieDelayMinutes) * 60f - ts_remains.TotalSeconds);

                if (nGap > 0)
                {
                    GetComponent<UILabel>().text = csLanguageMng.GetText("T_372");
                    // Rechecks once per second while waiting, and every frame once the delay has
                    // passed.
                    yield return new WaitForSeconds(1f);
                }
                else
                {
                    GetComponent<UILabel>().text = csLanguageMng.GetText("T_365");
                }
            }
            yield return null;
        }		
    }
}
