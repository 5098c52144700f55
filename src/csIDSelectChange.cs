using UnityEngine;

public class csIDSelectChange : MonoBehaviour
{
	string m_StrSelID = string.Empty;

	void Update( )
	{
		// 팝업 리스트 선택시 hide를 호출하고 이벤트가 발생하지 않는다.
		// frame 체크.
		if ( GetComponent<UILabel>( ).text != m_StrSelID ) {
			m_StrSelID = GetComponent<UILabel>( ).text;
			csLoginManager.LOGIN_ID = m_StrSelID;
		}

	}
}
