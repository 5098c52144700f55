/*
 * Shows one claimed mail reward's icon and text. It starts hidden; Show turns it and its touch
 * background on. A ClickButton with the exact name 'bt_ok' reloads the mail list through
 * csGroupPostItems and hides the popup again.
 */
using UnityEngine;

public class csPopupGainItemInfo : MonoBehaviour {

	private Transform m_ObjTouchBG;
	private Transform m_ObjGroup_GainItem;

	void Start()
	{
		m_ObjGroup_GainItem = transform.FindChild("Group_Post_GainItem");
		m_ObjTouchBG = m_ObjGroup_GainItem.transform.FindChild("bg").FindChild("touch_bg");
		Close();
	}

	public void Show(string StrICO, string StrContext2)
	{
		m_ObjTouchBG.gameObject.SetActive(true);
		m_ObjGroup_GainItem.gameObject.SetActive(true);

		m_ObjGroup_GainItem.transform.FindChild("bg").FindChild("inner_bg").FindChild("ico").GetComponent<UISprite>().spriteName = StrICO;
		m_ObjGroup_GainItem.transform.FindChild("bg").FindChild("inner_bg").FindChild("context2").GetComponent<UILabel>().text = StrContext2;
	}

	public void Close()
	{
		m_ObjTouchBG.gameObject.SetActive(false);
		m_ObjGroup_GainItem.gameObject.SetActive(false);
	}

	// OK 버튼 리시브
	public void ClickButton(string btname)
	{
		if(btname == "bt_ok")
		{
			FindObjectOfType<csGroupPostItems>().ReqAndReflashData();
			Close();
		}
	}
}
