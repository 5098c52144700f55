/*
 * Keeps the watch-ad OK button disabled until the player has ad views left and the set delay since
 * the last shown ad has passed. A click is passed on to the parent through SendParent_Click.
 */
using UnityEngine;
using System.Collections;

public class csBtUnityAdsOK : csBtPopup
{
    public void OnClick()
    {
        base.OnClick();
        SendParent_Click(transform);
    }    

    void OnEnable()
    {
        // With a count of zero the loop is not started, and the button is turned off.
        if (csMyInvenData.MovieNowCnt == 0)
        {
            GetComponent<UIButton>().isEnabled = false;
            return;
        }

        // Stopping the loop first keeps only one loop running when the object is enabled again.
        StopCoroutine("Co_RemainTime");
        StartCoroutine("Co_RemainTime");
    }
    
    IEnumerator Co_RemainTime()
    {
        while (true)
        {
            if (csMyInvenData.MovieNowCnt <= 0)
            {
                GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                System.TimeSpan ts_remains = System.DateTime.Now - csPopupUnityAds.m_dtLastShowTime;

                // The delay is stored as a string of minutes. Example: "5" with 120 seconds since
                // the last ad gives 300 - 120 = 180 seconds left, so the button stays off. Before
                // any ad, the last time is DateTime.MinValue, so the gap is hugely negative and
                // the button is on.
                int nGap = (int)(double.Parse(csMyInvenData.MovieDelayMinutes) * 60f - ts_remains.TotalSeconds);

                if (nGap > 0)
                {
                    GetComponent<UIButton>().isEnabled = false;
                    // While waiting the loop checks once per second; once the delay has passed it
                    // checks every frame.
                    yield return new WaitForSeconds(1f);
                }
                else
                {
                    GetComponent<UIButton>().isEnabled = true;
                }
            }

            yield return null;
        }
    }
}
