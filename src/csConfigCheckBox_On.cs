/*
 * "On" half of an on/off option pair, mirroring the Off button. It reads the option named by its
 * parent object and shows the check when the option is on. SetActive is only called when the value
 * changes from the cached m_bState. A press sends SetState(true) to the parent's handler.
 */
using UnityEngine;

public class csConfigCheckBox_On : MonoBehaviour 
{
	enum enCONFIG_TYPE
	{
		BG_SOUND, EFFECT_SOUND, CHARM_MOVIE, MYBET_TYPE, OTHERBET_TYPE, LINETIP, BEGIN_GUID, VIBRATE
	}
	enCONFIG_TYPE m_enType;

	bool 						m_bState;
	bool 						m_bInit = false;
	Transform 					m_ChildCheckBox;

	void Start()
	{
		m_ChildCheckBox = transform.FindChild("check");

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
			bState = csOption.BG_SOUND;
			break;
		case enCONFIG_TYPE.EFFECT_SOUND:
			bState = csOption.EFFECT_SOUND;
			break;
		case enCONFIG_TYPE.CHARM_MOVIE:
			bState = csOption.EFFECT_CHARM_MOVIE;
			break;
		case enCONFIG_TYPE.LINETIP:
			bState = csOption.LINE_TIP;
			break;
		case enCONFIG_TYPE.BEGIN_GUID:
			bState = csOption.BEGIN_GUIDE;
			break;
		case enCONFIG_TYPE.VIBRATE:
			bState = csOption.VIBRATE;
			break;
		case enCONFIG_TYPE.MYBET_TYPE:
			break;
		case enCONFIG_TYPE.OTHERBET_TYPE:
			// Shown when the type is SLIDE, which matches csConfig_OtherBetType mapping true to
			// SLIDE.
			bState = csOption.CARD_OPEN_TYPE_OTHER == csFlagDef.en_OPT_CARD_OPEN.SLIDE ? true : false;
			break;
		default:
			break;
		}

		// m_bState starts false, so a false first result skips this branch and is shown by the
		// m_bInit branch below.
		if(bState != m_bState)
		{
			m_bState = bState;

			m_ChildCheckBox.gameObject.SetActive(bState);
		}
		else
		{
			if(m_bInit == false)
			{
				m_bInit = true;

				m_bState = bState;
				m_ChildCheckBox.gameObject.SetActive(bState);
			}
		}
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
			transform.parent.SendMessage("SetState", true);
		}
	}
}
