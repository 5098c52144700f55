using UnityEngine;

// 선물상자 탭의 리본에 붙은 이미지를 변경해주는 클래스
public class csStoreTapEventRibon : MonoBehaviour {

	private csFlagDef.en_STORE_TAP m_enNowTap;
	private csFlagDef.en_STORE_TAP m_enTap		= csFlagDef.en_STORE_TAP.PACKAGE;

	// Use this for initialization
	void Start()
	{
		m_enTap				= csFlagDef.en_STORE_TAP.PACKAGE;
	}
	
	/// <summary>
	/// Changes the ribbon image only when the shared tab changes, and shows the "on" image only
	/// while the package tab is selected.
	/// </summary>
	void Update () 
	{
		// 컨트롤러에서 설정된 현재 탭과 기억된 현재탭이 틀리다면( 변경 되었다면 ) 이미지 교체를 해준다.
		if( csStoreManager.SELECTED_TAP != m_enNowTap )
		{
			// 현재 탭을 변경해주고
			m_enNowTap = csStoreManager.SELECTED_TAP;
			
			// 탭의 타입과 현재 탭의 타입이 동일할때..
			if( m_enTap == m_enNowTap )
			{
				// ON이미지로 변경
				GetComponent<UISprite>().spriteName				= "EventNew01";
			}else
			{
				// OFF이미지로 변경
				GetComponent<UISprite>().spriteName				= "EventNew02";
			}
		}
	}
}
