using UnityEngine;

/// <summary>
/// Tnk 광고 이벤트 핸들러. 플러그인이 이 컴포넌트가 붙은 오브젝트(csTnkManager 가 넘기는 이름)로 결과를 보낸다.
/// </summary>
public class MyTnkHandler : TnkAd.EventHandler
{
	// 앱 심사 상태 (queryPublishState 의 응답 값, 처음엔 0)
	private static int m_nPubState = 0;
	public static int PubState
	{
		get { return m_nPubState; }
	}

	// queryPublishState 의 응답
	public override void onReturnQueryPublishState(int state)
	{
		m_nPubState = state;
		Debug.Log("[Tnk] PubState : " + state);
	}
}
