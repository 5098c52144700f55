/*
 * Ink balloon reward for a box. Open calls the base open and Open_Fake skips it; both then run the
 * same animation. The box sprite flips through two frames, the ink balloon icon rises from y 30 to
 * 65, and then m_bOpening is cleared.
 */
using UnityEngine;
using System.Collections;

public class csMGBox_InkBalloon : csMGBox
{
    public override void Open()
    {
        base.Open();
        StartCoroutine(Co_Open());
    }
    public override void Open_Fake()
    {
        StartCoroutine(Co_OpenFake());
    }

    /// <summary>
    /// Co_Open and Co_OpenFake have identical bodies; a real open differs only by the base call
    /// made in Open.
    /// </summary>
    IEnumerator Co_Open()
    {
        // gacha open animation
        for (int i = 2; i <= 3; i++)
        {
            GetComponent<UISprite>().spriteName = "icon_bomulbox_" + i;
            yield return new WaitForSeconds(0.05f);
        }

        m_ComReward.spriteName = "minigameicon_bullon02";
        m_ComReward.enabled = true;
        m_ComReward.transform.localPosition = new Vector3(0.0f, 30.0f, 0.0f);
        float fSpeed = 500.0f;
        // At 500 units per second the climb from 30 to 65 takes about 0.07 s, and the final
        // position is clamped to exactly 65.
        while (true)
        {
            m_ComReward.transform.localPosition += new Vector3(0.0f, Time.deltaTime * fSpeed, 0.0f);
            if (m_ComReward.transform.localPosition.y >= 65.0f)
            {
                m_ComReward.transform.localPosition = new Vector3(0.0f, 65.0f, 0.0f);
                break;
            }

            yield return null;
        }

        m_bOpening = false;

        yield return null;
    }

    IEnumerator Co_OpenFake()
    {
        // gacha open animation
        for (int i = 2; i <= 3; i++)
        {
            GetComponent<UISprite>().spriteName = "icon_bomulbox_" + i;
            yield return new WaitForSeconds(0.05f);
        }

        m_ComReward.spriteName = "minigameicon_bullon02";
        m_ComReward.enabled = true;
        m_ComReward.transform.localPosition = new Vector3(0.0f, 30.0f, 0.0f);
        float fSpeed = 500.0f;
        while (true)
        {
            m_ComReward.transform.localPosition += new Vector3(0.0f, Time.deltaTime * fSpeed, 0.0f);
            if (m_ComReward.transform.localPosition.y >= 65.0f)
            {
                m_ComReward.transform.localPosition = new Vector3(0.0f, 65.0f, 0.0f);
                break;
            }

            yield return null;
        }

        m_bOpening = false;

        yield return null;
    }

}
