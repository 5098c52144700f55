/*
 * Keeps the mail list and rebuilds its rows. A read request with an empty index fetches all mail,
 * and the reply is parsed into st_Post_Info records. Those records are copied into the static list
 * and counted into MAIL_COUNT. ReflashData then destroys the old rows and instantiates one prefab
 * per record. The list is static so it outlives this object and can be filled through ClearAndAdd
 * before the object is enabled; OnEnable only redraws from it.
 */
using UnityEngine;
using System.Collections;

public class csGroupPostItems : MonoBehaviour {

	// m_arrPosts 는 Static이여야 함. OnEnable이후 ClearAndAdd를 Lobby Mgr에서 해야하기 때문
	private static System.Collections.ArrayList m_ArrPosts = new System.Collections.ArrayList();
	/// <summary>
	/// Found by name on the first refresh and then cached.
	/// </summary>
	private GameObject m_ObjPostEmpty;

	private bool m_bReqServ = false;
	/// <summary>
	/// The constructor takes the count before context 2, unlike the field order.
	/// </summary>
	public struct st_Post_Info	{
		public int m_nIDX;
		public int m_nContext_1;
		public int m_nContext_2;
		public int m_nCount;

		public System.DateTime m_dtTimeStart;
		public System.DateTime m_dtTimeEnd;
		public System.DateTime m_dtTimeNowServ;
		public System.DateTime m_dtTimeNowDevice;

		public st_Post_Info(int nIDX, int nContext1, int nCount, int nContext2,
		                    System.DateTime t_start, System.DateTime t_end,
		                    System.DateTime t_now_serv, System.DateTime t_now_device)
		{
			m_nIDX = nIDX;
			m_nContext_1 = nContext1;
			m_nContext_2 = nContext2;
			m_nCount = nCount;

			m_dtTimeStart = t_start;
			m_dtTimeEnd = t_end;
			m_dtTimeNowServ = t_now_serv;
			m_dtTimeNowDevice = t_now_device;
		}
	}

	void OnEnable() {
		ReflashData();
	}

	public void ReqAndReflashData()
	{
		// Blocks a second fetch until a reply to the first arrives.
		if(m_bReqServ) return;
		m_bReqServ = true;

		// 메일 호출
		csLoginManager.ReqServ_PostRead(csMyInvenData.MYINFO.ID,
				                        csMyInvenData.MYINFO.USER_TOKEN,
		                                string.Empty);
		StartCoroutine(Co_ReqServ());
	}

