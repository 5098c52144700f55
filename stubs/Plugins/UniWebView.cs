// Stand-in for UniWebView: a web view that holds its URL, records Load/Show/Hide/CleanCache and reports every Load as complete at once; PageMessage and BackButton play what the page and the back key would do.
using UnityEngine;

public enum UniWebViewOrientation { Portrait, LandScape }

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop; left = aLeft; bottom = aBottom; right = aRight;
	}
}

public class UniWebViewMessage
{
	public string path;

	public UniWebViewMessage(string aPath) { path = aPath; }
}

public static class UniWebViewHelper
{
	public static int screenWidth { get { return Screen.width; } }
	public static int screenHeight { get { return Screen.height; } }
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	/// <summary>No script is ever evaluated, so this is never raised.</summary>
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished { add { } remove { } }
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

	public string url = string.Empty;
	public bool backButtonEnable = true;

	public void Load()
	{
		PluginCalls.Add("UniWebView.Load(" + url + ")");
		if (OnLoadComplete != null) OnLoadComplete(this, true, null);
	}

	public void Show()
	{
		PluginCalls.Add("UniWebView.Show(" + url + ")");
		if (InsetsForScreenOreitation != null) InsetsForScreenOreitation(this, Screen.width > Screen.height ? UniWebViewOrientation.LandScape : UniWebViewOrientation.Portrait);
	}

	public void Hide() { PluginCalls.Add("UniWebView.Hide(" + url + ")"); }

	public void CleanCache() { PluginCalls.Add("UniWebView.CleanCache"); }

	/// <summary>For the host and tests: the page sends a message (e.g. "close", "today_hide").</summary>
	public void PageMessage(string path)
	{
		PluginCalls.Add("UniWebView.PageMessage(" + path + ")");
		if (OnReceivedMessage != null) OnReceivedMessage(this, new UniWebViewMessage(path));
	}

	/// <summary>For the host and tests: the back key while the view is up; true if the view may close.</summary>
	public bool BackButton()
	{
		PluginCalls.Add("UniWebView.BackButton");
		return backButtonEnable && OnWebViewShouldClose != null && OnWebViewShouldClose(this);
	}
}
