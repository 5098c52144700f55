using UnityEngine;


public class csBtPrivateDocDetail : MonoBehaviour {
	private void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			// On press-down only, opens a fixed privacy page in the web view of the child named
			// "web".
			transform.FindChild("web").GetComponent<csCmWebViewPage>().ShowWebView("http://terms.example/baccarat/Privacy.html");	
		}
	}
}
