/*
 * Shows this page's sprite only while its number, parsed from an object name like '2_page',
 * matches the popup's selected tab. The sprite changes only on frames where the selection changes,
 * starting from the enum's zero value.
 */
using UnityEngine;

public class csPageHowToGame : MonoBehaviour {

	private csPopupHowToGame m_ComPopup;
	private csFlagDef.en_HOWTOGAME_TAB m_enNowTab;
	private csFlagDef.en_HOWTOGAME_TAB m_enMyTab;

	void Start () {
		m_ComPopup = FindObjectOfType<csPopupHowToGame>();

		m_enMyTab = (csFlagDef.en_HOWTOGAME_TAB)
			int.Parse(name.Replace("_page", string.Empty));
	}

	void Update () {
		if (m_enNowTab != m_ComPopup.SELTAP_HOWTOGAME)
		{
			m_enNowTab = m_ComPopup.SELTAP_HOWTOGAME;
			GetComponent<UISprite>().enabled = (m_enMyTab == m_enNowTab)?
				true : false;
		}
	}
}
