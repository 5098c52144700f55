/*
 * Shows the one-play ranking list. ClearAndAdd fills a static list and the player's own entry.
 * ReflashData then rebuilds one row per entry under the Offset child, plus a trailing more button,
 * and ReqAndAddMoreData fetches the next page and appends it through AddMoreData. The list, the
 * own entry and the page number are static, so every instance shares them and they outlive
 * disabling. Rows sit 71 units apart going down, and after a rebuild a coroutine moves the scroll
 * camera back near the top.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class csGroupRankItems_OnePlay : MonoBehaviour
{	
	/// <summary>
	/// Own ranking entry shown in the MyInfo slot. Only ClearAndAdd writes it and ReflashData reads
	/// it.
	/// </summary>
	static csRankItem.st_Rank_Info 	m_stMyInfo;
	/// <summary>
	/// True while a page request started here is waiting for its answer.
	/// </summary>
	bool m_bReqServ;				// 서버 		

	/// <summary>
	/// Last page loaded into m_ArrRanks. ReflashData sets it back to 1, and it only goes up when a
	/// later page returns rows.
	/// </summary>
	static int m_nPage = 1;
	public static int PAGE
	{
		set { m_nPage = value;}
		get { return m_nPage;}
	}

	/// <summary>
	/// Entries that currently have rows, in display order; entry i is placed at y = -71 * i.
	/// </summary>
	static ArrayList m_ArrRanks = new ArrayList();

	void OnEnable()
	{
		// Disabling stops Co_ReqServ before it clears the flag.
		m_bReqServ = false;
		// Rebuilds every row from the shared static data, so the list comes back as it was, but
		// PAGE restarts at 1.
		ReflashData();
	}


	public void ReqAndAddMoreData()
	{
		// Guards against a second page request while one is still waiting for csWWWiki.RECV. The
		// flag is cleared at the end of Co_ReqServ, or on the next enable.
		if(m_bReqServ) return;	
		m_bReqServ = true;

		StartCoroutine(Co_ReqServ());
	}
	IEnumerator Co_ReqServ()
	{
		// Asks for the page after the last one loaded. PAGE itself only advances below once rows
		// arrive, so after an empty or failed answer the same page is asked for again.
		int nPage = PAGE+1;

		// The season kind reads the season list; any other kind, NONE included, reads the hall of
		// fame list.
		if(csPopupRank.RANK_KIND == csFlagDef.enRANK_KIND.SEASON)
		{
			csLoginManager.ReqServ_RankRead_SEASON_Max	(	csMyInvenData.MYINFO.ID,
				csMyInvenData.MYINFO.USER_TOKEN,
				nPage.ToString()
				);
		}						
		else
		{
			csLoginManager.ReqServ_RankRead_FAMEHALL_Max(	csMyInvenData.MYINFO.ID,
				csMyInvenData.MYINFO.USER_TOKEN,
				nPage.ToString()
				);
		}
		

		while(!csWWWiki.RECV)	yield return null;
		
		ArrayList arr_data = new ArrayList();
		csRankItem.st_Rank_Info stMyInfo_OnePlay = new csRankItem.st_Rank_Info();
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			// The answer is records split by '|', each a ',' list of key=value fields, and records
			// with fewer than three fields are skipped. Record 0 holds the period, record 1 the
			// player's own entry, and each later record one list row.
			string[] rets = csWWWiki.RECV_VAL.Split('|');
			for(int i = 0; i < rets.Length; ++i)
			{
				string[] vals = rets[i].Split(',');
				if(3 <= vals.Length)
				{
					// period 까지 일 경우
					if(0 == i)
					{
						// For the hall of fame the first record is passed over, so the period
						// times keep their earlier values.
						if(csPopupRank.RANK_KIND == csFlagDef.enRANK_KIND.FAMEHALL)
						{
							continue;
						}
						// Only the first three fields are checked for the period keys; now_date is
						// matched but nothing is stored.
						for(int k = 0; k < 3; ++k)
						{
							string[] val = vals[k].Split('=');
							if(2 == val.Length)
							{
								if (val[0].ToLower() == "start_date")
								{
									csRankPeriodText.TIME_START = System.Convert.ToDateTime(val[1]);
								}
								else if(val[0].ToLower() == "end_date")
								{
									csRankPeriodText.TIME_END = System.Convert.ToDateTime(val[1]);
								}
								else if(val[0].ToLower() == "now_date")
								{
									
								}
							}
						}
					}
					else if(1 == i)
					{
						for(int k = 0; k < vals.Length; ++k)
						{
							string[] val = vals[k].Split('=');
							if(2 == val.Length)
							{
								if(val[0].ToLower() == "ranking")
								{
									// ranking fills both the index, which becomes the row object's
									// name, and the shown rank.
									stMyInfo_OnePlay.m_nIDX		= int.Parse(val[1]);
									stMyInfo_OnePlay.m_nRank 	= int.Parse(val[1]);
								}
								else if(val[0].ToLower() == "rank_range")
								{
									if(val[1].Length > 0)
									{
										// The invariant culture reads '.' as the decimal separator
										// whatever the device locale. An empty value leaves the
										// rate at 0.
										stMyInfo_OnePlay.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
									}
								}
								else if(val[0].ToLower() == "nick_name")
								{
									stMyInfo_OnePlay.m_StrNick 	= val[1];
								}
								else if(val[0].ToLower().Contains("chip"))
								{
									// Any key containing "chip" is taken as the points value.
									stMyInfo_OnePlay.m_dcPoints 	= System.Convert.ToDecimal(val[1]);
								}
							}
						}
					}
					else
					{
						// Fields missing from a record keep the struct defaults: 0 for the numbers
						// and a null nick.
						csRankItem.st_Rank_Info info = new csRankItem.st_Rank_Info();
						for(int k = 0; k < vals.Length; ++k)
						{
							string[] val = vals[k].Split('=');
							if(2 == val.Length)
							{
								if(val[0].ToLower() == "ranking")
								{
									info.m_nIDX		= int.Parse(val[1]);
									info.m_nRank 	= int.Parse(val[1]);
								}
								else if(val[0].ToLower() == "rank_range")
								{
									if(val[1].Length > 0)
									{
										info.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
									}
								}
								else if(val[0].ToLower() == "nick_name")
								{
									info.m_StrNick 	= val[1];
								}
								else if(val[0].ToLower().Contains("chip"))
								{
									info.m_dcPoints 	= System.Convert.ToDecimal(val[1]);
								}
							}
						}
						arr_data.Add(info);
					}
				}
			}	// end for

			// An empty page means nothing more is ranked, so PAGE stays put and no rows are added.
			if(0 >= arr_data.Count)
			{	// 추가로 받은 리스트의 양이 0이면 더이상 집계되는게 없는거라 안올라가도록

			}
			else
			{
				// Example: with PAGE 1, page 2 is requested; if it returns 20 rows, PAGE becomes 2
				// and the rows go after the existing ones.
				PAGE = nPage;
				AddMoreData(arr_data);
			}
		}

		// Also reached when the answer is not S_OK, so a failed request leaves the list as it was
		// and allows another try.
		m_bReqServ = false;
	}
	
	public void ReflashData()
	{
		PAGE = 1;
		// GameObject.Find only sees active objects, so the Rank object must be active when this
		// runs.
		Transform pfTrans = GameObject.Find("Rank").transform.FindChild("bg").FindChild("Group_OnePlay");
		csRankItem_MyInfo rankInfo_Item_My = pfTrans.FindChild("MyInfo").FindChild("pf_Item").GetComponent<csRankItem_MyInfo>();

		// 내 정보 셋팅
		rankInfo_Item_My.SetRankInfo(m_stMyInfo);

		Transform OffsetTrans = transform.FindChild("Offset");
		// Runs from the last child down, because DestroyImmediate removes a child at once and
		// shifts the indices after it.
		for(int i = OffsetTrans.childCount-1; i >= 0; --i)
		{
			DestroyImmediate(OffsetTrans.GetChild(i).gameObject);
		}

		Transform tranBack = pfTrans.transform.FindChild("Total").FindChild("Background");
		BoxCollider backCollider = tranBack.GetComponent<BoxCollider>();
		// The background collider, like the row drag below, is turned on only for more than four
		// entries.
		backCollider.enabled = m_ArrRanks.Count > 4 ? true : false;

		// 생성된 oneplay 순위 정보 셋팅
		UnityEngine.Object objPf = Resources.Load("Rank/Prefabs/pf_Item");
		for(int i = 0; i < m_ArrRanks.Count; ++i)
		{
			csRankItem.st_Rank_Info info = (csRankItem.st_Rank_Info)m_ArrRanks[i];
			GameObject objGo = (GameObject)GameObject.Instantiate(objPf, Vector3.zero, Quaternion.identity);
			objGo.GetComponent<UIDragCamera>().draggableCamera 
				= GameObject.Find("Cam_Scroll_Rank_OnePlay").GetComponent<UIDraggableCamera>();
			objGo.GetComponent<UIDragCamera>().enabled = m_ArrRanks.Count > 4 ? true : false;
			objGo.transform.parent = OffsetTrans;
			objGo.name = info.m_nIDX.ToString();
			// Example: entry 3 is placed at y = -213.
			objGo.transform.localPosition = new Vector3(0, -71.0f * (float)(i)
			                                            , 0.0f);
			objGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			objGo.GetComponent<csRankItem>().SetRankInfo(info);
		}

		// 더보기 버튼 가장 밑에
		UnityEngine.Object objMore = Resources.Load("Rank/Prefabs/pf_btmore");
		GameObject objMoreGo = (GameObject)GameObject.Instantiate(objMore, Vector3.zero, Quaternion.identity);		
		objMoreGo.GetComponent<UIDragCamera>().draggableCamera 
			= GameObject.Find("Cam_Scroll_Rank_OnePlay").GetComponent<UIDraggableCamera>();
		objMoreGo.GetComponent<UIDragCamera>().enabled = (m_ArrRanks.Count >= 4) ? true : false;
		objMoreGo.transform.parent = OffsetTrans;
		objMoreGo.name = "btmore_oneplay";
		// The more button takes the slot after the last row; with 10 entries it sits at y = -710.
		objMoreGo.transform.localPosition = new Vector3(0, -71.0f * (float)(m_ArrRanks.Count)
		                                                , 0.0f);
		objMoreGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		StartCoroutine(Co_CamScrl_Reposition());
	}
	public void AddMoreData( ArrayList arr )
	{
		Transform OffsetTrans = transform.FindChild("Offset");
		Transform pfTrans = GameObject.Find("Rank").transform.FindChild("bg").FindChild("Group_OnePlay");
		Transform tranBack = pfTrans.FindChild("Total").FindChild("Background");
		BoxCollider backCollider = tranBack.GetComponent<BoxCollider>();
		// The new rows are not appended yet, so they are counted in here.
		backCollider.enabled = m_ArrRanks.Count + arr.Count > 4 ? true : false;

		// 생성된 oneplay 순위 정보 셋팅
		UnityEngine.Object objPf = Resources.Load("Rank/Prefabs/pf_Item");


		// Read before the loop adds to m_ArrRanks, so new row i lands in slot nCount + i. With 20
		// existing rows, the first new one goes to y = -1420.
		int nCount = m_ArrRanks.Count;
		for(int i = 0; i < arr.Count; ++i)
		{
			csRankItem.st_Rank_Info info = (csRankItem.st_Rank_Info)arr[i];
			GameObject objGo = (GameObject)GameObject.Instantiate(objPf, Vector3.zero, Quaternion.identity);
			objGo.GetComponent<UIDragCamera>().draggableCamera 
				= GameObject.Find("Cam_Scroll_Rank_OnePlay").GetComponent<UIDraggableCamera>();
			objGo.transform.parent = OffsetTrans;
			objGo.name = info.m_nIDX.ToString();
			objGo.transform.localPosition = new Vector3(0, -71.0f * (float)(nCount+i)
			                                            , 0.0f);
			objGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			objGo.GetComponent<csRankItem>().SetRankInfo(info);

			m_ArrRanks.Add(info);
		}		

		// 더보기 버튼 다시 맨 밑으로
		Transform tranMore = OffsetTrans.FindChild("btmore_oneplay");
		// The old button is destroyed at once so that only one button named btmore_oneplay
		// remains, at the new bottom.
		if (tranMore != null) {
			DestroyImmediate(tranMore.gameObject);
		}

		UnityEngine.Object objMore = Resources.Load("Rank/Prefabs/pf_btmore");
		GameObject objMoreGo = (GameObject)GameObject.Instantiate(objMore, Vector3.zero, Quaternion.identity);		
		objMoreGo.GetComponent<UIDragCamera>().draggableCamera 
			= GameObject.Find("Cam_Scroll_Rank_OnePlay").GetComponent<UIDraggableCamera>();
		objMoreGo.transform.parent = OffsetTrans;
		objMoreGo.name = "btmore_oneplay";
		// Uses the count after the append: 20 + 20 entries put the button at y = -2840.
		objMoreGo.transform.localPosition = new Vector3(0, -71.0f * (float)(m_ArrRanks.Count)
		                                                , 0.0f);
		objMoreGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	/// <summary>
	/// Starts after one frame, then makes up to three attempts. Each attempt sets the camera's
	/// local y to its own y scale, copies the source camera's orthographic size into fullSize, and
	/// waits for any SpringPosition to finish plus 0.3 seconds. It stops once |y| is below three
	/// times the scale. Example: with scale 1, y is set to 1; if the spring leaves it at 5, another
	/// attempt follows.
	/// </summary>
	IEnumerator Co_CamScrl_Reposition() {
		yield return null;
		
		GameObject objCam = GameObject.Find("Cam_Scroll_Rank_OnePlay");
		if (objCam != null) {
			for (int i = 0; i < 3; ++i) {
				float fYGap = objCam.transform.localScale.y;
				objCam.transform.localPosition = 
					new Vector3(objCam.transform.localPosition.x, fYGap, 0);
				objCam.GetComponent<UIViewportEx>().fullSize = 
					objCam.GetComponent<UIViewportEx>().sourceCamera.orthographicSize;
				
				if (objCam.GetComponent<SpringPosition>() != null) {
					while (objCam.GetComponent<SpringPosition>().enabled) {
						yield return null;
					}
				}
				yield return new WaitForSeconds(0.3f);
				
				if (Mathf.Abs(objCam.transform.localPosition.y) < Mathf.Abs(fYGap * 3.0f)) {
					break;
				}
			}
		}
	}

	/// <summary>
	/// Copies the entries into the shared list instead of keeping the caller's list, so the caller
	/// may clear or reuse its own. No rows change here; ReflashData must follow to show them.
	/// </summary>
	public static void ClearAndAdd(ArrayList ArrRankInfo, csRankItem.st_Rank_Info stMyInfo) {
		m_ArrRanks.Clear();
		for(int i = 0; i < ArrRankInfo.Count; ++i) {
			m_ArrRanks.Add(ArrRankInfo[i]);
		}

		m_stMyInfo.m_nIDX			= stMyInfo.m_nIDX;
		m_stMyInfo.m_dcPoints		= stMyInfo.m_dcPoints;
		m_stMyInfo.m_nRank 			= stMyInfo.m_nRank;
		// The nickname comes from the stored player info, not from the parsed entry.
		m_stMyInfo.m_StrNick		= csMyInvenData.MYINFO.NICK;
		m_stMyInfo.m_fRankRate 		= stMyInfo.m_fRankRate;
	}

	/// <summary>
	/// Also empties the shared list, so a later ReflashData shows only the own entry and the more
	/// button.
	/// </summary>
	public void RemoveAllItems() {
		m_ArrRanks.Clear();

		Transform OffsetTrans = transform.FindChild("Offset");
		for(int i = OffsetTrans.childCount-1; i >= 0; --i) {
			DestroyImmediate(OffsetTrans.GetChild(i).gameObject);
		}
	}
}
