using UnityEngine;

public class csPopupMng_NetLoading : MonoBehaviour {

	Transform m_Group_NetLoading;
	Transform m_Group_TouchBG;


	/// <summary>
	/// Last seen value of csWWWiki.REQ, so the groups are toggled only when that flag changes.
	/// </summary>
	bool m_bNetReq = false;


	// Use this for initialization
	void Start () {
		m_bNetReq = false;
	
		// Found as a sibling under the parent; both groups start hidden.
		m_Group_NetLoading = transform.parent.FindChild("Group_Net_Loading");
		m_Group_TouchBG = m_Group_NetLoading.FindChild("touch_bg");
		m_Group_NetLoading.gameObject.SetActive( false );
		m_Group_TouchBG.gameObject.SetActive( false );
	}
	
	// Update is called once per frame
	void Update () {
		if( m_bNetReq != csWWWiki.REQ )
		{
			m_bNetReq = csWWWiki.REQ;
			
			// Shown while a request is flagged, hidden once it clears.
			m_Group_NetLoading.gameObject.SetActive( m_bNetReq );
			m_Group_TouchBG.gameObject.SetActive( m_bNetReq );
		}
	}
}
