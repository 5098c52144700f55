using UnityEngine;

/// <summary>
/// Store button: leaves the lobby for the store scene.
/// </summary>
public class csBtStore : csButtonBase
{
	// childes 포함한 모든 오브젝트들 Click
	void OnClick()
	{
		base.OnClick();

		csLobbyManager lm = FindObjectOfType<csLobbyManager>();
		lm.SceneChange("Scene_Store");
	}
}
