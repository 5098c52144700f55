using UnityEngine;

public class csBtOkGainItem : csButtonBase {

	void OnClick()
	{
		base.OnClick();

		// 승인 버튼 클릭시, Active 꺼주고 데이터를 새로 부름
		GetComponentInParent<csPopupGainItemInfo>().SendMessage("ClickButton", transform.name);
	}
}
