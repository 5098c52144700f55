/*
 * Button whose click runs base handling, then asks the lobby manager to load Scene_Gallery.
 */
using UnityEngine;

public class csBtGallery : csButtonBase
{
	void OnClick()
	{
		base.OnClick ();

		FindObjectOfType<csLobbyManager>().SceneChange ("Scene_Gallery");
	}
}
