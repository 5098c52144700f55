/*
 * Opens the other-login popup through csPopupMng_MyInfo when clicked and passes its own object as
 * the receiver; PopupRcv clears the flag set when it opened.
 */
using UnityEngine;

public class csBtOtherLogin : csButtonBase {
	private	bool	m_bShowPopup	= false;
	private bool	m_bShowPopupOld	= false;

	void OnClick()
	{
		base.OnClick();
		m_bShowPopup = true;
		FindObjectOfType<csPopupMng_MyInfo>().ShowPopup(csFlagDef.en_MYINFO_POPUP_KIND.OTHER_LOGIN, 
		                                                gameObject);
	}
	void PopupRcv()
	{
		m_bShowPopup = false;
	}
}
