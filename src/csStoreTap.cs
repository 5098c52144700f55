using UnityEngine;

public class csStoreTap : MonoBehaviour {

	private Transform m_ObjStoreMng				= null;
	private csStoreManager m_ComMng				= null;

	private csFlagDef.en_STORE_TAP m_enNowTap;
	private csFlagDef.en_STORE_TAP m_enTap;


	/// <summary>
	/// Static, so the package setting outlives scenes and csStoreManager.Start reads it.
	/// </summary>
	static bool m_bPackageEnable = true;
	public static bool PACKAGE_STATE
	{
		get{	return m_bPackageEnable;}
		set{	m_bPackageEnable = value;}
	}

	// Use this for initialization
	void Start () 
	{
		// 멤버 초기화를 해준다.
		m_ObjStoreMng	= GameObject.Find( "StoreMng" ).transform;
		// Needs an object named "StoreMng" in the scene, or Find returns null and this line
		// throws.
		m_ComMng		= m_ObjStoreMng.GetComponent<csStoreManager>();

		// 해당하는 탭을 찾아서 타입 지정
		switch( name )
		{
		case "tap_dealer":
			m_enTap				= csFlagDef.en_STORE_TAP.DEALER;
			break;
		case "tap_functional":
			m_enTap				= csFlagDef.en_STORE_TAP.FUNCTIONAL;
			break;
		case "tap_ruby":
			m_enTap				= csFlagDef.en_STORE_TAP.RUBY;
			break;
		case "tap_package":
			m_enTap				= csFlagDef.en_STORE_TAP.PACKAGE;
			break;
		}
	}

	/// <summary>
	/// Only sets the shared tab; Update on every tab redraws from it.
	/// </summary>
	void OnPress( bool isPressed ) 
	{
		// 눌렀다면..
		if( isPressed == true )
		{
			// 다음 탭 지정
			csStoreManager.SELECTED_TAP	= m_enTap;
		}
	}


	/// <summary>
	/// Each tab polls the shared selection. The selected tab's collider is switched off so it can't
	/// be pressed again.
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
				// 콜라이더 OFF
				GetComponent<BoxCollider>().enabled				= false;
				// ON이미지로 변경
				GetComponent<UISprite>().spriteName				= "tab_on";
			}else
			{
				// 콜라이더 ON
				GetComponent<BoxCollider>().enabled				= true;
				// OFF이미지로 변경
				GetComponent<UISprite>().spriteName				= "tab_off";
			}
		}
	}
}
