/*
 * Keeps a persistent analytics object across scene loads, opening a session on Start, closing it
 * on destroy, and logging each newly loaded scene as a screen.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
	
	public static GoogleAnalytics instance;
	public GoogleAnalyticsV3 googleAnalytics;
	
	void Awake() {
		DontDestroyOnLoad(gameObject);
		instance = this;
	}
	
	void Start() {
		googleAnalytics.StartSession();
	}
	
	void OnDestroy() {
		googleAnalytics.StopSession();
	}
	
	public void SetUserID( string id) {
		googleAnalytics.SetUserIDOverride(id);		
	}
	
	public void LogScreen(string title) {
		googleAnalytics.LogScreen(title);
	}

	private static string m_StrSceneName = string.Empty;
	
	void Update()
	{
		// Starting empty, the stored name differs on the first frame, so the initial scene is
		// logged too.
		if( Application.loadedLevelName != m_StrSceneName )
		{
			m_StrSceneName = Application.loadedLevelName;
			LogScreen(m_StrSceneName);
		}
	}
	
}
