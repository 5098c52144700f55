/*
 * Water balloon reward for a box. Besides the shared sprite flip and rising icon, a real open
 * plays an open-box effect and then opens the scene's photo object. Open looks up the photo by
 * name before starting the coroutine. Open_Fake neither calls the base open nor touches the photo.
 */
using UnityEngine;
using System.Collections;

public class csMGBox_WaterBalloon : csMGBox {

    /// <summary>
    /// Set in Open and used throughout Co_Open, which needs it to be non-null.
    /// </summary>
    csMGPhoto m_csComPhoto;
    
    public override void Open()
    {
        base.Open();

        GameObject objPhoto = GameObject.Find("photo");
        if (objPhoto == null)
        {
            Debug.LogError("photo object is null", transform);
        }
        m_csComPhoto = objPhoto.GetComponent<csMGPhoto>();

        StartCoroutine(Co_Open());
    }
    public override void Open_Fake()
    {
        StartCoroutine(Co_OpenFake());
    }

    IEnumerator Co_Open()
    {
        // show click effect
        ShowEffect_OpenBox();

        // gacha open animation
        for (int i = 2; i <= 3; i++)
        {
            // Shows icon_bomulbox_2 and then _3 for 0.05 s each.
            GetComponent<UISprite>().spriteName = "icon_bomulbox_" + i;
            yield return new WaitForSeconds(0.05f);
        }

        m_ComReward.spriteName = "minigameicon_bullon01";
        m_ComReward.enabled = true;
        m_ComReward.transform.localPosition = new Vector3(0.0f, 30.0f, 0.0f);
        float fSpeed = 500.0f;
        while (true)
        {
            // The icon rises 500 units per second from 30 and is clamped at 65.
            m_ComReward.transform.localPosition += new Vector3(0.0f, Time.deltaTime * fSpeed, 0.0f);
            if (m_ComReward.transform.localPosition.y >= 65.0f)
            {
                m_ComReward.transform.localPosition = new Vector3(0.0f, 65.0f, 0.0f);
                break;
            }

            yield return null;
        }
        
        // The box counts as opened here, before the photo sequence, so m_bOpening is already false
        // while the photo is still opening.
        m_bOpening = false;

        // After a 1 s pause, waits for any photo opening already in progress, then opens the photo
        // and waits for that opening to finish.
        yield return new WaitForSeconds(1.0f);

        while(m_csComPhoto.IsOpening)
        {
            yield return null;
        }

        m_csComPhoto.Open();

        while (m_csComPhoto.IsOpening)
        {
            yield return null;
        }

    }

    IEnumerator Co_OpenFake()
    {
        // gacha open animation
        for (int i = 2; i <= 3; i++)
        {
            GetComponent<UISprite>().spriteName = "icon_bomulbox_" + i;
            yield return new WaitForSeconds(0.05f);
        }

        m_ComReward.spriteName = "minigameicon_bullon01";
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
