/*
 * Keeps the season tab button in step with the static csPopupRank.RANK_KIND, which it polls every
 * frame. While season is the kind on show, the button is disabled and uses the "tab_on" sprites;
 * for any other kind it is enabled and uses "tab_off". A press is passed to the nearest
 * csPopupBase as a ClickButton message that carries this object's name. This follows the fame-hall
 * tab exactly, with SEASON in place of FAMEHALL.
 */
using UnityEngine;

public class csBtSeasonRank : MonoBehaviour {

	csFlagDef.enRANK_KIND m_enKind;

	// Use this for initialization
	void Start () {
		
		// NONE is a starting value, so Update takes the change branch once RANK_KIND holds any
		// other kind.
		m_enKind = csFlagDef.enRANK_KIND.NONE;
		ChangeSprite();
	}

    void Update()
    {
        // ÌòÑÏû¨ Î≥¥Í≥†ÏûàÎäî ptFlagÍ∞Ä Î≥ÄÌï†Îïå
        if (m_enKind != csPopupRank.RANK_KIND)
        {
            m_enKind = csPopupRank.RANK_KIND;

            GetComponent<UIButton>().isEnabled = m_enKind == csFlagDef.enRANK_KIND.SEASON ? false : true;
            ChangeSprite();
        }
        else // ÌòÑÏû¨ Î≥¥Í≥†ÏûàÎäî ptFlagÍ∞Ä Í∞ôÏùÑÎïåÏóêÎèÑ NONEÏù¥Î©¥ ÌñÑÏãúÏÑ∏ÌåÖ Î∞è display Ï≤òÎ¶¨ Ìï¥Ï§òÏïºÌï®
        {
            // This branch restores the button's enabled state when something else changed it while
            // the kind stayed the same.
            bool bMustToDisplay = m_enKind == csFlagDef.enRANK_KIND.SEASON ? false : true;

            if (GetComponent<UIButton>().isEnabled != bMustToDisplay)
            {
                GetComponent<UIButton>().isEnabled = bMustToDisplay;
                ChangeSprite();
            }
        }
    }

	void ChangeSprite()
	{
		string __Over=string.Empty;
		string __Disabled=string.Empty;
		
		if(m_enKind == csFlagDef.enRANK_KIND.SEASON)
		{
			__Over="tab_on";
			__Disabled="tab_on";
		}
		else
		{
			__Over="tab_off";
			__Disabled="tab_off";
		}
		GetComponent<UIButton>().hoverSprite = __Over;
		GetComponent<UIButton>().normalSprite = __Over;
		GetComponent<UIButton>().pressedSprite = __Over;
		GetComponent<UIButton>().disabledSprite = __Disabled;
	}

    void OnPress(bool isPress)
    {
        if (isPress)
        {
            // GetComponentInParent checks this object first and then its ancestors, so a press has
            // no effect outside a popup.
            csPopupBase compopup = transform.GetComponentInParent<csPopupBase>();
            if (compopup == null)
            {
                return;
            }
            compopup.SendMessage("ClickButton", gameObject.transform.gameObject.name);
        }
    }
}
