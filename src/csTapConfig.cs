/*
 * A single tab button of the config popup. Start chooses its tab from the object name and finds
 * the popup. A press sends the object's name to the popup's ClickButton, which changes the
 * selected tab. Update then sets this button's sprite to on or off whenever the popup's selection
 * changes.
 */
using UnityEngine;

public class csTapConfig : MonoBehaviour {

	csFlagDef.en_CONFIG_TAP m_enTap, m_enNowSelTap;
	
	csPopupConfig m_ComConfig = null;	
	//--
	void Start () 
	{
		// The name is checked for "option" first, so a name with both words maps to OPTION; a name
		// with neither leaves the tab at NONE.
		if(transform.name.Contains("option"))    
		{
			m_enTap = csFlagDef.en_CONFIG_TAP.OPTION;
		}		
		else if(transform.name.Contains("gameinfo"))    
		{
			m_enTap = csFlagDef.en_CONFIG_TAP.GAMEINFO;
		}	
		//--
		Transform objParent = GetPopupBase();
        if (objParent == null)
        {
            Debug.LogError("PopupBase is null", transform);
            return;
        }

		m_ComConfig = objParent.GetComponent<csPopupConfig>();
		
        if (m_ComConfig == null)
        {
            Debug.LogError("csPopupConfig is null", transform);
            return;
        }
	}
	
	void Update () 
	{
		// m_enNowSelTap starts at NONE, so the first frame with a found popup always sets the
		// sprite.
		if(m_ComConfig && (m_ComConfig.SELTAP_CONFIG != m_enNowSelTap))
		{
			m_enNowSelTap = m_ComConfig.SELTAP_CONFIG;
			
			ChangeSprite();
		}
	}
	
	Transform GetPopupBase()
	{
		csPopupBase popup = transform.GetComponentInParent<csPopupBase>();

        if (popup == null)
        {
            return null;
        }

        return popup.transform;
	}	
	
	void ChangeSprite()
	{
		if(m_enTap != m_enNowSelTap)
		{
			GetComponent<UISprite>().spriteName = "tab_off";
		}
		else
		{	
			GetComponent<UISprite>().spriteName = "tab_on";
		}
	}
	
	/// <summary>
	/// Acts only on press-down. ClickButton changes the tab only when the object's name contains
	/// bt_tap_option or bt_tap_gameinfo, and a name containing bt_close would close the popup
	/// instead.
	/// </summary>
	void OnPress(bool isPress)
	{
		if(isPress)
		{
			m_ComConfig.SendMessage("ClickButton", transform.name);
		}
	}	
}
