/*
 * Marks the login as a first-account login, then loads Scene_Login.
 */
using UnityEngine;

public class csBtFirstAccountLogin : csButtonBase {

	void OnClick()
	{
		base.OnClick();
		csLoginManager.LOGIN_TYPE = csFlagDef.enLOGIN_TYPE.FIRST_ACCOUNT;
		Application.LoadLevel("Scene_Login");
	}
}
