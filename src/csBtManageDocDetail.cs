/*
 * On press-down only, opens a fixed terms page in the web view of the child named "web".
 */
using UnityEngine;


public class csBtManageDocDetail : MonoBehaviour {
	private void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			transform.FindChild("web").GetComponent<csCmWebViewPage>().ShowWebView("http://terms.example/baccarat/Gaming_operations.html");	
		}
	}
}
