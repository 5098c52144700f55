/*
 * Loads a URL hidden into a UniWebView on this object, shows it on demand, and tears it down when
 * the page sends "close" or "today_hide", pressing bt_close on the parent csPopupNoticeWebEvent
 * afterwards. The hardware back button is disabled here. The cache is cleared on every LoadWebView
 * call, even when the URL is unchanged. A native close request only clears the reference and
 * notifies no parent popup, and m_StrURL keeps the last URL for the parameterless ShowWebView.
 */
using UnityEngine;

public class csNewsUniWeb : MonoBehaviour { 
    private UniWebView _webView;
    private string _errorMessage;
    private string m_StrURL;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// True only while a view exists and its url is not empty.
    /// </summary>
    public bool IsLoad()
    {
        // 노티내용이 있으면 true
        if(_webView != null && _webView.url.Length > 0)
        {
            return true;
        }
        return false;
    }
	
	public void LoadWebView(string StrURL)
    {
        // 웹뷰가 없으면 생성후 띄워라
        _webView = GetComponent<UniWebView>();
        if(_webView == null)
        {
            m_StrURL = StrURL;
            _webView = gameObject.AddComponent<UniWebView>();

            _webView.CleanCache();

            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.OnWebViewShouldClose += OnWebViewShouldClose;
            _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            _webView.backButtonEnable = false;
            _webView.url = StrURL;
            _webView.Load();
            _webView.Hide();
            _errorMessage = null;
        }
        else
        {
            // Runs on every call to an existing view, even when the URL matches and nothing is
            // reloaded.
            _webView.CleanCache();
            // 웹뷰가 있는데 url이 다르면 담았던 페이지는 승천시키고 새로 띄워라
            if(_webView.url != StrURL)
            {
                m_StrURL = StrURL;
                _webView.backButtonEnable = false;
                _webView.url = m_StrURL;
                _webView.Load();
                _webView.Hide();
                _errorMessage = null;
            }
        }
    }

    public void ShowWebView()
    {
        LoadWebView(m_StrURL);
        _webView.Show();
    }

	public void ShowWebView(string StrURL)
    {
        LoadWebView(StrURL);
        _webView.Show();
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success) 
        {
        } 
        else 
        {
            // Keeps the failure text; a successful load needs no action.
            _errorMessage = errorMessage;
        }
    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        if (message.path.Equals("close")) 
        {
            webView.Hide();
            // Destroy takes effect at the end of the frame, so the handlers can still be detached
            // afterwards; the null reference makes the next LoadWebView create a fresh view.
            Destroy(webView);
            webView.OnReceivedMessage -= OnReceivedMessage;
            webView.OnLoadComplete -= OnLoadComplete;
            webView.OnWebViewShouldClose -= OnWebViewShouldClose;
            webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
            webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
			_webView = null;
            
            transform.GetComponentInParent<csPopupNoticeWebEvent>().ClickButton("bt_close");
        }
        if (message.path.Equals("today_hide")) 
        {
            // The URL goes to TodayClose with true before the same teardown as for "close".
            transform.GetComponentInParent<csPopupNoticeWebEvent>().TodayClose(m_StrURL, true);
            webView.Hide();
            Destroy(webView);
            webView.OnReceivedMessage -= OnReceivedMessage;
            webView.OnLoadComplete -= OnLoadComplete;
            webView.OnWebViewShouldClose -= OnWebViewShouldClose;
            webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
            webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
			_webView = null;
            transform.GetComponentInParent<csPopupNoticeWebEvent>().ClickButton("bt_close");
        }
    }
	
	public void ShowAlertInWebview(float time, bool first) 
    {
        if (first) 	
		{
        }
	}

    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
	}

    bool OnWebViewShouldClose(UniWebView webView)
    {
        // Allows the close only for its own view, clearing the reference first; any other view is
        // refused.
        if (webView == _webView) 
		{
            _webView = null;
            return true;
		}
        return false;
    }

    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        // Every margin is zero, so the view fills the screen in both orientations.
        int topMargin = UniWebViewHelper.screenHeight * 0;
        int btmMargin = UniWebViewHelper.screenHeight * 0;
        int leftMargin = UniWebViewHelper.screenWidth * 0;
        int rightMargin = UniWebViewHelper.screenWidth * 0;
        if (orientation == UniWebViewOrientation.Portrait) 
		{
            return new UniWebViewEdgeInsets(topMargin, leftMargin, btmMargin, rightMargin);
		} 
		else 
		{
            return new UniWebViewEdgeInsets(topMargin, leftMargin, btmMargin, rightMargin);
        }
    }
}
