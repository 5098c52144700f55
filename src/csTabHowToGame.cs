/*
 * Disables this tab's button while its number, parsed from a name like '2_tab', is the popup's
 * selected tab, and enables it otherwise. The button changes only on frames where the selection
 * changes.
 */
using UnityEngine;

public class csTabHowToGame : MonoBehaviour {

	private csPopupHowToGame m_ComPopup;
	private csFlagDef.en_HOWTOGAME_TAB m_enNowTab;
	private csFlagDef.en_HOWTOGAME_TAB m_enMyTab;

	void Start () {
		m_ComPopup = FindObjectOfType<csPopupHowToGame>();

		m_enMyTab = (csFlagDef.en_HOWTOGAME_TAB)
			int.Parse(name.Replace("_tab", string.Empty));
	}

	void Update () {
		if (m_enNowTab != m_ComPopup.SELTAP_HOWTOGAME)
		{
			m_enNowTab = m_ComPopup.SELTAP_HOWTOGAME;
			GetComponent<UIButton>().isEnabled = (m_enMyTab == m_enNowTab)?
				false : true;
		}
	}
}
