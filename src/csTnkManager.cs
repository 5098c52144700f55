using UnityEngine;

public class csTnkManager : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Init();
	}

	private void Init()
	{
		// 앱 심사용(앱 심사여부가 1보다 크면 심사중이다)
		TnkAd.Plugin.Instance.queryPublishState( "rubyhandler" );
	}

	public bool GetPubState()
	{
		// Any nonzero state counts as published; the PubState value is filled in after the query
		// sent in Init.
		return ( MyTnkHandler.PubState == 0 ) ? false : true;
	}

	// 계정설정(디비연결 후 호출해야함)
	public void SetUserName( string name )
	{
		// Call only after the database connection is set up, as the original comment says.
		TnkAd.Plugin.Instance.setUserName( name );
	}
}
