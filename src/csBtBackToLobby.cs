/*
 * Returns to the lobby. In scenes that have their own manager, it hands the change to that
 * manager's SceneChange, and in any other scene it loads Scene_Lobby directly.
 */
using UnityEngine;

public class csBtBackToLobby : csButtonBase {
    void OnClick()
    {
        base.OnClick();
        // Names must match exactly, and each branch needs the named manager to exist in the loaded
        // scene.
        if (Application.loadedLevelName == "Scene_Gallery")
        {
            FindObjectOfType<csGalleryManager>().SceneChange("Scene_Lobby");
        }
        else if (Application.loadedLevelName == "Scene_Store")
        {
            FindObjectOfType<csStoreManager>().SceneChange("Scene_Lobby");
        }
		else if (Application.loadedLevelName == "Scene_MyInfo")
        {
            FindObjectOfType<csMyInfoManager>().SceneChange("Scene_Lobby");
        } else if(Application.loadedLevelName == "Scene_Mission") {
			FindObjectOfType<csMissionManager>().SceneChange("Scene_Lobby");
		}
        else if (Application.loadedLevelName == "Scene_DealerChange")
        {
            FindObjectOfType<csDealerChangeManager>().SceneChange("Scene_Lobby");
        }
        else
        {
            Application.LoadLevel("Scene_Lobby");
        }
    }
}
