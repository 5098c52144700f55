/*
 * Dealer-comment radio button. Its type comes from its own object name. Every frame it compares
 * csOption.DEALER_MENT with the value it last saw and shows its "check" child only for its own
 * type. A press sends SetState to the parent, whose handler writes csOption; siblings then update
 * on their next Update.
 */
using UnityEngine;

public class csConfigCheckBox_DealerMent : MonoBehaviour 
{
	csFlagDef.en_OPT_DEALER_MENT m_enType;

	csFlagDef.en_OPT_DEALER_MENT m_enSelType;
	bool 							m_bState;
	bool 							m_bInit = false;
	Transform 						m_ChildCheckBox;	

	void Start()
	{
		m_ChildCheckBox = transform.FindChild("check");

		string strName = transform.name.ToLower();
		// If no name matches, m_enType keeps the enum's default value.
		if(strName.Contains("bt_type1"))				m_enType = csFlagDef.en_OPT_DEALER_MENT.TYPE1;
		else if(strName.Contains("bt_type2"))			m_enType = csFlagDef.en_OPT_DEALER_MENT.TYPE2;
		else if(strName.Contains("bt_type3"))			m_enType = csFlagDef.en_OPT_DEALER_MENT.TYPE3;
		else if(strName.Contains("bt_type4"))			m_enType = csFlagDef.en_OPT_DEALER_MENT.TYPE4;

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

		// The checkbox is only touched when the global option changes, not on every frame.
		if(csOption.DEALER_MENT != m_enSelType)
		{
			m_enSelType = csOption.DEALER_MENT;

			bool bState = m_enSelType == m_enType ? true : false;
			m_ChildCheckBox.gameObject.SetActive(bState);			
		}
		else
		{
			// m_enSelType starts at the enum default. If the option already equals that value, the
			// branch above never fires, so this forces one first update.
			if(m_bInit == false)
			{
				m_bInit = true;

				m_enSelType = csOption.DEALER_MENT;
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
