/*
 * Game chip reward for a box. Open calls the base open and then starts an animation that flips the
 * box sprite through two frames, raises the chip icon from y 30 to 65 and labels it with a coin
 * amount read from the scene manager. Open_Fake plays the same animation without the label and
 * without calling the base open. Both coroutines clear m_bOpening once the icon stops.
 */
using UnityEngine;
using System.Collections;

public class csMGBox_GameChip : csMGBox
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

    IEnumerator Co_Open()
    {
        // The manager is found by object name on every open, and the amount is read before the
        // animation starts.
        GameObject objMGMng = GameObject.Find("TieMGMng");
        decimal dcCoins = objMGMng.GetComponent<csTieMiniGame>().GetAddAccrueCoins();

        // gacha open animation
        for (int i = 2; i <= 3; i++)
        {
            GetComponent<UISprite>().spriteName = "icon_bomulbox_" + i;
            yield return new WaitForSeconds(0.05f);
        }

        m_ComReward.spriteName = "minigameicon_chip";
        m_ComReward.enabled = true;
        m_ComReward.transform.localPosition = new Vector3(0.0f, 30.0f, 0.0f);
        // The decimal amount is scaled by 1000 for display; for example, 0.25 coins shows as 250
        // followed by the T_178 text.
        decimal dcGainChip = dcCoins * 1000.0M;
        m_ComChip.enabled = true;
        m_ComChip.text = csNumericaDef.GetCoinsToText(dcGainChip) + csLanguageMng.GetText("T_178");
        float fSpeed = 500.0f;
        // The icon rises 500 units per second, so the 35-unit climb from 30 to 65 takes about 0.07
        // s. The last step is clamped to exactly 65.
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

        m_ComReward.spriteName = "minigameicon_chip";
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

        // Cleared here, once the icon stops, just as in the real open.
        m_bOpening = false;

        yield return null;
    }

}
