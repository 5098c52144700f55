/*
 * Card-open radio button for the player's own cards. It works the same way as the dealer-comment
 * checkbox but tracks csOption.CARD_OPEN_TYPE_ME, with types AUTO, SLIDE and ANI_3D taken from its
 * object name. A press sends SetState with its type to the parent, where csConfig_MyBetType stores
 * it.
 */
using UnityEngine;

public class csConfigCheckBox_MyBet : MonoBehaviour 
{
	csFlagDef.en_OPT_CARD_OPEN m_enType;

	csFlagDef.en_OPT_CARD_OPEN m_enSelType;
	bool 							m_bState;
	bool 							m_bInit = false;
	Transform 						m_ChildCheckBox;	

	void Start()
	{
		m_ChildCheckBox = transform.FindChild("check");

		string strName = transform.name.ToLower();
		if(strName.Contains("bt_auto"))				m_enType = csFlagDef.en_OPT_CARD_OPEN.AUTO;
		else if(strName.Contains("bt_slide"))			m_enType = csFlagDef.en_OPT_CARD_OPEN.SLIDE;
		else if(strName.Contains("bt_3d"))			m_enType = csFlagDef.en_OPT_CARD_OPEN.ANI_3D;

		ChangeSprite();
	}

	// OnEnable
	void OnEnable()
	{
		if(m_ChildCheckBox == null)
			m_ChildCheckBox = transform.FindChild("check");
	}

	// Change Sprite
	void ChangeSprite()
	{
		if(m_ChildCheckBox == null)
			m_ChildCheckBox = transform.FindChild("check");

		// Touches the check only when the global value differs from the one last seen.
		if(csOption.CARD_OPEN_TYPE_ME != m_enSelType)
		{
			m_enSelType = csOption.CARD_OPEN_TYPE_ME;

			bool bState = m_enSelType == m_enType ? true : false;
			m_ChildCheckBox.gameObject.SetActive(bState);			
		}
		else
		{
			// Covers the first call when the option already equals the enum default held in
			// m_enSelType.
			if(m_bInit == false)
			{
				m_bInit = true;

				m_enSelType = csOption.CARD_OPEN_TYPE_ME;
				bool bState = m_enSelType == m_enType ? true : false;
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
			transform.parent.SendMessage("SetState", m_enType);
		}
	}
}
