using UnityEngine;

/// <summary>
/// Keeps the selected config tab across scene loads because it is static.
/// </summary>
public class csOptionManager : MonoBehaviour 
{
	static csFlagDef.en_CONFIG_TAP		m_enSelTap;
	public static csFlagDef.en_CONFIG_TAP	SELECTED_TAP
	{
		get { return m_enSelTap; }
		set { m_enSelTap = value; }
	}

	void Start()
	{
		// Falls back to OPTION only when no tab was chosen, and keeps an earlier choice.
		m_enSelTap = (m_enSelTap == csFlagDef.en_CONFIG_TAP.NONE) ? csFlagDef.en_CONFIG_TAP.OPTION : m_enSelTap;
	}
}
