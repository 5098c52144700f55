/*
 * Button whose click runs base handling, then asks the lobby manager to load Scene_DealerChange.
 */
using UnityEngine;

public class csBtDealerChange : csButtonBase
{
	void OnClick()
	{
		base.OnClick ();
		
		FindObjectOfType<csLobbyManager>().SceneChange ("Scene_DealerChange");
	}
}
