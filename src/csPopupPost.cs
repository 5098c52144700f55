/*
 * Shows and hides the 'ViewUI_POST' object along with the mail popup. Init must run first, since
 * it finds that object and hides it.
 */
using UnityEngine;

public class csPopupPost : csPopupBase {
	
	GameObject objViewUIPost;
	
	public override void Init()
	{
		base.Init();
		objViewUIPost = GameObject.Find("ViewUI_POST");
		objViewUIPost.SetActive(false);
	}
	
	public override void ShowPopup(GameObject objRcv)
	{
		base.ShowPopupEx(objRcv, false);
		objViewUIPost.SetActive(true);
	}
	
	public override void ClosePopup()
	{
		base.ClosePopupEx(false);
		objViewUIPost.SetActive(false);
	}
	
	public override void ClickButton(string btname)
	{
		if(btname.Contains("bt_close"))
		{
			ClosePopup();
		}
	}
}
