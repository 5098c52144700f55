/*
 * "Off" half of an on/off option pair. The option comes from the parent object's name. The check
 * is shown when that option is off, and the check is re-applied every frame. A press sends
 * SetState(false) to the parent, whose csConfig_* handler writes the matching csOption value.
 */
using UnityEngine;

public class csConfigCheckBox_Off : MonoBehaviour 
{
	enum enCONFIG_TYPE
	{
		BG_SOUND, EFFECT_SOUND, CHARM_MOVIE, MYBET_TYPE, OTHERBET_TYPE, LINETIP, BEGIN_GUID, VIBRATE
	}
	enCONFIG_TYPE m_enType;

	bool m_bInit = false;
	Transform m_ChildCheckBox;
		
	void Start()
	{
		m_ChildCheckBox = transform.FindChild("check");

		// Uses the parent's name, not this object's own name, so the On and Off buttons under one
		// parent resolve to the same option.
		string strName = transform.parent.name.ToLower();

		if(strName.Contains("sound_bg"))
			m_enType = enCONFIG_TYPE.BG_SOUND; 
		else if(strName.Contains("sound_effect"))
			m_enType = enCONFIG_TYPE.EFFECT_SOUND; 
		else if(strName.Contains("charm_movie"))
			m_enType = enCONFIG_TYPE.CHARM_MOVIE; 
		else if(strName.Contains("mybet_type"))
			m_enType = enCONFIG_TYPE.MYBET_TYPE; 
		else if(strName.Contains("otherbet_type"))
			m_enType = enCONFIG_TYPE.OTHERBET_TYPE; 
		else if(strName.Contains("linetip"))
			m_enType = enCONFIG_TYPE.LINETIP;
		else if(strName.Contains("beginner_guide"))
			m_enType = enCONFIG_TYPE.BEGIN_GUID;
		else if(strName.Contains("vibrate"))
			m_enType = enCONFIG_TYPE.VIBRATE;

		ChangeSprite();
	}

	// Change Sprite
	void ChangeSprite()
	{
		if(m_ChildCheckBox == null)
			m_ChildCheckBox = transform.FindChild("check");

		bool bState = false;
		switch(m_enType)
		{
		case enCONFIG_TYPE.BG_SOUND:
			bState = !csOption.BG_SOUND;
			break;
		case enCONFIG_TYPE.EFFECT_SOUND:
			bState = !csOption.EFFECT_SOUND;
			break;
		case enCONFIG_TYPE.CHARM_MOVIE:
			bState = !csOption.EFFECT_CHARM_MOVIE;
			break;
		case enCONFIG_TYPE.LINETIP:
			bState = !csOption.LINE_TIP;
			break;
		case enCONFIG_TYPE.BEGIN_GUID:
			bState = !csOption.BEGIN_GUIDE;
			break;
		case enCONFIG_TYPE.VIBRATE:
			bState = !csOption.VIBRATE;
			break;
		// Leaves bState false, so the check stays hidden for this type.
		case enCONFIG_TYPE.MYBET_TYPE:
			break;
		case enCONFIG_TYPE.OTHERBET_TYPE:
			// Shown whenever the other players' card-open type is not SLIDE, for example AUTO;
			// this is the opposite of the On button.
			bState = csOption.CARD_OPEN_TYPE_OTHER == csFlagDef.en_OPT_CARD_OPEN.SLIDE ? false : true;
			break;
		default:
			break;
		}
		
		// Runs every frame, even when nothing changed.
		m_ChildCheckBox.gameObject.SetActive(bState);
	}

	// Update
	void Update()
	{
		ChangeSprite();
	}

	void OnPress(bool isPressed)
	{
		if(isPressed == true)
		{
			// SetState(false) on the parent turns the option off, for example csConfig_BGSound
			// sets BG_SOUND to false.
			transform.parent.SendMessage("SetState", false);
		}
	}
}