	private IEnumerator Co_ReqServ()
	{
		yield return null;
		
		while(!csWWWiki.RECV)
		{
			yield return null;
		}
		m_bReqServ = false;

		System.Collections.ArrayList arr_data = new System.Collections.ArrayList();
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			string[] rets = csWWWiki.RECV_VAL.Split('|');

			for(int i=0; i<rets.Length; ++i)
			{
				string[] vals = rets[i].Split(',');

				// Only records with exactly 8 comma-separated fields are kept; fields 0 and 2 to 7
				// fill the struct. The device clock is stamped at parse time so csPostItem can
				// measure the drift from server time.
				if(vals.Length != 8) continue;

				st_Post_Info info;
				info.m_nIDX = int.Parse(vals[0]);
				info.m_nContext_1 = int.Parse(vals[2]);
				info.m_nContext_2 = int.Parse(vals[3]);
				info.m_nCount	= int.Parse(vals[4]);
				info.m_dtTimeStart = System.Convert.ToDateTime(vals[5]);
				info.m_dtTimeEnd = System.Convert.ToDateTime(vals[6]);
				info.m_dtTimeNowServ = System.Convert.ToDateTime(vals[7]);
				info.m_dtTimeNowDevice = System.DateTime.Now;
				arr_data.Add(info);
			}

			ClearAndAdd(arr_data);

			// 다시 메일함 갯수 갱신
			csMyInvenData.MAIL_COUNT = arr_data.Count;

			ReflashData();
		}
		else
		{
			// On failure the rows are still redrawn from the list as it stood.
			ReflashData();
		}
	}

	public void ReflashData()
	{
		// 보드 오픈 시, 우편 버튼 메시지가 없으면 얻는다.
		if(m_ObjPostEmpty == null) m_ObjPostEmpty = GameObject.Find("post_empty");

		if(csGroupPostItems.m_ArrPosts.Count == 0)
		{
			m_ObjPostEmpty.SetActive(true);
		}
		else
		{
			m_ObjPostEmpty.SetActive(false);
		}
		
		// Offset GameObject를 가져옴
		Transform GroupOffset = transform.FindChild("Offset");
		
		// 소속된 모든 프리팹의 메시지 삭제
		for(int i=(GroupOffset.childCount - 1); i>=0 ;i--)
		{
			DestroyImmediate(GroupOffset.GetChild(i).gameObject);
		}
		
		// 드래그 바운드쿨라이더는 5개 이상일때만 사용가능
		GameObject.Find("Post").transform.FindChild("bg").FindChild("Background").GetComponent<BoxCollider>().enabled =
				(csGroupPostItems.m_ArrPosts.Count > 4)? true : false;
		
		Object prefPostItem = Resources.Load("Post/Prefabs/pf_Item");
		for(int i=0; i<csGroupPostItems.m_ArrPosts.Count; ++i)
		{
			csGroupPostItems.st_Post_Info info = (csGroupPostItems.st_Post_Info)csGroupPostItems.m_ArrPosts[i];
			
			GameObject objPostItem = (GameObject)Instantiate(prefPostItem, Vector3.zero, Quaternion.identity);
			objPostItem.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("Cam_Scroll_Post").GetComponent<UIDraggableCamera>();
			// Per-row drag, like the background collider above, is on only when there are 5 or
			// more rows.
			objPostItem.GetComponent<UIDragCamera>().enabled = (csGroupPostItems.m_ArrPosts.Count > 4)? true : false;
			objPostItem.transform.parent = GroupOffset;
			// The row is named by its mail index, which the claim button inside it sends as its
			// parent's name.
			objPostItem.transform.name = info.m_nIDX.ToString();
			// Rows stack 126 units apart going down: row 0 sits at y 0 and row 2 at y -252.
			objPostItem.transform.localPosition = new Vector3(0, -126 * i, 0);
			objPostItem.transform.localScale = new Vector3(1, 1, 1);
			
			// Must be set before the row's Start runs, since Start reads this record to fill its
			// labels and timer.
			objPostItem.GetComponent<csPostItem>().SetPostInfo(info);
		}
		
		// 재배치를 시킴
		StartCoroutine(Co_CamScrl_Reposition());
	}

	/// <summary>
	/// Puts the scroll camera at a small offset scaled by its y scale (scale 1 gives y -8), then
	/// waits for any SpringPosition to finish plus 0.3 s. If the camera ended three gaps or more
	/// away (24 units at scale 1), it repeats, for up to 3 passes.
	/// </summary>
	private IEnumerator Co_CamScrl_Reposition()
	{
		yield return null;
		GameObject cam = GameObject.Find("Cam_Scroll_Post");

		for(int pass=0; pass<3; ++pass)
		{
			float fYGap = -8.0f * cam.transform.localScale.y;
			// 메시지 갯수와 상관없이 일정 설정값이 적용되는 재배치 공식
			cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, fYGap, 0);
			cam.GetComponent<UIViewportEx>().fullSize = cam.GetComponent<UIViewportEx>().sourceCamera.orthographicSize;
			
			// 재배치가 끝나기를 기다림
			if(cam.GetComponent<SpringPosition>() != null)
			{
				while(cam.GetComponent<SpringPosition>().enabled)
				{
					yield return null;
				}
			}

			yield return new WaitForSeconds(0.3f);
			// 드래그 치지 않았지만, 휠 스크롤 밀렸음을 방지하기 위해
			if(Mathf.Abs(cam.transform.localPosition.y) < Mathf.Abs(fYGap * 3.0f))
				break;
		}
	}

	/// <summary>
	/// Replaces the shared list's contents element by element; rows are not rebuilt until
	/// ReflashData runs.
	/// </summary>
	public static void ClearAndAdd(System.Collections.ArrayList ArrPostInfo)
	{
		csGroupPostItems.m_ArrPosts.Clear();
		for(int i=0; i<ArrPostInfo.Count; ++i)
		{
			csGroupPostItems.m_ArrPosts.Add(ArrPostInfo[i]);
		}
	}
}
