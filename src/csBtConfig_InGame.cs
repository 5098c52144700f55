using UnityEngine;

public class csBtConfig_InGame : csButtonBase {
	/// <summary>
	/// No play or popup guard: settings open at any time.
	/// </summary>
	void OnClick()
	{
		base.OnClick();
		
		// 설정창은 언제나 열 수 있다.
		
		FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.CONFIG);
	}
}
