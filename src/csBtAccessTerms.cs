/*
 * Toggles one of two agreement checkboxes on the access-terms popup. The GameObject's name picks
 * which csPopupAccessTerms flag it controls, a click flips that flag, and Update shows or hides
 * the "check" child every frame to match it.
 */
using UnityEngine;

public class csBtAccessTerms : csButtonBase {
	private csPopupAccessTerms	m_Com;
	private Transform			m_ChildCheck;

	void OnClick()
	{
		base.OnClick();
		if(m_Com == null)
		{
 			m_Com = FindObjectOfType<csPopupAccessTerms>();
		}

		if(name == "checkbox_1")
		{
			m_Com.CHECK_1 = !m_Com.CHECK_1;	
		}
		else if(name == "checkbox_2")
		{
			m_Com.CHECK_2 = !m_Com.CHECK_2;	
		}
	}

	void OnEnable()
	{
		if(m_Com == null)
		{
 			m_Com = FindObjectOfType<csPopupAccessTerms>();
		}
	}

	// Update is called once per frame
	void Update () {
		if(m_Com == null)
		{
 			m_Com = FindObjectOfType<csPopupAccessTerms>();
		}
		if(m_ChildCheck == null)
		{
			m_ChildCheck = transform.FindChild("check");
		}

		// Any other object name leaves Check false, so its check mark stays hidden.
		bool Check = false;

		if(name == "checkbox_1")
		{
			Check = m_Com.CHECK_1;
		}
		else if(name == "checkbox_2")
		{
			Check = m_Com.CHECK_2;
		}
		m_ChildCheck.gameObject.SetActive(Check);
	}
}
