using UnityEngine;
using System.Collections;

/// <summary>
/// 탭조이 관리. 처음 부를 때 만들어지고 씬이 바뀌어도 남는다.
/// 오퍼월 표시와 유저 ID 는 TapjoyUnity.Tapjoy 를 직접 부른다.
/// </summary>
public class csTapJoyManager : MonoBehaviour
{
	static csTapJoyManager g_Instance = null;

	// 만든 플레이스먼트 이름
	ArrayList m_ArrPlacement = new ArrayList();

	public static csTapJoyManager Instance
	{
		get
		{
			if (g_Instance == null)
			{
				g_Instance = FindObjectOfType(typeof(csTapJoyManager)) as csTapJoyManager;
			}

			if (g_Instance == null)
			{
				GameObject go = new GameObject("TapJoyManager");
				g_Instance = go.AddComponent<csTapJoyManager>();
				DontDestroyOnLoad(go);
			}
			return g_Instance;
		}
	}

	// 플레이스먼트 만들기 (같은 이름은 한 번만)
	public void CreatePlacement(string StrName)
	{
		if (m_ArrPlacement.Contains(StrName))
			return;

		m_ArrPlacement.Add(StrName);
		Debug.Log("[TapJoy] CreatePlacement : " + StrName);
	}
}
