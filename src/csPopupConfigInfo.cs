/*
 * Shows either the option panel or the game-info panel of the config popup. Start finds both child
 * panels and the csPopupConfig on the nearest csPopupBase at or above this object. Update compares
 * the popup's selected tab with the last one it saw and switches the active panel only when the
 * tab changes.
 */
using UnityEngine;

public class csPopupConfigInfo : MonoBehaviour 
{
	/// <summary>
	/// Starts at NONE, the enum's zero value, so the first Update after the popup is found always
	/// applies its current tab.
	/// </summary>
	csFlagDef.en_CONFIG_TAP m_enNowSelTap;

	Transform m_Option, m_GameInfo;
		
	csPopupConfig m_ComConfig = null;
	//--
	void Start () 
	{
		m_Option 	= transform.FindChild("option");
		m_GameInfo 	= transform.FindChild("gameinfo");

        Transform objParent = GetPopupBase();
        if (objParent == null)
        {
            Debug.LogError("PopupBase is null", transform);
            return;
        }

        m_ComConfig = objParent.GetComponent<csPopupConfig>();

        if (m_ComConfig == null)
        {
            Debug.LogError("csPopupVIP is null", transform);
            return;
        }
	}
	
	void Update () 
	{
		if(m_ComConfig && (m_ComConfig.SELTAP_CONFIG != m_enNowSelTap))
		{
			m_enNowSelTap = m_ComConfig.SELTAP_CONFIG;
			
			ChangeActiveInfo();
		}
	}
	
	Transform GetPopupBase()
	{
		// GetComponentInParent also checks this object itself before walking up the parents.
		csPopupBase popup = transform.GetComponentInParent<csPopupBase>();

        if (popup == null)
        {
            return null;
        }

        return popup.transform;
	}
	
	void ChangeActiveInfo()
	{   
		// NONE matches no case, so both panels stay as they were.
		switch(m_enNowSelTap)
		{
			case csFlagDef.en_CONFIG_TAP.OPTION:
					m_Option.gameObject.SetActive(true);
					m_GameInfo.gameObject.SetActive(false);
				break;
			case csFlagDef.en_CONFIG_TAP.GAMEINFO:
					m_Option.gameObject.SetActive(false);
					m_GameInfo.gameObject.SetActive(true);
					
				break;
		}		
	}
} 
