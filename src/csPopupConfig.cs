/*
 * Runs a config popup with two tabs. The tab buttons only store the selected tab, and the panel
 * and tab components read it every frame. Closing saves the config first. In the in-game scene, if
 * the dealer ment option changed while the popup was open, the ment sound bundle is unloaded and
 * reloaded, and the popup closes only after the loader reports it is loaded.
 */
using System.Collections;
using UnityEngine;

public class csPopupConfig : csPopupBase
{
	Transform m_ObjTouchBG = null;

	csFlagDef.en_CONFIG_TAP m_enSelTapConfig = csFlagDef.en_CONFIG_TAP.OPTION;	
    /// <summary>
    /// Dealer ment option captured in ShowPopup and compared against the current option on close to
    /// detect a change.
    /// </summary>
    csFlagDef.en_OPT_DEALER_MENT m_enPrevDM;
    // True while the ment bundle reloads before closing; further close presses are ignored.
    bool m_bRebuildAB;

    public csFlagDef.en_CONFIG_TAP SELTAP_CONFIG { get { return m_enSelTapConfig; } }
    public override void ShowPopup(GameObject objRcv)
    {
        base.ShowPopup(objRcv);

        m_enPrevDM = csOption.DEALER_MENT;
    }

	public override void ClosePopup()
	{
		// Clears the open flag, scales the background down and then sends PopupRcv to the receiver
		// object, if one was set.
		m_bOpen = false;
		
		PopupScaleDown(m_Obj_bg);

		if(m_ObjRcv)
			m_ObjRcv.SendMessage("PopupRcv");
	}

	public override void ClickButton(string btname)
	{
        if (btname.Contains("bt_close"))
        {
            if (m_bRebuildAB)
                return;
            // Saving happens before the reload decision, so both the reload path and the direct
            // close keep the new settings.
            csPatchManager.SaveConfigInfo();

            bool bRebuildAB = false;

            // Only the in-game scene reloads; in any other scene a changed ment option still
            // closes the popup at once.
            if (Application.loadedLevelName == "Scene_InGame")
            {
                if (m_enPrevDM != csOption.DEALER_MENT)
                {
                    bRebuildAB = true;
                }
            }

            if(bRebuildAB)
            {
                m_bRebuildAB = true;
                StartCoroutine(Co_DealerMentTypeChange());
            }
            else
            {
                ClosePopup();
            }
        }           
		else if(btname.Contains("bt_tap_option"))    
		{
			m_enSelTapConfig = csFlagDef.en_CONFIG_TAP.OPTION;
		}		
		else if(btname.Contains("bt_tap_gameinfo"))    
		{
			m_enSelTapConfig = csFlagDef.en_CONFIG_TAP.GAMEINFO;
		}				
	}

    IEnumerator Co_DealerMentTypeChange()
    {
        GameObject.FindObjectOfType<csSoundEffectMng>().UnLoadAssetBundle(csSoundEffectMng.SOUND_LOAD_KIND.MENT);
        GameObject.FindObjectOfType<csSoundEffectMng>().LoadAssetBundle(csSoundEffectMng.SOUND_LOAD_KIND.MENT);

        // Checked once per frame. Until IsLoaded turns true the popup stays open, and close
        // presses keep being ignored.
        while (!csABLoadManager.Instance().IsLoaded)
            yield return null;

        m_bRebuildAB = false;
        ClosePopup();
    }
}
