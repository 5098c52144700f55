// The host's part of each scene: only the manager objects the scripts look up, with their components.
// Engine scenes (widget trees, popups, art) are not rebuilt.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Program accepts this scene name without a --server URL.
	/// </summary>
	public const string TOOL_RESULT_TABLE = "Tool_ResultTable";

	// Registers the scene loader with the engine stand-in.
	public static void Register()
	{
		Host.SceneLoader = Load;
	}

	/// <summary>
	/// Builds the named scene's manager objects, creating new objects on every call. An unknown
	/// name only logs and builds nothing.
	/// </summary>
	public static void Load(string name)
	{
		switch (name)
		{
		case "Scene_Logo":
			Make("DeviceInfo", typeof(csDeviceInfo));
			Make("AndroidManager", typeof(AndroidManager));
			Make("IGAWorkManager", typeof(csIGAWorkManager));
			GameObject ga = Make("GoogleAnalytics", typeof(GoogleAnalyticsV3), typeof(GoogleAnalytics));
			// Both analytics components sit on the one object, and this sets GoogleAnalytics'
			// field to the V3 component beside it.
			ga.GetComponent<GoogleAnalytics>().googleAnalytics = ga.GetComponent<GoogleAnalyticsV3>();
			Make("LogoSceneMng", typeof(csLogoSceneMng));
			break;
		case "Scene_GameLvLogo":
			Make("GameLvLogoMng", typeof(csGameLvLogoMng));
			break;
		case "Scene_Patch":
			Make("PatchMng", typeof(csPatchManager));
			PopupMng(typeof(csPopupMng_Patch));
			break;
		case "Scene_Login":
			Make("LoginMng", typeof(csLoginManager));
			PopupMng(typeof(csPopupMng_Login));
			break;
		case "Scene_Lobby":
			Make("LobbyMng", typeof(csLobbyManager));
			// MyTnkHandler and csTnkManager share the single object named rubyhandler.
			Make("rubyhandler", typeof(MyTnkHandler), typeof(csTnkManager));
			PopupMng(typeof(csPopupMng_Lobby));
			break;
		case "Scene_InGame":
			Make("InGameMng", typeof(csInGameManager));
			Make("GamePlayer", typeof(csPlayer));
			PopupMng(typeof(csPopupMng_InGame));
			break;
		case "Scene_Store":
			Make("StoreMng", typeof(csStoreManager));
			PopupMng(typeof(csPopupMng_Store));
			break;
		case "Scene_Gallery":
			Make("GalleryMng", typeof(csGalleryManager));
			PopupMng(typeof(csPopupMng_Gallery));
			break;
		case "Scene_MyInfo":
			Make("MyInfoMng", typeof(csMyInfoManager));
			PopupMng(typeof(csPopupMng_MyInfo));
			break;
		case "Scene_Mission":
			Make("MissionMng", typeof(csMissionManager));
			break;
		case "Scene_DealerChange":
			Make("DealerChangeMng", typeof(csDealerChangeManager));
			PopupMng(typeof(csPopupMng_DealerChange));
			break;
		case "Scene_CharmRFC":
			Make("CharmRFCMng", typeof(csCharmRFCMng));
			PopupMng(typeof(csPopupMng_CharmRFC));
			break;
		case TOOL_RESULT_TABLE:
			Make("Dealer", typeof(csDealer_IMSI), typeof(csGameResultDataFile_Extra));
			break;
		default:
			Debug.Log("[scene] no manager objects known for " + name);
			break;
		}
	}

	/// <summary>
	/// Components are added in the order given; with no types it returns a bare object with just
	/// the name.
	/// </summary>
	public static GameObject Make(string name, params Type[] components)
	{
		GameObject obj = new GameObject(name);
		foreach (Type t in components)
			obj.AddComponent(t);
		return obj;
	}

	// A popup manager reads its parent's Group_Touch_BG/touch_bg.
	public static GameObject PopupMng(Type component)
	{
		// Gives UI_ROOT two children: Group_Touch_BG, which holds touch_bg with a UISprite, and
		// the manager itself. This is the shape csPopupMng_InGame.TouchBGEnable expects, since it
		// looks up transform.parent, then Group_Touch_BG, then touch_bg.
		GameObject root = new GameObject("UI_ROOT");
		GameObject bg = new GameObject("Group_Touch_BG");
		bg.transform.parent = root.transform;
		GameObject touch = Make("touch_bg", typeof(UISprite));
		touch.transform.parent = bg.transform;
		GameObject mng = Make("PopupMng", component);
		// Without this parenting the manager's transform.parent is null, and its background lookup
		// finds nothing.
		mng.transform.parent = root.transform;
		return mng;
	}
}
