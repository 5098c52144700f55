/*
 * Shows a network wait overlay while csWWWiki.REQ is true. The touch background appears at once
 * but almost fully transparent. The spinner, its text and a half-opaque background appear only
 * after the request has run for more than two seconds.
 */
using UnityEngine;

public class csPopupMng_NetLoading_InGame : MonoBehaviour
{
    Transform m_Group_NetLoading;
    Transform m_Group_TouchBG;
    Transform m_Group_Ani_Loading;
    Transform txt_loading;
    bool m_bNetReq;
    float fStartTime;

    // Use this for initialization
    void Start()
    {
        m_bNetReq = false;
        fStartTime = 0f;
        // Looks up the children under the parent's Group_Net_Loading, and all of them start
        // hidden.
        m_Group_NetLoading = transform.parent.FindChild("Group_Net_Loading");
        m_Group_TouchBG = m_Group_NetLoading.FindChild("touch_bg");
        m_Group_Ani_Loading = m_Group_NetLoading.FindChild("ani_loading");
        txt_loading = m_Group_NetLoading.FindChild("txt_loading");
        m_Group_NetLoading.gameObject.SetActive(false);
        m_Group_TouchBG.gameObject.SetActive(false);
        m_Group_Ani_Loading.gameObject.SetActive(false);
        txt_loading.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Re-enabling restarts the two-second wait for a request that is already running.
        fStartTime = 0f;
    }
	// Update is called once per frame
	void Update () 
	{
		// When REQ changes, the timer resets; for a starting request it is set to the current time
		// just below.
		if(m_bNetReq != csWWWiki.REQ)
		{
            fStartTime = 0f;
			if(m_bNetReq == true)
			{
				fStartTime = Time.time;
			}

			m_bNetReq = csWWWiki.REQ;
			m_Group_NetLoading.gameObject.SetActive(m_bNetReq);
			m_Group_TouchBG.gameObject.SetActive(m_bNetReq);
        }

		bool ViewLoadingCircle = false;
		if(m_bNetReq == true)
		{
			if(fStartTime == 0f)
			{
				fStartTime = Time.time;
			}

			// E.g. a request starting at Time.time 10.0 shows the circle on frames after 12.0.
			float ElapsedTime = Time.time - fStartTime;
			if(ElapsedTime > 2f) 
			{
				ViewLoadingCircle = true;
			}
		}

		m_Group_TouchBG.GetComponent<UISprite>().color = (ViewLoadingCircle == true) ? new Color(1f, 1f, 1f, .5f) : new Color(1f, 1f, 1f, .003921569f);
		m_Group_Ani_Loading.gameObject.SetActive(ViewLoadingCircle);
		txt_loading.gameObject.SetActive(ViewLoadingCircle);

	}
}
