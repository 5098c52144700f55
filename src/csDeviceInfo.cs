/*
 * Relays requests to the current Android activity and collects their string answers in one shared
 * slot. Each Get method clears the received flag and the stored value, then calls a Java method on
 * the activity. The matching Set method stores a string and sets the flag. Callers poll IS_RCV,
 * then read RCV_VAL. Because every request shares this slot, starting a new request wipes any
 * answer not yet read.
 */
using UnityEngine;

public class csDeviceInfo : MonoBehaviour {

	public AndroidJavaObject activity;

	bool m_bReq = false;
	bool m_bRcv = false;
	string m_StrRcvVal = string.Empty;
	
	public string RCV_VAL
	{
		// Empty until a Set method runs after the latest request.
		get { return m_StrRcvVal; }
	}

	public bool IS_RCV
	{
		get { return m_bRcv; }
	}

	void Awake()
	{
		// Keeps this object and the activity handle fetched below alive across scene loads.
		DontDestroyOnLoad(gameObject);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		// Every call in this class goes through this handle, so Awake must run before any request.
		activity = jc.GetStatic<AndroidJavaObject>("currentActivity"); 

	}

	public void GetGoogleID()
	{
		m_bReq = true;
		// Cleared before the call so a poller never mistakes the previous answer for this one.
		m_bRcv = false;
		m_StrRcvVal = string.Empty;
		activity.Call("GetGoogleID");
	}

	public void SetGoogleID(string StrInfo)
	{
		m_bRcv = true;		
		m_StrRcvVal = StrInfo;
	}
	
	public void GetPhoneNo()
	{
		m_bReq = true;
		m_bRcv = false;
		m_StrRcvVal = string.Empty;
		activity.Call("GetPhoneNo");
	}

	public void GetDeviceID()
	{
		m_bReq = true;
		m_bRcv = false;
		m_StrRcvVal = string.Empty;
		activity.Call("GetDeviceID");
	}

	public void SetPhoneNo(string StrInfo)
	{
		m_bRcv = true;		
		m_StrRcvVal = StrInfo;
	}

	public void SetDeviceID(string StrInfo)
	{
		m_bRcv = true;		
		m_StrRcvVal = StrInfo;
	}

	public void GetBundleVersion()
	{
		m_bReq = true;
		m_bRcv = false;		
		m_StrRcvVal = string.Empty;
		activity.Call("GetBundleVersion");
	}

	public void SetBundleVersion(string StrInfo)
	{
		m_bRcv = true;		
		m_StrRcvVal = StrInfo;
	}


	//푸시 알림 토큰 요청
	public void GetGCMInit()
	{
		m_bReq = true;
		m_bRcv = false;		
		m_StrRcvVal = string.Empty;
		
		activity.Call("GetGCMInit");
	}	
	
	//푸시 알림 토큰 리턴받기
	public void SetGCMInit(string StrInfo)
	{		
		m_bRcv = true;		
		m_StrRcvVal = StrInfo;
	}	
	public void LinkKaKao(string StrMSG,string ImgURL)
	{
		// Touches no result state, so a pending request's answer is unaffected.
		activity.Call("SendUrlLink_U",StrMSG,ImgURL);	
	}

	// 특정 앱 설치 여부 요청
	public void GetExistApp(string StrPackageName)
	{
		m_bReq = true;
		m_bRcv = false;		
		m_StrRcvVal = string.Empty;
		activity.Call("IsExistApp", StrPackageName);		
	}

	// 특정 앱 설치 여부 리턴받기	
	public void SetExistApp(string StrInfo)
	{		
		Debug.Log("Unity-SetExistApp-" + StrInfo);		
		// Unlike the earlier Set methods, this one also clears the request flag.
		m_bReq = false;		
		m_bRcv = true;		
		m_StrRcvVal = StrInfo;
	}
	
	// 인스톨리퍼러 아이디 요청	
	public void GetReferrerId()
	{
		Debug.Log("Unity-GetReferrerId");		

		m_bReq = true;
		m_bRcv = false;		
		m_StrRcvVal = string.Empty;
		activity.Call("GetReferrerId");
	}

	// 인스톨리퍼러 아이디 리턴받기	
	public void SetReferrerId(string StrReferrer)
	{
		Debug.Log("Unity-SetReferrerId-" + StrReferrer);
		
		m_bReq = false;
		m_bRcv = true;
		m_StrRcvVal = StrReferrer;	
	}

	// 인스톨리퍼러 아이디 지우기
	public void GetRemoveReferrerId()
	{
		Debug.Log("Unity-GetRemoveReferrerId");
		
		m_bReq = true;
		m_bRcv = false;		
		m_StrRcvVal = string.Empty;
		activity.Call("GetRemoveReferrerId");
	}

	// 인스톨리퍼러 아이디 지우기 결과 리턴
	public void SetRemoveReferrerId(string StrRet)
	{
		Debug.Log("Unity-SetRemoveReferrerId-" + StrRet);
		
		m_bReq = false;
		m_bRcv = true;
		m_StrRcvVal = StrRet;	
	}


	public void SmsSend(string StrMsg)
	{
		Debug.Log("Unity-SmsSend");
		// Like the link call, this sends without touching the result state.
		activity.Call("SmsSend", StrMsg);
	}

	public void GetMD5String(string StrAppID,string StrKey1,string StrKey2,string StrVal)
	{
		Debug.Log("Unity-GetMD5String");
		m_bReq = true;
		m_bRcv = false;		
		m_StrRcvVal = string.Empty;
		// All four strings are forwarded, and the result arrives later through SetMD5String.
		activity.Call("GetMD5String",StrAppID,StrKey1,StrKey2,StrVal);
	}

	public void SetMD5String(string StrMD5)
	{
		Debug.Log("Unity-SetMD5String-" + StrMD5);
		m_bReq = false;		
		m_bRcv = true;		
		m_StrRcvVal = StrMD5;
	}
}
