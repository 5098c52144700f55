using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 서버 통신. 한 번에 요청 하나만 WWW로 보내고, 결과는 static 값(RECV, RECV_CODE, RECV_VAL)으로 넘긴다.
/// 호출쪽은 RESET_ARGS() 후 GET/POST 하고, RECV 가 true 가 될 때까지 기다린다.
/// </summary>
public class csWWWiki : MonoBehaviour
{
	private static GameObject g_Inst = null;

	// 응답 대기 최대 시간(초). 넘으면 실패(S_FALSE)로 끝낸다.
	const float TIME_OUT = 20.0f;

	private static bool						m_bRecv			= false;
	private static bool						m_bReq			= false;
	private static bool						m_bCript		= false;
	private static csFlagDef.NET_RECV_CODE	m_enRecvCode	= csFlagDef.NET_RECV_CODE.NONE;
	private static string					m_StrRecvVal	= string.Empty;

	private WWW		m_www = null;

	// 이번 요청의 결과가 들어왔는지 (성공, 실패 모두)
	public static bool RECV
	{
		get { return m_bRecv; }
	}
	// 요청 진행중
	public static bool REQ
	{
		get { return m_bReq; }
	}
	// 암호화 여부 (값만 보관, 읽는 곳 없음)
	public static bool IS_CRIPT
	{
		get { return m_bCript; }
		set { m_bCript = value; }
	}
	public static csFlagDef.NET_RECV_CODE RECV_CODE
	{
		get { return m_enRecvCode; }
	}
	// 응답 내용 전체 (나누는 건 호출쪽에서)
	public static string RECV_VAL
	{
		get { return m_StrRecvVal; }
	}

	public static GameObject GetInstance()
	{
		// 처음 부를 때 만들고, 씬이 바뀌어도 남긴다.
		if (g_Inst == null)
		{
			g_Inst = new GameObject();
			g_Inst.name = "WWWiki";
			g_Inst.AddComponent<csWWWiki>();
			DontDestroyOnLoad(g_Inst);
		}

		return g_Inst;
	}

	public static void RESET_ARGS()
	{
		m_bRecv			= false;
		m_enRecvCode	= csFlagDef.NET_RECV_CODE.NONE;
		m_StrRecvVal	= string.Empty;
	}

	public void GET(string StrURL)
	{
		StartReq("GET", StrURL, null);
	}

	public void POST(string StrURL, Dictionary<string, string> dicParams)
	{
		WWWForm form = new WWWForm();
		if (dicParams != null)
		{
			foreach (KeyValuePair<string, string> kv in dicParams)
			{
				form.AddField(kv.Key, (kv.Value == null) ? string.Empty : kv.Value);
			}
		}

		StartReq("POST", StrURL, form);
	}

	private void StartReq(string StrMethod, string StrURL, WWWForm form)
	{
		// 요청은 하나만: 앞 요청이 아직 안 끝났으면 끊고 버린다.
		if (m_www != null)
		{
			StopAllCoroutines();
			Debug.Log("[WWW] drop (new request)");
			m_www.Dispose();
			m_www = null;
		}

		RESET_ARGS();
		m_bReq = true;

		StartCoroutine(Co_Req(StrMethod, StrURL, form));
	}

	private IEnumerator Co_Req(string StrMethod, string StrURL, WWWForm form)
	{
		Debug.Log("[WWW] " + StrMethod + " " + StrURL);

		string StrError = string.Empty;
		try
		{
			if (form != null)
				m_www = new WWW(StrURL, form);
			else
				m_www = new WWW(StrURL);
		}
		catch (System.Exception e)
		{
			m_www = null;
			StrError = e.Message;
		}

		if (m_www == null)
		{
			EndReq(StrURL, csFlagDef.NET_RECV_CODE.S_FALSE, string.Empty, StrError);
			yield break;
		}

		System.DateTime dtStart = System.DateTime.Now;
		bool bTimeOut = false;
		while (!m_www.isDone)
		{
			if ((System.DateTime.Now - dtStart).TotalSeconds > TIME_OUT)
			{
				bTimeOut = true;
				break;
			}
			yield return null;
		}

		if (bTimeOut)
		{
			EndReq(StrURL, csFlagDef.NET_RECV_CODE.S_FALSE, string.Empty, "time out");
		}
		else if (!string.IsNullOrEmpty(m_www.error))
		{
			EndReq(StrURL, csFlagDef.NET_RECV_CODE.S_FALSE, string.Empty, m_www.error);
		}
		else
		{
			EndReq(StrURL, csFlagDef.NET_RECV_CODE.S_OK, (m_www.text == null) ? string.Empty : m_www.text, string.Empty);
		}
	}

	private void EndReq(string StrURL, csFlagDef.NET_RECV_CODE code, string StrVal, string StrError)
	{
		if (m_www != null)
		{
			m_www.Dispose();
			m_www = null;
		}

		if (code == csFlagDef.NET_RECV_CODE.S_OK)
		{
			string StrShort = (StrVal.Length > 100) ? StrVal.Substring(0, 100) + "..." : StrVal;
			Debug.Log("[WWW] S_OK " + StrURL + " : " + StrShort);
		}
		else
		{
			Debug.Log("[WWW] S_FALSE " + StrURL + " : " + StrError);
		}

		// 결과를 먼저 넣고 RECV 를 켠다.
		m_enRecvCode	= code;
		m_StrRecvVal	= StrVal;
		m_bReq			= false;
		m_bRecv			= true;
	}
}
