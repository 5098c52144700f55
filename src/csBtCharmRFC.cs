/*
 * Button whose click runs base handling, then asks the lobby manager to load Scene_CharmRFC.
 */
using UnityEngine;

public class csBtCharmRFC : csButtonBase
{
	private bool m_bReqServ = false;

	void OnClick()
	{
		base.OnClick ();

		FindObjectOfType<csLobbyManager> ().SceneChange ("Scene_CharmRFC");
	}
}
