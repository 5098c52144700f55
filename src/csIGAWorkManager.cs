/*
 * @Created		: 2014. 4.
 */
using UnityEngine;

public class csIGAWorkManager : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		// Kept across scenes so the pause and resume handlers keep the analytics session going.
		DontDestroyOnLoad( this.gameObject );
		
		IgaworksUnityPluginAOS.InitPlugin();
		
		//게임이 실행 시, startApplication 함수를 호출합니다.
		IgaworksUnityPluginAOS.Common.startApplication();
	}
	
	void Start()
	{
			//게임이 실행 시, startSession 함수를 호출합니다.
			IgaworksUnityPluginAOS.Common.startSession();
	}


	/// <summary>
	/// Ends the analytics session when the app is paused and starts a new one when it resumes.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus)
	{

			if ( pauseStatus ) 
					IgaworksUnityPluginAOS.Common.endSession();
			else
					IgaworksUnityPluginAOS.Common.startSession();
	}


	public void SetUserID(string id)
	{
			IgaworksUnityPluginAOS.Common.setUserId (id);
	}
}
